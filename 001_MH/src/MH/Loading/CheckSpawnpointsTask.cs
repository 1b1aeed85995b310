/*
 * Checks the built location against the mission: every monster the mission places needs a spawn
 * point of that name. A missing point is reported, since that monster would never appear.
 */
using System.Linq;
using Evtedor.SharedLogic;
using MH.AI;
using UnityEngine;

namespace MH
{
    public class CheckSpawnpointsTask : LoadingTask
    {
        public override void Start()
        {
            var logic = ContainerHolder.Container.Resolve<ISharedLogic>();
            var mission = logic.GetCurrentMissionPreset();
            var points = Object.FindObjectsOfType<CharacterSpawnPoint>().Select(p => p.name).ToList();
            foreach (var pointName in mission.monsters.Keys)
            {
                if (!points.Contains(pointName))
                {
                    Debug.LogError("No spawn point " + pointName + " for mission " + logic.Data.self.currentMissionId);
                }
            }
            Finish();
        }
    }
}
