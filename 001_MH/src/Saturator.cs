/*
 * Gives every child Image and RawImage one shared material built from the saturated UI shader, so
 * a single _Saturation value drives them all. The material is created in Awake and destroyed in
 * OnDestroy. SetSaturation needs Awake to have run, and children added later keep their own
 * materials.
 */
using UnityEngine;
using UnityEngine.UI;

public class Saturator : MonoBehaviour
{
    [SerializeField]
    private Shader _saturatedUiDefault;

    private Material _material;

    [SerializeField, Range(0f, 1f)]
    private float saturation = 1f;
    
    private void Awake()
    {
        _material = new Material(_saturatedUiDefault);
        foreach (var img in GetComponentsInChildren<Image>())
        {
            img.material = _material;
        }
		
        foreach (var img in GetComponentsInChildren<RawImage>())
        {
            img.material = _material;
        }

        SetSaturation(saturation);
    }

    private void OnDestroy()
    {
        if (_material != null)
        {
            DestroyImmediate(_material, true);
        }
    }

    public void SetSaturation(float value)
    {
        _material.SetFloat("_Saturation", value);
        saturation = value;
    }
}
