/*
 * Tells localized texts that the language changed, so that they look their keys up again.
 */
using System;

namespace MH
{
    public class Localization
    {
        public event Action OnChangeLanguage = () => { };
    }
}
