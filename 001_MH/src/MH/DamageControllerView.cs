/*
 * Drives one target's health bar from its impact and death events. On a non-lethal hit it shows
 * the bar and sets the foreground slider at once. The background slider is tweened to the new
 * health, so it trails behind as a damage marker while the health label counts down. The first
 * such hit fades the bar in, and death fades it out. iTween reaches OnUpdateAlpha and
 * OnUpdateSlider by their method names.
 */
using MH;
using MH.WeaponSystem;
using UnityEngine;
using UnityEngine.UI;

namespace MH
{
    public class DamageControllerView : MonoBehaviour
    {
        public DamageController Target;
        public Slider SliderForeground;
        public Slider SliderBackground;
        public Text CurrentHealth;
        public Text MaxHealth;
        public CanvasGroup CanvasGroup;
        public float TweenTime = 0.2f;
        public float HideTime = 1.0f;
        public float ShowTime = 0.1f;
        /// <summary>
        /// Stays true until the first non-lethal hit. Hide uses it to skip fading out a bar that
        /// never faded in.
        /// </summary>
        private bool _isFirstDamage = true;

        void Start()
        {
            Target.OnImpact += OnImpact;
            Target.OnDeath += Hide;
        }

        void OnDestroy()
        {
            if (Target != null)
            {
                Target.OnImpact -= OnImpact;
                Target.OnDeath -= Hide;
            }
        }

        void OnImpact(BodyPartType bodyPartType)
        {
            // The object is activated before the health check, so a lethal first hit still
            // activates it but returns before the fade-in tween.
            gameObject.SetActive(true);
            if (Target.Health <= float.Epsilon)
            {
                return;
            }

            SliderForeground.value = Target.HealthNormalized;
            CurrentHealth.text = System.Math.Floor(Target.MaxHealth * SliderBackground.value).ToString();
            MaxHealth.text = Target.MaxHealth.ToString();

            if (_isFirstDamage)
            {
                _isFirstDamage = false;

                iTween.ValueTo(gameObject, iTween.Hash(
                    "from", 0,
                    "to", 1,
                    "time", ShowTime,
                    "onupdate", "OnUpdateAlpha",
                    "ignoretimescale", true
                    ));
            }


            // The tween starts from the background's current value, so a hit that lands mid-tween
            // continues from where the trailing bar is.
            iTween.ValueTo(gameObject, iTween.Hash(
                "from", SliderBackground.value,
                "to", Target.HealthNormalized,
                "time", TweenTime,
                "onupdate", "OnUpdateSlider",
                "ignoretimescale", true
                ));
        }

        /// <summary>
        /// On death, fades the bar out over HideTime and slides the background to the final health
        /// over the same time.
        /// </summary>
        void Hide()
        {
            if (_isFirstDamage)
            {
                return;
            }

            iTween.ValueTo(gameObject, iTween.Hash(
                "from", 1,
                "to", 0,
                "time", HideTime,
                "onupdate", "OnUpdateAlpha",
                "ignoretimescale", true
                ));

            iTween.ValueTo(gameObject, iTween.Hash(
                "from", SliderBackground.value,
                "to", Target.HealthNormalized,
                "time", HideTime,
                "onupdate", "OnUpdateSlider",
                "ignoretimescale", true
                ));
        }

        void OnUpdateAlpha(float v)
        {
            CanvasGroup.alpha = v;
        }

        void OnUpdateSlider(float v)
        {
            SliderBackground.value = v;
            // With a MaxHealth of 200 and v at 0.37, the label reads 74.
            CurrentHealth.text = System.Math.Floor(Target.MaxHealth * v).ToString();
        }
    }
}
