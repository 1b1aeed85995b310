/*
 * Localized text that takes format arguments. SetParams stores the arguments and redraws at once.
 * When arguments are present, the localized string for the key is used as a string.Format pattern,
 * so "{0} coins" with 5 gives "5 coins". Otherwise the base text behaviour applies.
 */
using UnityEngine;
using Elravan.Locale;

namespace MH
{
    public class FormatTextLocalize : TextLocalize
    {
        private object[] _formatParams;
        
        public void SetParams(params object[] formatParams)
        {
            _formatParams = formatParams;
            UpdateText();
        }

        protected override void UpdateText()
        { 
            if (_text == null)
                return;
            if (_formatParams == null || _formatParams.Length == 0)
                base.UpdateText();
            else
                _text.text = string.Format(Locale.TryGet(_key), _formatParams);
        }
    }
}
