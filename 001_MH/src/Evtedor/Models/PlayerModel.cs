/*
 * Mirrors the shared-logic player's experience and resources into client properties. Level comes
 * from the shared-logic GetLevel query. A rise in level from a known previous value queues a
 * LevelUp news event. Start injects dependencies, subscribes to experience and resource changes
 * and loads current values, so the properties are valid only after Start.
 */
using Evtedor.SharedLogic;
using evtedor.slapi.stateTypes;
using UnityDI;
using UnityEngine;

namespace Evtedor.Models
{
    public class PlayerModel : MonoBehaviour
    {
        [Dependency]
        ISharedLogic _logic;

        [Dependency]
        NewsModel _newsModel;

        public PlayerResources Resources { get; private set; }

        private int? _exp;
        public int? Experience
        {
            get
            {
                return _exp;
            }
            private set
            {
                // Null and unchanged values are ignored. A level-up is queued only when a previous
                // value exists, so the first load in Start never queues a notice.
                if (_exp != value && value != null)
                {
                    var currentLvl = GetLevelFromExp(value.Value);
                    if (_exp != null)
                    {
                        var prevLvl = GetLevelFromExp(_exp.Value);
                        if (prevLvl < currentLvl)
                        {
                            _newsModel.AddEvent(new LevelUp(_logic.Queries.GetLevelUpPrize(), currentLvl));
                        }
                    }

                    _exp = value;
                    Level = GetLevelFromExp(_exp.Value);

                    // Called on every accepted experience change, whether or not the level moved.
                    Statistic.TrackingSystem.Instance.LevelUp(Level);
                }
            }
        }

        public int NextLevelExperience
        {
            get
            {
                if(_logic == null)
                {
                    return -1;
                }

                // The table entry at index Level holds the next level's threshold. At Level 2 the
                // next target is table[2].exp, and the current level's start is table[1].exp.
                return _logic.Defs.playerLevelsTable[Level].exp;
            }
        }

        public int CurrentLevelExperience
        {
            get
            {
                if (Level > 0)
                {
                    return _logic.Defs.playerLevelsTable[Level-1].exp;
                }

                // Level 0 starts from zero experience.
                return 0;
            }
        }

        public int Level { get; private set; }

        // INIT AND DEINIT
        void Start()
        {
            MH.ContainerHolder.Container.BuildUp(this);
            Resources = new PlayerResources();
            _logic.Data.self.player.expChanged += SetExp;
            _logic.Data.self.player.resources.ItemChanged += SetResource;
            Experience = _logic.Data.GetPlayer().exp;
            Level = GetLevelFromExp(Experience.Value);
            UpdateResources();
        }

        void OnDestroy()
        {
            _logic.Data.self.player.expChanged -= SetExp;
            _logic.Data.self.player.resources.ItemChanged -= SetResource;
        }

        // FUNCTIONS
        public bool IsResourcesEnough(PlayerResources requireResources, out PlayerResources deficitResources)
        {
            // Stays null while every requirement is met, so a null deficit means enough. Example:
            // needing soft 100 while holding 60 records soft 40 and returns false.
            deficitResources = null;

            foreach (var resource in requireResources)
            {
                var have = Resources.GetResource(resource.Key);
                if (have >= resource.Value)
                    continue;

                if (deficitResources == null)
                    deficitResources = new PlayerResources();

                deficitResources.SetResource(resource.Key, resource.Value - have);
            }

            return deficitResources == null;
        }

        public int GetResource(string resourceName)
        {
            return Resources.GetResource(resourceName);
        }

        public void UpdateResources()
        {
            // Removing before adding leaves exactly one handler, even though Start has already
            // subscribed.
            _logic.Data.self.player.resources.ItemChanged -= SetResource;
            _logic.Data.self.player.resources.ItemChanged += SetResource;

            var playerResources = _logic.Data.GetPlayer().resources;
            foreach (var res in playerResources.Keys)
            {
                SetResource(res, playerResources[res]);
            }
        }

        void SetResource(string resourceName, int? value)
        {
            // A null value is still forwarded to Resources before returning.
            Resources.SetResource(resourceName, value);
            if (value == null)
            {
                return;
            }

            switch (resourceName)
            {
                case "soft":
                    break;
                case "hard":
                    break;
                case "souls":
                    break;
            }
        }

        void SetExp(int? exp)
        {
            // A null change notification leaves experience untouched.
            if (exp == null)
            {
                return;
            }

            Experience = exp.Value;
        }

        int GetLevelFromExp(int exp)
        {
            return _logic.Queries.GetLevel(exp);
        }
    }
}
