/*
 * Crops a raw image horizontally to match the canvas aspect. Awake sets the uvRect width to the
 * canvas aspect divided by the image aspect _w/_h and centres it. A 2:1 image on a 16:9 canvas
 * gets a width of about 0.889 at x 0.056. A canvas wider than the image gives a width above 1 and
 * a negative x.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace MH
{
    [RequireComponent(typeof(RectTransform))]
    [ExecuteInEditMode]
    public class RawImageSlicer : UIBehaviour
    {
        [SerializeField]
        private float _w;
        [SerializeField]
        private float _h;
        [SerializeField]
        private RawImage _image;

        protected override void Awake()
        {

            base.Awake();
            var canvas = GameObject.FindGameObjectWithTag("Canvas");
            var canvasRt = canvas.GetComponent<RectTransform>();
            var aspectImage = _w/_h;
            var aspectCanvas = canvasRt.rect.width/canvasRt.rect.height;
            var uvRectWidth = aspectCanvas/aspectImage;
            var uvRectX = (1 - uvRectWidth)*0.5f;

            _image.uvRect = new Rect(uvRectX, 0f, uvRectWidth, 1f);
        }
    }
}
