/*
 * Holds one combo box entry: a caption, an optional sprite, a disabled flag and a selection
 * callback, all serialized so entries can be set in the inspector. Each constructor fills some of
 * these fields directly, leaving the rest null or false, and raises no notification. After
 * construction, changes go through the Caption, Image and IsDisabled setters, which store the
 * value and then call OnUpdate so that whatever registered it can redraw the entry.
 */
namespace Talmevia.uGUI
{
	using System;
	using UnityEngine;

    [System.Serializable]
    public class ComboBoxItem
    {
        [SerializeField]
        string _caption;

        [SerializeField]
        Sprite _image;

        [SerializeField]
        bool _isDisabled;

        /// <summary>
        /// Nothing in this class calls it; the code that handles choosing the entry invokes it.
        /// </summary>
        public System.Action OnSelect;
        /// <summary>
        /// Internal, so only code in the same assembly can subscribe. Each property setter calls it
        /// after storing the new value, and a null handler is skipped.
        /// </summary>
        internal System.Action OnUpdate;

		public ComboBoxItem(string caption)
		{
			_caption = caption;
		}

        public ComboBoxItem(Sprite image)
        {
            _image = image;
        }

        public ComboBoxItem(string caption, bool disabled)
        {
            _caption    = caption;
            _isDisabled = disabled;
        }

        public ComboBoxItem(Sprite image, bool disabled)
        {
            _image      = image;
            _isDisabled = disabled;
        }

        public ComboBoxItem(string caption, Sprite image, bool disabled)
        {
            _caption    = caption;
            _image      = image;
            _isDisabled = disabled;
        }

        public ComboBoxItem(string caption, Sprite image, bool disabled, System.Action onSelect)
        {
            _caption    = caption;
            _image      = image;
            _isDisabled = disabled;
            OnSelect    = onSelect;
        }

		public ComboBoxItem(string caption, Sprite image, System.Action onSelect)
		{
			_caption = caption;
			_image = image;
			OnSelect = onSelect;
		}

		public ComboBoxItem(string caption, System.Action onSelect)
		{
			_caption = caption;
			OnSelect = onSelect;
		}

		public ComboBoxItem(Sprite image, System.Action onSelect)
		{
			_image = image;
			OnSelect = onSelect;
		}

        public string Caption
        {
            get { return _caption; }
            // Raises OnUpdate even when the new value equals the old one.
            set 
            { 
                _caption = value;
                if (OnUpdate != null) OnUpdate();
            }
        }

        public Sprite Image
        {
            get { return _image; }
            set 
            { 
                _image = value;
                if (OnUpdate != null) OnUpdate();
            }
        }

        public bool IsDisabled
        {
            get { return _isDisabled; }
            set 
            { 
                _isDisabled = value;
                if (OnUpdate != null) OnUpdate();
            }
        }

    }
}
