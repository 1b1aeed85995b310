/*
 * Swaps one clip of an Animator's controller for another of the same name, through an override
 * controller made on first use.
 */
using UnityEngine;

public static class AnimatorExtensions
{
    public static void ReplaceClip(this Animator animator, AnimationClip clip)
    {
        if (clip == null)
        {
            return;
        }
        var overrideController = animator.runtimeAnimatorController as AnimatorOverrideController;
        if (overrideController == null)
        {
            overrideController = new AnimatorOverrideController();
            overrideController.runtimeAnimatorController = animator.runtimeAnimatorController;
            animator.runtimeAnimatorController = overrideController;
        }
        overrideController[clip.name] = clip;
    }
}
