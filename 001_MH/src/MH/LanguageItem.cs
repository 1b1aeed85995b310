/*
 * One language in the options' language grid: its own name, a mark on the current one, and a
 * click that reports the language through OnSelectLanguage.
 */
using System;
using Elravan.Locale;
using UnityEngine;
using UnityEngine.UI;

namespace MH
{
    public class LanguageItem : MonoBehaviour
    {
        [SerializeField]
        private Text _name;

        [SerializeField]
        private GameObject _currentMark;

        private LocaleInfo _info;

        public event Action<LocaleInfo> OnSelectLanguage = info => { };

        public void Init(LocaleInfo info, bool isCurrent)
        {
            _info = info;
            _name.text = info.Native;
            _currentMark.SetActive(isCurrent);
        }

        public void OnClick()
        {
            OnSelectLanguage(_info);
        }
    }
}
