/*
 * Cycles its Image through Normal, Silver, Gold and back on each ToggleStyle call. Start
 * overwrites Normal with the Image's current sprite, so ToggleStyle needs Start to have run.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MH
{
    [RequireComponent(typeof(Image))]
    public class ImageToggleCache : MonoBehaviour
    {
        public Sprite Normal, Silver, Gold;

        private Image _imageToSwap;

        private Sprite[] _images;
        private int _i;

        // Use this for initialization
        void Start()
        {
            _imageToSwap = GetComponent<Image>();
            Normal = _imageToSwap.sprite;

            _images = new[] { Normal, Silver, Gold };
        }

        public void ToggleStyle()
        {
            _i++;
            _i = _i % 3;

            _imageToSwap.sprite = _images[_i];
        }
    }
}
