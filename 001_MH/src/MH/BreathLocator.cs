/*
 * On Start, places an instance of the breath effect prefab from Resources at this object's origin
 * as a child and scales its particle start size; BreathSfx reads Rate to scale emission.
 */
using UnityEngine;

namespace MH
{
	public class BreathLocator : MonoBehaviour 
	{
	    [SerializeField]
	    private float _breathSizeMultiplier = 1f;

		const string Path = "SFX/BreathFX";

		public float Rate;
		// Use this for initialization
		void Start () 
		{
			Object breathPrefab = Resources.Load(Path);
			if(breathPrefab == null)
			{
				Debug.LogError("Can't find prefab in Resources/" + Path);
				return;
			}

			var go = Instantiate(breathPrefab) as GameObject;
			go.transform.SetParent(transform, false);
			go.transform.localRotation = Quaternion.identity;
			go.transform.localPosition = Vector3.zero;
	        var particles = go.GetComponentInChildren<ParticleSystem>();
	        // For example, a multiplier of 1.5 turns a start size of 0.2 into 0.3.
	        particles.startSize *= _breathSizeMultiplier;

		}
	}
}
