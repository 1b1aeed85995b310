/*
 * Compares the enclosing Canvas aspect ratio with a serialized target aspect and exposes K, the
 * ratio between them, as a scale factor for subclasses that override UpdateSize.
 */
#pragma warning disable 0219
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using MH;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class AspectDependancy : UIBehaviour
    {
        private const float EPSILON = 0.0001f;

        [SerializeField]
        protected float _targetAspect = 1.775f;
        protected float _lastAspect;

        protected RectTransform _rectTrns;

        public float CurrentAspect { get; private set; }

        protected override void Start()
        {
            base.Start();
            _rectTrns = GetComponent<RectTransform>();

            _lastAspect = _targetAspect;
            CurrentAspect = GetScreenAspect();
            // UpdateSize runs only when the aspects differ by more than EPSILON. For example, a
            // 1.333 canvas against 1.775 gives a K of about 0.751.
            if (Mathf.Abs(_lastAspect - CurrentAspect) > EPSILON)
            {
                UpdateSize();
            }
        }

        public float GetScreenAspect()
        {
            var canvas = gameObject.GetComponentInParentHierarchy<Canvas>();
            if (canvas)
            {
                // Without a Canvas, ScreenSize keeps its previous value.
                ScreenSize = canvas.GetComponent<RectTransform>().GetSize();
            }
            var aspect = ScreenSize.x / ScreenSize.y;
            return aspect;
        }

        public Vector2 ScreenSize { get; private set; }

        public virtual bool UpdateSize()
        {
            // Returns true when the ratio is not 1, so an override can decide whether to resize.
            K = CurrentAspect / _lastAspect;
            return Mathf.Abs(_lastAspect - CurrentAspect) > EPSILON;
        }

        public float K { get; private set; }
    }
}
