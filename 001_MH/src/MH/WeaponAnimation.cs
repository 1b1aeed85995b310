/*
 * Records once on Awake which optional weapon clips the animator provides, so callers can check a
 * flag instead of looking clips up by name.
 */
using UnityEngine;

namespace MH
{
    public class WeaponAnimation : AnimatorReplaceClipExtended
    {
        public bool HaveShot { get; private set; }
        public bool HaveLastShot { get; private set; }
        public bool HaveAimShot { get; private set; }
        public bool HaveAimLastShot { get; private set; }
        public bool HaveAimIdle { get; private set; }
        public bool HaveAimOn { get; private set; }

        public bool IsQueueAnimated { get; private set; }

        protected override void Awake()
        {
            base.Awake();

            HaveShot = GetClipByName("shoot");
            HaveLastShot = GetClipByName("shoot_last");
            HaveAimShot = GetClipByName("aim_shoot");
            HaveAimLastShot = GetClipByName("aim_shoot_last");
            HaveAimIdle = GetClipByName("aim_idle");
            HaveAimOn = GetClipByName("aim_on");

            // Queued fire counts only when the start, loop and end clips all exist; if any is
            // missing, it stays false.
            IsQueueAnimated = GetClipByName("shoot_queue_start") && GetClipByName("shoot_queue_loop") && GetClipByName("shoot_queue_end");
        }
    }
}
