/*
 * Exposes a static Text method that takes an object and some text; it does nothing.
 */
using UnityEngine;

namespace MH 
{
	[ExecuteInEditMode]
	public class DrawInfoBox : MonoBehaviour
    {
        public static void Text(GameObject gameObject, string txt)
        {
        }
	}
}
