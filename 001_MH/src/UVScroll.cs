/*
 * Gives the renderer a private copy of its shared material and scrolls that copy's main texture
 * offset by speed per second, freeing both materials on destroy.
 */
using UnityEngine;

public class UVScroll : MonoBehaviour
{
	float x_offset;
	float y_offset;
	public Vector2 speed = new Vector2(0.25f, 0);
	Material material;
	Material sharedMaterial;

	void Start()
	{
		material = new Material(GetComponent<Renderer>().sharedMaterial);
		material.name = material.name + "(Instance)";
		sharedMaterial = GetComponent<Renderer>().sharedMaterial;
		GetComponent<Renderer>().material = material;
	}

	void LateUpdate()
	{
		// At the default speed, x moves by 0.25 per second, reaching 0.5 after two seconds.
		x_offset += speed.x * Time.deltaTime;
		y_offset += speed.y * Time.deltaTime;
		material.mainTextureOffset = new Vector2(x_offset, y_offset);
	}

	public void OnDestroy()
	{
		if(material != null) {
			DestroyImmediate(material);
		}

		if(sharedMaterial != null) {
			Resources.UnloadAsset(sharedMaterial);
		}
	}
}
