/*
 * Holds a weapon's own animation clips (shoot, reload, aim_on, ...) and puts them into its Animator
 * through an override controller, each replacing the controller's clip of the same name. The
 * override controller and the clips are freed when the weapon goes away.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnimatorReplaceClipExtended : MonoBehaviour
{
    [SerializeField] private AnimationClip[] _clips = new AnimationClip[0];

    private readonly Dictionary<string, AnimationClip> _clipsByName = new Dictionary<string, AnimationClip>();
    private AnimatorOverrideController _overrideController;

    protected virtual void Awake()
    {
        _clipsByName.Clear();
        foreach (var clip in _clips)
        {
            if (clip != null)
            {
                _clipsByName[clip.name] = clip;
            }
        }
    }

    public AnimationClip GetClipByName(string clipName)
    {
        AnimationClip clip;
        return _clipsByName.TryGetValue(clipName, out clip) ? clip : null;
    }

    public void ReplaceClips(Animator animator)
    {
        if (_overrideController == null)
        {
            _overrideController = new AnimatorOverrideController();
            _overrideController.runtimeAnimatorController = animator.runtimeAnimatorController;
        }
        foreach (var clip in _clipsByName.Values)
        {
            _overrideController[clip.name] = clip;
        }
        animator.runtimeAnimatorController = _overrideController;
    }

    public void DestroyOverrideAnimatorController()
    {
        if (_overrideController != null)
        {
            Destroy(_overrideController);
            _overrideController = null;
        }
    }

    public void Unload()
    {
        foreach (var clip in _clipsByName.Values)
        {
            Resources.UnloadAsset(clip);
        }
        _clipsByName.Clear();
    }
}
