/*
 * A Text whose setter takes a localization key instead of the string to show. It displays the
 * key's translation and redoes the lookup whenever the language changes. The getter returns the
 * translated string, not the key. At Start the dependency container injects _localization before
 * the language-change handler is attached.
 */
namespace UnityEngine.UI
{
    using UnityDI;

    public class LocolizedText : Text
    {
        [Dependency]
        MH.Localization _localization;

        private string _key;

        protected override void Start()
        {
            base.Start();

            MH.ContainerHolder.Container.BuildUp<LocolizedText>(this);

            if (_key == null)
            {
                _key = base.text;
            }

            _localization.OnChangeLanguage += UpdateText;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            if (_localization != null)
            {
                _localization.OnChangeLanguage -= UpdateText;
            }
        }

        public override string text
        {
            get
            {
                return base.text;
            }
            set
            {
                _key = value;
                UpdateText();
            }
        }

        protected virtual void UpdateText()
        {
            // A null or empty key shows empty text.
            if (!string.IsNullOrEmpty(_key))
            {
                base.text = Elravan.Locale.Locale.TryGet(_key);
            }
            else
            {
                base.text = string.Empty;
            }
        }
    }
}
