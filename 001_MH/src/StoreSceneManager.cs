/*
 * Shows and hides a persistent shop backdrop. ShowStore activates the shelter, pushes its child
 * camera onto the resolved CameraStack and swaps RenderSettings to fixed shop fog and lighting.
 * HideStore deactivates the shelter, pops the camera and writes the saved settings back. The
 * private fields hold that snapshot between the calls, so each show should be paired with one
 * hide.
 */
using UnityEngine;
using MH;

public class StoreSceneManager : MonoBehaviour
{

	public static StoreSceneManager instance;

	CameraStack _cameraStack;
	public GameObject shelter;
	bool fog;
	Color32 fogColor;
	FogMode fogMode;
	float fogDensity;
	float fogStartDistance;
	float fogEndDistance;
	Color32 ambientLight;
	float haloStrength;
	float flareStrength;
	float flareFadeSpeed;

    void Awake ()
    {
		// A later copy is destroyed and returns early, so only the first instance is kept across
		// scene loads.
		if (instance == null)
		{
			instance = this;
		}
		else
		{
			DestroyImmediate(gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);
    }

    public void ShowStore (Elravan.Gui.GuiControllerBase gui)
    {
		if (_cameraStack == null)
		{
			_cameraStack = ContainerHolder.Container.Resolve<CameraStack>();
		}
		// Only an inactive shelter is shown, so a repeated call pushes no second camera and leaves
		// the saved snapshot untouched.
		if (shelter != null && !shelter.activeInHierarchy)
		{
			shelter.SetActive(true);
			var camera = shelter.GetComponentInChildren<Camera>();
			_cameraStack.Push(camera);
			SetShopSettings(); 
		}
    }
    public void HideStore ()
    {
		// This mirrors the guard in ShowStore, so a hide without a matching show pops nothing.
		if (shelter != null && shelter.activeInHierarchy)
		{
			shelter.SetActive(false);
			_cameraStack.Pop();
			SetSceneSettings();
		}
    }

    /// <summary>
    /// Copies the current values into the fields before overwriting them, so that SetSceneSettings
    /// can copy them back.
    /// </summary>
    void SetShopSettings()
	{
		fog = RenderSettings.fog;
		fogColor = RenderSettings.fogColor;
		fogMode = RenderSettings.fogMode;
		fogDensity = RenderSettings.fogDensity;
		fogStartDistance = RenderSettings.fogStartDistance;
		fogEndDistance = RenderSettings.fogEndDistance;
		ambientLight = RenderSettings.ambientLight;
		haloStrength = RenderSettings.haloStrength;
		flareStrength = RenderSettings.flareStrength;
		flareFadeSpeed = RenderSettings.flareFadeSpeed;
		RenderSettings.fog = true;
		RenderSettings.fogColor = new Color32(15, 126, 255, 255);
		RenderSettings.fogMode = FogMode.ExponentialSquared;
		RenderSettings.fogDensity = 0.025f;
		RenderSettings.fogStartDistance = 1.35f;
		RenderSettings.fogEndDistance = 300;
		RenderSettings.ambientLight = new Color32(20, 52, 68, 255);
		RenderSettings.haloStrength = 0.5f;
		RenderSettings.flareStrength = 1.0f;
		RenderSettings.flareFadeSpeed = 3.0f;
	}
	void SetSceneSettings()
	{
		RenderSettings.fog = fog;
		RenderSettings.fogColor = fogColor;
		RenderSettings.fogMode = fogMode;
		RenderSettings.fogDensity = fogDensity;
		RenderSettings.fogStartDistance = fogStartDistance;
		RenderSettings.fogEndDistance = fogEndDistance;
		RenderSettings.ambientLight = ambientLight;
		RenderSettings.haloStrength = haloStrength;
		RenderSettings.flareStrength = flareStrength;
		RenderSettings.flareFadeSpeed = flareFadeSpeed;
	}

}
