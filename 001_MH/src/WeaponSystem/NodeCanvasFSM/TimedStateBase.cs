/*
 * Counts GetTimerInitialValue down with unscaled time, so time scale has no effect. Once the timer
 * reaches float.Epsilon and IsCanExit allows, Unity's SendMessage invokes the method named by
 * EndEvet on the FSM's object on each update.
 */
using UnityEngine;

namespace WeaponSystem.NodeCanvasFSM
{
    public abstract class TimedStateBase : StateBase
    {
        public string EndEvet;

        protected float _timer;

        public override void OnExecute()
        {
            base.OnExecute();
            _timer = GetTimerInitialValue();
        }

        public override void OnUpdate()
        {
            base.OnUpdate();
            if (_timer > float.Epsilon)
            {
                _timer -= Time.unscaledDeltaTime;
            }
            else if (IsCanExit())
            {
                Fsm.SendMessage(EndEvet);
            }
        }

        protected abstract float GetTimerInitialValue();
    }
}
