/*
 * Tilts a navmesh-driven creature so its up axis follows the ground beneath it. A coroutine
 * started in OnEnable raycasts down onto the "Ground" layer at a fixed interval and stores the hit
 * normal as a target. TransformUpdate runs from the RagdollControl OnTransformUpdate event, eases
 * a smoothed normal toward that target and rebuilds the rotation from it. Both stop acting once
 * the agent is missing or disabled.
 */
using System.Collections;
using UnityEngine;

namespace MH.AI {
public class GrounderNormal : MonoBehaviour {

	private const float CenterOffsetUp = 2;
	private const float RaycastOffsetDown = 10;

	[SerializeField]
	float _timeStep = 0.1f;
	[SerializeField]
	Vector3 _normalSpeed;

	/// <summary>
	/// Blend for the final up vector, from world up at 0 to the ground normal at 1.
	/// </summary>
	public float Modifier01 = 1f;

	Vector3 _prevNormal;
	int _ground;
	float _lastTime;
	NavMeshAgent _navAgent;
	Vector3 _targetNormal;

	public void SetupParams(Vector3 normalSpeed, float timeStep)
	{
		_normalSpeed = normalSpeed;
		_timeStep = timeStep;
	}

	public void Init(NavMeshAgent navAgent)
	{
		_navAgent = navAgent;
	}
	void OnEnable()
	{
		if(null == _navAgent)
			_navAgent = GetComponent<NavMeshAgent>();

		var ragdoll = GetComponent<RagdollControl>();

		if(null != ragdoll)
			ragdoll.OnTransformUpdate += TransformUpdate;

		// Stopping first keeps a re-enable from running two raycast loops at once.
		StopAllCoroutines();
		StartCoroutine(SmoothAlignToGroundNormal());
	}

	void OnDisable()
	{
		var ragdoll = GetComponent<RagdollControl>();

		if(null != ragdoll)
			ragdoll.OnTransformUpdate -= TransformUpdate;
	}

	IEnumerator SmoothAlignToGroundNormal()
	{
		_ground = 1 << LayerMask.NameToLayer("Ground");
		while(_navAgent && _navAgent.enabled)
		{
			RaycastHit hit;

			// The ray starts 2 units above the pivot and reaches 10 units, so it finds ground up
			// to 8 units below the pivot; on a miss the previous target normal is kept.
			if(Physics.Raycast(transform.position + Vector3.up * CenterOffsetUp, Vector3.down, out hit, RaycastOffsetDown, _ground))
			{
				_targetNormal = hit.normal;
			}
			
			// A time step of zero samples once per frame instead of on a timer.
			if(_timeStep != 0) 
			{
				yield return new WaitForSeconds(_timeStep);
			} 
			else 
			{
				yield return new WaitForEndOfFrame();
			}
		}
	}

	void TransformUpdate()
	{
		if(!_navAgent || !_navAgent.enabled) return;

		for (int i = 0; i < 3; i++) 
		{
			// Each axis closes its own share of the gap: a rate of 5 at deltaTime 0.02 moves 10%
			// of the way per call. _prevNormal starts at zero, so it grows from zero at first.
			_prevNormal[i] = Mathf.Lerp(_prevNormal[i], _targetNormal[i], _normalSpeed[i] * Time.deltaTime);
		}

		// Forward is perpendicular to the current right axis and the normal, which keeps the
		// heading while pitching onto the slope.
		var forward = Vector3.Cross(transform.right, _prevNormal);

		// A zero cross product (right parallel to the normal, or the normal still zero) cannot
		// feed LookRotation, so the rotation is left as it is.
		if(forward == Vector3.zero) return;

		var up = Vector3.Lerp(Vector3.up, _prevNormal, Modifier01);

		transform.rotation = Quaternion.LookRotation(forward, up);
	}

	private float DeltaTime {
		get {
			float result = Time.unscaledTime - _lastTime;
			_lastTime = Time.unscaledTime;
			return result;
		}
	}
}
}
