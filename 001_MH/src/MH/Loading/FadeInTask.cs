/*
 * Covers the screen: the fade sprite goes from clear to opaque over Duration seconds of real time.
 * Without a fade sprite in the scene it completes at once.
 */
using System.Collections;
using UnityEngine;

namespace MH
{
    public class FadeInTask : LoadingTask
    {
        public const float Duration = 0.3f;

        public override void Start()
        {
            Run(Fade(0f, 1f));
        }

        protected IEnumerator Fade(float from, float to)
        {
            var sprite = Object.FindObjectOfType<BaseFadeSprite>();
            if (sprite != null)
            {
                for (float time = 0f; time < Duration; time += Time.unscaledDeltaTime)
                {
                    Progress = time / Duration;
                    sprite.FadeValue = Mathf.Lerp(from, to, Progress);
                    yield return null;
                }
                sprite.FadeValue = to;
            }
            Finish();
        }
    }
}
