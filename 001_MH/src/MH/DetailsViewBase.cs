/*
 * Base of the detail panels of the achievements screen (such as the monster models). Show opens
 * the panel's view with the group's entries and relabels the screen's switch button; Hide closes
 * it.
 */
using System.Collections.Generic;
using System.Linq;
using Elravan.Locale;
using UnityEngine;
using UnityEngine.UI;

namespace MH
{
    public abstract class DetailsViewBase : MonoBehaviour
    {
        [SerializeField]
        protected RectTransform _view;

        [SerializeField]
        private Text _buttonText;

        protected IOrderedEnumerable<KeyValuePair<string, bool>> Data { get; private set; }

        public virtual void Show(IOrderedEnumerable<KeyValuePair<string, bool>> data = null)
        {
            Data = data;
            _view.gameObject.SetActive(true);
            UpdateButton();
        }

        public virtual void Hide()
        {
            _view.gameObject.SetActive(false);
        }

        public abstract void UpdateButton();

        protected void UpdateButton(string key)
        {
            _buttonText.text = Locale.TryGet(key);
        }
    }
}
