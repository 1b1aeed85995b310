/*
 * Shows the translation of a locale key in the Text beside it, and shows it again when the
 * language changes.
 */
using Elravan.Locale;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace MH
{
    /// <summary>
    /// RequireComponent guarantees the Text that Awake fetches.
    /// </summary>
    [RequireComponent(typeof(Text))]
    public class TextLocalize : MonoBehaviour
    {
        [SerializeField]
        protected string _key;

        protected Text _text;

        [Dependency]
        private Localization _localization;

        protected virtual void Awake()
        {
            _text = GetComponent<Text>();
        }

        protected virtual void Start()
        {
            // Injection happens in Start. If no Localization is registered, the text is set once
            // and never refreshed.
            ContainerHolder.Container.BuildUp(this);
            if (_localization != null)
            {
                _localization.OnChangeLanguage += UpdateText;
            }
            UpdateText();
        }

        /// <summary>
        /// Unsubscribing stops language changes from calling into a destroyed component.
        /// </summary>
        protected virtual void OnDestroy()
        {
            if (_localization != null)
            {
                _localization.OnChangeLanguage -= UpdateText;
            }
        }

        protected virtual void UpdateText()
        {
            if (_text == null)
                return;
            // An empty or missing key clears the text instead of looking anything up.
            _text.text = string.IsNullOrEmpty(_key) ? string.Empty : Locale.TryGet(_key);
        }
    }
}
