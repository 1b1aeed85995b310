/*
 * Shows a texture on a quad sized to fill this camera's view, on a single camera kept across scene
 * loads; Show sets the texture and activates it, and Hide clears it and deactivates it.
 */
using UnityEngine;

namespace MH
{
	public class BackgroundCamera : MonoBehaviour
	{
		public GameObject LevelQuad;
		public static BackgroundCamera Inst;
		private Material material;

		private void Awake()
		{
			Inst = this;

			// Frustum height at the quad's depth is 2·z·tan(fov/2); for example, z 10 and fov 60
			// give about 11.5, and the width is that times the aspect.
			var height = 2*LevelQuad.transform.localPosition.z*Mathf.Tan(camera.fieldOfView*0.5f*Mathf.Deg2Rad);
			var width = height*camera.aspect;
			LevelQuad.transform.localScale = new Vector3(width, height, 1);

			material = new Material(Shader.Find("Unlit/Texture"));
			LevelQuad.renderer.material = material;
		    gameObject.SetActive(false);
		    DontDestroyOnLoad(gameObject);
		}

		private void OnDestroy()
		{
			DestroyImmediate(material);
		}

		public void Show(Texture texture)
		{
			material.mainTexture = texture;
		    gameObject.SetActive(true);
		}

		public void Hide()
		{
			material.mainTexture = null;
		    gameObject.SetActive(false);
		}
	}
}
