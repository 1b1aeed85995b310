/*
 * Points a particle effect along its own movement, or copies a target's rotation. It advances the
 * particles with unscaled time only while it moves more than 0.01 units a frame.
 */
using UnityEngine;

public class SpeedCamera : MonoBehaviour {

	ParticleSystem particle;
	Vector3 prevPosition;

	public Transform target;

	void Start () {
		particle = GetComponent<ParticleSystem>();
		prevPosition = transform.position;
	}
	
	void Update () {
		Vector3 direction = transform.position - prevPosition;
		if (target == null)
		{
			transform.rotation = Quaternion.LookRotation(direction);
			prevPosition = transform.position;	
		}
		else
		{
			transform.rotation = target.rotation;
			prevPosition = transform.position;
		}
		if (direction.magnitude>0.01f)
			particle.Simulate(Time.unscaledDeltaTime, true, false);
	}
}
