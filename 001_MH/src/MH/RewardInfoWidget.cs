/*
 * Shows a floating kill label naming the body part hit and any bonus. SetInfo is called right
 * after instantiation, before Start. Start fades the label in over _showTime and keeps it on
 * screen. When that tween completes, the label waits _aliveTime, fades out over _hideTime and
 * destroys itself. Every tween ignores time scale, and iTween calls the handlers by method name.
 */
using UnityEngine;
using UnityEngine.UI;
using MH.WeaponSystem;
using Elravan.Locale;

namespace MH
{
    public class RewardInfoWidget : MonoBehaviour
    {
        [SerializeField]
        private float _showTime;
        [SerializeField]
        private float _aliveTime;
        [SerializeField]
        private float _hideTime;
        [SerializeField]
        private Text _infoField;
        [SerializeField]
        private Image _coinImage;
        
        private CanvasGroup _canvasGroup;
        
        private void Start()
        {
            _canvasGroup = GetComponent<CanvasGroup>();

            iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", _showTime, "onupdate", "OnUpdateAlpha", "oncomplete", "OnTweenComplete", "ignoretimescale", true));
            GetComponent<AlignToWorldObject>().IsAlwaysOnScreen = true;
        }

        /// <summary>
        /// A head hit with a bonus of 50 becomes the localized head_shot text followed by ": 50" in
        /// rich-text colour. A bonus of zero or below shows the part alone.
        /// </summary>
        public void SetInfo(DamageData damageData, int bonus)
        {
            _infoField.text = GetBodyPartDesc(damageData);
            if (bonus > 0)
            {
                _infoField.text += ": <color=#FBEB95>" + bonus + "</color>";
            }
        }

        /// <summary>
        /// Also shows the coin image for vital parts and the boss head, and hides it for body-type
        /// hits. BossHead reuses the head_shot key. Unlisted parts return empty text and leave the
        /// coin as it was.
        /// </summary>
        private string GetBodyPartDesc(DamageData damageData)
        {
            
            switch (damageData.Detector.BodyPart)
            {
                case BodyPartType.Head:
                    _coinImage.gameObject.SetActive(true);
                    return Locale.TryGet("head_shot");
                case BodyPartType.Heart:
                    _coinImage.gameObject.SetActive(true);
                    return Locale.TryGet("heart_shot");
                case BodyPartType.Lung:
                    _coinImage.gameObject.SetActive(true);
                    return Locale.TryGet("lung_shot");
                case BodyPartType.Brain:
                    _coinImage.gameObject.SetActive(true);
                    return Locale.TryGet("brain_shot");
                case BodyPartType.BossHead:
                    _coinImage.gameObject.SetActive(true);
                    return Locale.TryGet("head_shot");
                case BodyPartType.BossStomach:
                case BodyPartType.NotDefined:
                case BodyPartType.Body:
                case BodyPartType.BossKnee:
                    _coinImage.gameObject.SetActive(false);
                    return Locale.TryGet("body_shot");
                default:
                    return string.Empty;
            }
        }

        private void OnUpdateAlpha(float value)
        {
            _canvasGroup.alpha = value;
        }

        private void OnTweenComplete()
        {
            StartCoroutine(AwaitDestroy());
        }

        private void OnHidden()
        {
            Destroy(gameObject);
        }

        private System.Collections.IEnumerator AwaitDestroy()
        {
            // The hide tween starts only after the alive wait has finished.
            yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(_aliveTime));
            iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0, "time", _hideTime, "onupdate", "OnUpdateAlpha", "oncomplete", "OnHidden", "ignoretimescale", true));
        }
    }
}
