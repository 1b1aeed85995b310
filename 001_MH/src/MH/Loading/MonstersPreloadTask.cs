/*
 * Makes the mission's monsters ahead of time, so spawning during the hunt is instant. It walks the
 * mission's timeline from 0: each spawn point preloads the monster it will spawn at a time and
 * says when its next one is due, until every point reached its cap or the mission's monster limit
 * is met. The made monsters wait, set up and hidden, in the monsters pool.
 */
using System.Collections.Generic;
using System.Linq;
using Evtedor.SharedLogic;
using Assets.scripts.MH.AI;
using MH.AI;
using evtedor.slapi.defTypes;
using UnityEngine;

namespace MH
{
    public class MonstersPreloadTask : LoadingTask
    {
        private readonly List<KeyValuePair<CharacterSpawnPoint, int>> _pending = new List<KeyValuePair<CharacterSpawnPoint, int>>();
        private int _outstanding;
        private int _preloaded;
        private int _limit;
        private bool _finished;
        private MissionPresetDef _mission;
        private MonstersPool _pool;

        public override int Weight
        {
            get { return 5; }
        }

        public override void Start()
        {
            var logic = ContainerHolder.Container.Resolve<ISharedLogic>();
            _mission = logic.GetCurrentMissionPreset();
            _limit = _mission.maxMonsters ?? logic.Defs.commonVariables.maxMonsters;
            foreach (var point in Object.FindObjectsOfType<CharacterSpawnPoint>())
            {
                if (_mission.monsters.ContainsKey(point.name))
                {
                    _pending.Add(new KeyValuePair<CharacterSpawnPoint, int>(point, 0));
                }
            }
            _pool = ContainerHolder.Container.Resolve<MonstersPool>();
            RequestNext();
        }

        /// <summary>
        /// Asks the earliest due point for its monster until none is due or the limit is met; a
        /// monster that arrives later (its bundle still loading) asks again for what its point
        /// has due next.
        /// </summary>
        private void RequestNext()
        {
            while (_pending.Count > 0 && _preloaded < _limit)
            {
                var next = _pending.OrderBy(p => p.Value).First();
                _pending.Remove(next);
                _outstanding++;
                _preloaded++;
                var requested = next.Key.PreloadNext(next.Value, _mission, (point, nextTime, defId, monster) =>
                {
                    if (monster != null)
                    {
                        _outstanding--;
                        _pool.CollectInitedMonster(defId, monster);
                    }
                    if (nextTime >= 0)
                    {
                        _pending.Add(new KeyValuePair<CharacterSpawnPoint, int>(point, nextTime));
                    }
                    RequestNext();
                });
                if (!requested)
                {
                    _outstanding--;
                    _preloaded--;
                }
            }
            TryFinish();
        }

        private void TryFinish()
        {
            if (_finished || _outstanding > 0 || (_pending.Count > 0 && _preloaded < _limit))
            {
                return;
            }
            _finished = true;
            Finish();
        }
    }
}
