/*
 * Slows global bullet time so an animation of a given length stretches over the slow-motion
 * length, measured in unscaled time, then resets the scale at the end or on destroy. The
 * one-argument OnStart takes that length from the injected MonsterAttackSlowMo.
 */
using System.Collections;
using System.Linq;
using MH;
using MH.AI;
using UnityDI;
using UnityEngine;

public class TimeScaler : MonoBehaviour
{
	[Dependency]
	MonsterAttackSlowMo _monsterAttackSlowMo;
	private float _slowmoLength;
	private float _startTime;

	private float TimeNormalized
	{
		get
		{
			if(BulletTime.IsPaused)
			{
				// While paused, the clock stops at the pause start, so the slowdown does not run
				// out during a pause.
				return (BulletTime.PauseStartUnscaled - _startTime)/_slowmoLength;
			}
			return (Time.unscaledTime - _startTime)/_slowmoLength;
		}
	}

	public void OnStart(float animationLength, float slowmoLen)
	{
		_slowmoLength = slowmoLen;
		StartCoroutine(ScaleAccordingToAnimation(animationLength));
	}

	public void OnStart(float animationLength)
	{
		ContainerHolder.Container.BuildUp(this);
		_slowmoLength = _monsterAttackSlowMo.SlowMoLength;
		StartCoroutine(ScaleAccordingToAnimation(animationLength));
	}

	private IEnumerator ScaleAccordingToAnimation(float len)
	{
		_startTime = Time.unscaledTime;
		// A 0.5 s animation over a 2 s slow-motion gives a scale of 0.25; the 0.01 floor keeps
		// very short animations from stopping time.
		BulletTime.GlobalTimeScale = Mathf.Max(0.01f, len/_slowmoLength);
		while(TimeNormalized < 1)
		{
			yield return new WaitForEndOfFrame();
		}
		BulletTime.ResetBulletTimeScale();
	}

	void OnDestroy()
	{
		StopAllCoroutines();
		BulletTime.ResetTimeScale();
	}
}
