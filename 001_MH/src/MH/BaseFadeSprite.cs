/*
 * Something that fades the screen: FadeValue is the cover's opacity, 0 clear to 1 fully covered.
 * The fade tasks of the loading queues drive it.
 */
using UnityEngine;

namespace MH
{
    public class BaseFadeSprite : MonoBehaviour
    {
        public float FadeValue { get; set; }
    }
}
