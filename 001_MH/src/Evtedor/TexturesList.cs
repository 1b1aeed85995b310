/*
 * Holds a texture array assigned through Unity's inspector.
 */
namespace Evtedor
{
	using UnityEngine;

	public class TexturesList : MonoBehaviour
	{
		[SerializeField]
		private Texture[] _list;
	}
}
