/*
 * Uncovers the screen. With instant set the cover is simply removed (the loading screen is over
 * it); otherwise it fades out over the fade duration.
 */
namespace MH
{
    public class FadeOutTask : FadeInTask
    {
        private readonly bool _instant;

        public FadeOutTask(bool instant)
        {
            _instant = instant;
        }

        public override void Start()
        {
            if (_instant)
            {
                var sprite = UnityEngine.Object.FindObjectOfType<BaseFadeSprite>();
                if (sprite != null)
                {
                    sprite.FadeValue = 0f;
                }
                Finish();
                return;
            }
            Run(Fade(1f, 0f));
        }
    }
}
