/*
 * Lets clicks pass where the Image's sprite is transparent. The UI raycaster asks
 * IsRaycastLocationValid about each hit, and the method maps the screen point to a texel of the
 * sprite and accepts the hit only if that texel's alpha is above zero. Sliced images keep their
 * borders at one texel per unit and stretch only the centre; all other image types are scaled
 * evenly. If reading the texture fails, the component logs an error, removes itself and rejects
 * that hit.
 */
namespace UnityEngine.UI
{
    [RequireComponent(typeof(Image))]
    [RequireComponent(typeof(RectTransform))]
    public class ImageRaycastMask : MonoBehaviour, ICanvasRaycastFilter
    {
        Image _image;
        Sprite _sprite;

        private void Start()
        {
            _image = GetComponent<Image>();
        }

        public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
        {
            // Read again on each call, so a sprite swapped at runtime is used.
            _sprite = _image.sprite;
            
            RectTransform rectTransform = (RectTransform)transform;

            Vector2 localPoint;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(transform as RectTransform, sp, eventCamera, out localPoint);
            // Shifted by the pivot, so coordinates run from 0 at the rect's bottom-left corner up
            // to its width and height.
            Vector2 textureCoord = new Vector2(localPoint.x + rectTransform.pivot.x * rectTransform.rect.width, localPoint.y + rectTransform.pivot.y * rectTransform.rect.height);

            Rect spriteRect = _sprite.textureRect;
            Rect imageRect = rectTransform.rect;
            int x = 0;
            int y = 0;
            switch (_image.type)
            {
                case Image.Type.Sliced:
                    // The sprite border holds left, bottom, right and top as x, y, z and w.
                    var border = _sprite.border;
                    if (textureCoord.x < border.x)
                    {
                        x = Mathf.FloorToInt(spriteRect.x + textureCoord.x);
                    }
                    else if (textureCoord.x > imageRect.width - border.z)
                    {
                        x = Mathf.FloorToInt(spriteRect.x + spriteRect.width - (imageRect.width - textureCoord.x));
                    }
                    else
                    {
                        // Example: left and right borders 10, rect width 200, sprite width 50:
                        // coord 5 maps to texel 5, coord 195 maps to 45, and coord 100 maps to 10
                        // + 90 / 180 * 30 = 25, each offset by spriteRect.x.
                        x = Mathf.FloorToInt(spriteRect.x + border.x + (textureCoord.x - border.x)/(imageRect.width - border.x - border.z)*(spriteRect.width - border.x - border.z));
                    }

                    if (textureCoord.y < border.y)
                    {
                        y = Mathf.FloorToInt(spriteRect.y + textureCoord.y);
                    }
                    else if (textureCoord.y > imageRect.height - border.w)
                    {
                        y = Mathf.FloorToInt(spriteRect.y + spriteRect.height - (imageRect.height - textureCoord.y));
                    }
                    else
                    {
                        y = Mathf.FloorToInt(spriteRect.y + border.y + (textureCoord.y - border.y) / (imageRect.height - border.y - border.w) * (spriteRect.height - border.y - border.w));
                    }

                    break;
                default:
                    // Example: a sprite 64 wide drawn 128 wide maps coord 32 to texel 16 past
                    // spriteRect.x.
                    x = Mathf.FloorToInt(spriteRect.x + spriteRect.width * textureCoord.x / imageRect.width);
                    y = Mathf.FloorToInt(spriteRect.y + spriteRect.height * textureCoord.y / imageRect.height);
                    break;
            }

            try
            {
                var pixel = _sprite.texture.GetPixel(x, y);
                // Any alpha above zero counts as a hit.
                return pixel.a > 0;
            }
            catch (UnityException)
            {
                Debug.LogError("Mask texture not readable, set your sprite to Texture Type 'Advanced' and check 'Read/Write Enabled'");
                // Once the component is destroyed no filter remains, so later raycasts hit
                // anywhere in the rect.
                Destroy(this);
                return false;
            }
        }

    }
}
