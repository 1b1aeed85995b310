/*
 * Slows the game to the definition's value for the rest of a mission, and restores normal speed
 * once the mission completes, fails or is lost.
 */
using UnityDI;

namespace MH.WeaponSystem
{
    public class ConsumableTimeSlow : ConsumableBase
    {
        [Dependency]
        private MissionLogic _missionLogic;

        public ConsumableTimeSlow(string id) : base(id)
        {
        }

        public override void Execute()
        {
            ContainerHolder.Container.BuildUp(this);
            BulletTime.SetDefaultTimeScale((float)Def.value);
            // An already slower scale is left alone: with a value of 0.7, a scale of 1 becomes
            // 0.7, but 0.2 stays 0.2.
            if (BulletTime.GlobalTimeScale >= 1f)
            {
                BulletTime.GlobalTimeScale = (float)Def.value;
            }
            _missionLogic.OnMissionStateChanged += OnMissionStateChanged;
        }

        private void OnMissionStateChanged(MissionState missionState)
        {
            if (missionState == MissionState.Complete || missionState == MissionState.Failed || missionState == MissionState.Defeat)
            {
                _missionLogic.OnMissionStateChanged -= OnMissionStateChanged;
                Stop();
            }
        }

        private void Stop()
        {
            BulletTime.SetDefaultTimeScale(1f);
            // Resets only if the scale still equals this value, so a different scale set in the
            // meantime is kept.
            if (BulletTime.GlobalTimeScale == (float)Def.value)
            {
                BulletTime.GlobalTimeScale = 1f;
            }
        }
    }
}
