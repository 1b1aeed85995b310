/*
 * Makes shader-swapped copies of the renderer's materials, then pushes the public glow color and
 * power into every copy each frame. Switch turns on the animator and particle object, and the
 * copies are destroyed along with the component.
 */
using System.Collections.Generic;
using UnityEngine;

public class WeaponGlowMaterialOffsert : MonoBehaviour
{
    public float _GlowPower;
    public Color _GlowColor;
    private Renderer _renderer;
    public Animator _Animator;
    public GameObject _Particle;
    public Shader EffectShader;
    private List<Material> materials = new List<Material>();

    // Use this for initialization
    private void Start()
    {
		foreach (Material sharedMaterial in GetComponent<Renderer>().materials) {
			Material material = new Material(sharedMaterial);
			material.name = material.name + "(Instance)";
			material.shader = EffectShader;
			// Clears the main texture on the copy only, leaving the source material untouched.
			material.SetTexture ("_MainTex", null);
			materials.Add (material);
		}
		// Every slot gets its own glow copy, in slot order.
		GetComponent<Renderer>().materials = materials.ToArray();
    }

    // Update is called once per frame
    private void Update()
	{
		foreach (Material material in materials) {
			material.SetColor("_GlowColor", _GlowColor);
			material.SetFloat("_GlowPower", _GlowPower);
		}
    }

    public void Switch()
    {

        _Animator.enabled = true;
        _Particle.SetActive(true);
    }

	private void OnDestroy()
	{
		foreach (var material in materials) {
			if(material != null)
			{
				// These materials were created here with new Material, so this component must
				// destroy them.
				DestroyImmediate(material);
			}
		}
	}
}
