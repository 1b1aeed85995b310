/*
 * Moves and turns an object over a set time so a slot transform ends up matching a target. OnStart
 * records the starting pose and the offsets between slot and target, and Update then interpolates
 * toward them until OnEnd snaps to the final pose. Init and the Init* flags must be called before
 * OnStart.
 */
using MH;
using UnityEngine;

public class LerpToTarget : MonoBehaviour
{
	private Transform _target;
	private Transform _targetSlot;
	private Vector3 _posDelta;
	private Quaternion _rotationDelta;
	private Quaternion _initRotation;
	private Vector3 _initPosition;
	bool _reposition;
	float _startTime;
	private float _length;
	private bool _updateRotation;
	private bool _updatePosition;

	public LerpToTarget Init(Transform target, Transform targetSlot)
	{
		_target = target;
		_targetSlot = targetSlot;
		return this;
	}

	public LerpToTarget InitRotation()
	{
		_updateRotation = true;
		return this;
	}

	public LerpToTarget InitReposition()
	{
		_updatePosition = true;
		return this;
	}

	public void OnEnd()
	{
		Reposition(1f);
	}

	private float TimeNormalized
	{
		get
		{
			// Share of _length elapsed in scaled time; it passes 1 after the end, but the lerps in
			// Reposition clamp it, so the pose holds at the end.
			return (Time.time - _startTime)/_length;
		}
	}

	public void OnStart(float length)
	{
		_startTime = Time.time;
		_reposition = true;
		_length = length;
		CalculateDeltas();
	}
	
	/// <summary>
	/// The rotation is applied before the position offset is measured, so _posDelta uses the slot
	/// where it sits once turned; the original rotation is then restored for the lerp to start
	/// from.
	/// </summary>
	void CalculateDeltas()
	{
		_initRotation = transform.rotation;
		_initPosition = transform.position;
		if(_updateRotation)
		{
			_rotationDelta = _targetSlot.rotation.Diff(_target.rotation);
			transform.rotation = _rotationDelta * transform.rotation;
		}
		if(_updatePosition)
		{
			_posDelta = _target.position - _targetSlot.position;
		}
		if(_updateRotation)
		{
			transform.rotation = _initRotation;
		}
	}

	void Update()
	{
		if(!_reposition) return;

		Reposition();
	}

	void Reposition(float overrideTime = -1)
	{
		// A negative value means elapsed time is used; OnEnd passes 1. Halfway through, the
		// position is the start plus half of _posDelta.
		float fromZeroToOne = overrideTime < 0 ? TimeNormalized : overrideTime;

		if(_updatePosition)
		{
			Vector3 pos = Vector3.Lerp(Vector3.zero, _posDelta, fromZeroToOne);
			transform.position = pos + _initPosition;
		}

		if(_updateRotation)
		{
			Quaternion rot = Quaternion.Lerp(Quaternion.identity, _rotationDelta, fromZeroToOne);
			transform.rotation = rot * _initRotation;
		}
	}
}
