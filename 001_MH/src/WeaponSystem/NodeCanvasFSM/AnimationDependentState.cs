/*
 * Base for states that play one Animator state and finish when it does. OnExecute cross-fades into
 * stateName, optionally after a delay with the animator object hidden. OnUpdate then watches the
 * current and next state info each frame and calls EndAction, which WeaponFSM reads through
 * IsActive to move on.
 */
using UnityEngine;

namespace WeaponSystem.NodeCanvasFSM
{
    public abstract class AnimationDependentState : StateBase
    {
        public int layerIndex;
        /// <summary>
        /// Given in seconds and converted to normalized time before CrossFade.
        /// </summary>
        [MH.Design.SliderField(0, 1)] public float transitTime = 0.25f;
        [MH.Design.RequiredField] public string stateName;
        public bool waitUntilFinish = true;
        /// <summary>
        /// Fraction of the clip at which the state may end; 1 waits for the whole clip.
        /// </summary>
        [MH.Design.SliderField(0, 1)] public float exitPercent = 1f;
        public bool RestartOnAction;
        public bool SkipAnimation;
        public float delay;

        private AnimatorStateInfo currState;
        private AnimatorStateInfo nextState;
        private bool started;
        private bool isLoop;
        private float delayLeft;

        public override void OnExecute()
        {
            base.OnExecute();
            if(SkipAnimation)
                return;

            started = false;
            delayLeft = delay;
            var stateInfo = Animator.GetCurrentAnimatorStateInfo(layerIndex);
            // Without RestartOnAction, entering a state the animator is already playing ends at
            // once.
            if (!RestartOnAction && stateInfo.IsName(stateName))
            {
                EndAction();
                return;
            }
            // True when re-entering the same animator state; the start check then waits for a
            // fresh pass with normalizedTime at most 1.
            isLoop = stateInfo.IsName(stateName);
            if (delay <= 0f)
            {
                // CrossFade takes a duration normalized to the current state: 0.25 s over a 0.5 s
                // clip gives 0.5, and a zero length divides by 1 instead.
                Animator.CrossFade(stateName, transitTime / (stateInfo.length > 0f ? stateInfo.length : 1f), layerIndex, 0f);
            }
            else
            {
                Animator.gameObject.SetActive(false);
            }
        }

        public override void OnUpdate()
        {
            base.OnUpdate();
            if(SkipAnimation)
            {
                EndAction();
                return;
            }
            currState = Animator.GetCurrentAnimatorStateInfo(layerIndex);
            nextState = Animator.GetNextAnimatorStateInfo(layerIndex);
            if (delayLeft > 0f)
            {
                delayLeft -= Time.deltaTime;
                if (delayLeft <= 0f)
                {
                    Animator.gameObject.SetActive(true);
                    Animator.CrossFade(stateName, transitTime / (currState.length > 0f ? currState.length : 1f), layerIndex, 0f);
                }
                return;
            }
            if(waitUntilFinish)
            {
                var name = currState.IsName(stateName);
                if(name && !started && (!isLoop || currState.normalizedTime <= 1f))
                {
                    OnAnimStarted();
                    started = true;
                }
                
                if(name && started && TimeOver)
                {
                    EndAction();
                }
                // Safety end after two full passes when no transition back into the same state is
                // pending.
                if (name && currState.normalizedTime > 2f && !nextState.IsName(stateName))
                {
                    EndAction();
                }
                // Ends once the state has been left after starting, or when the cross-fade never
                // reached it.
                if (!name && (started || !nextState.IsName(stateName)))
                {
                    EndAction();
                }
            }
            else
            {
                EndAction();
            }
        }

        /// <summary>
        /// A stop before the delay has counted down shows the animator object again.
        /// </summary>
        public override void OnStop()
        {
            base.OnStop();
            if (delayLeft > 0f)
            {
                Animator.gameObject.SetActive(true);
            }
        }

        bool TimeOver
        {
            get { return currState.normalizedTime >= exitPercent; }
        }

        protected virtual void OnAnimStarted()
        {
        }
    }
}
