/*
 * A Mask that accepts a raycast only where the RawImage's texture has alpha above zero under the
 * pointer. The local point is shifted by the pivot so it starts at the rect's bottom-left, then
 * scaled to texture pixels across the whole rect; the RawImage uvRect is not applied.
 */
namespace UnityEngine.UI
{
    using UnityEngine.EventSystems;
    using UnityEngine.UI;

    using MH;

    [RequireComponent(typeof(RawImage))]
    [RequireComponent(typeof(RectTransform))]
    public class RaycastMask : Mask
    {
        RawImage _image;
        RectTransform _rectTransform;

        protected override void Start()
        {
            base.Start();
            _image = GetComponent<RawImage>();
            _rectTransform = GetComponent<RectTransform>();
        }

        public override bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
        {
            var texture = _image.texture as Texture2D;

            if (texture == null)
            {
                // A missing texture, or one that is not a Texture2D, rejects every hit.
                return false;
            }

            Vector2 localPoint;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(transform as RectTransform, sp, eventCamera, out localPoint);
            Vector2 textureCoord = new Vector2(localPoint.x + rectTransform.pivot.x * rectTransform.rect.width, localPoint.y + rectTransform.pivot.y * rectTransform.rect.height);

            int x = Mathf.FloorToInt(texture.width*textureCoord.x/_rectTransform.GetWidth());
            int y = Mathf.FloorToInt(texture.height * textureCoord.y / _rectTransform.GetHeight());

            return texture.GetPixel(x, y).a > 0;
        }
    }
}
