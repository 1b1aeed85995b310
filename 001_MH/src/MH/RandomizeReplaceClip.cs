/*
 * On Awake, groups the non-null clips by name and, for each name, puts one randomly chosen clip of
 * that name into this object's Animator.
 */
using System.Linq;
using UnityEngine;

namespace MH
{
    public class RandomizeReplaceClip : MonoBehaviour {

        [SerializeField]
        private AnimationClip[] _clips;

        private void Awake()
        {
            var animator = GetComponent<Animator>();

            var clips = _clips.Where(c => c != null)
                .GroupBy(c => c.name)
                .ToArray();

            foreach (var c in clips)
            {
                var data = c.ToArray();
                var ind = Random.Range(0, data.Length);
                animator.ReplaceClip(data[ind]);
            }
        }
    }
}
