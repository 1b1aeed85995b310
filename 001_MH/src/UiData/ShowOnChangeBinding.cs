/*
 * Fades a container in and out each time a bound number changes. The first value only deactivates
 * the object and sets its CanvasGroup alpha to 0. Each later value that differs from the stored
 * one kills any running tweens, activates the object and plays a sequence that fades alpha to 1
 * over _showTime, then back to 0 over _hideTime. OnDestroy kills the tweens.
 */
namespace UiData
{
	using DG.Tweening;

	using UnityEngine;

	/// <summary>
	/// Property binding that plays a custom animation when the value is change. 
	/// This binding should be set on container.
	/// After property change, the container becomes active, fades in and then fades out.
	/// </summary>
	[RequireComponent(typeof(CanvasGroup))]
	public class ShowOnChangeBinding : UiNumericBinding
	{
		[SerializeField]
		private float _showTime;
		[SerializeField]
		private float _hideTime;

		private bool _isInitDone;
		private float _storedValue;
		private CanvasGroup _group;

		private Sequence _sequence;
		private Tweener _tweener1, _tweener2;

		/// <summary>
		/// Unity awake function.
		/// </summary>
		public override void Awake()
		{
			base.Awake();
			_group = GetComponent<CanvasGroup>();
		}

		private void OnDestroy()
		{
			RemoveTweeners();
		}

		private void RemoveTweeners()
		{
			if (!ReferenceEquals(_tweener1, null))
			{
				_tweener1.Kill();
				_tweener1 = null;
			}

			if (!ReferenceEquals(_tweener2, null))
			{
				_tweener2.Kill();
				_tweener2 = null;
			}

			if (!ReferenceEquals(_sequence, null))
			{
				_sequence.Kill();
				_sequence = null;
			}
		}

		protected override void ApplyNewValue(double val)
		{
			var newVal = (float)val;

			// The first value is not stored, so _storedValue stays 0; after values 5 then 5, the
			// second one still plays the fade.
			if (!_isInitDone)
			{
				gameObject.SetActive(false);
				_group.alpha = 0;
				_isInitDone = true;
				return;
			}

			// Mathf.Approximately treats two floats within a tiny epsilon of each other as equal.
			if (Mathf.Approximately(newVal, _storedValue))
				return;
			
			ShowAnim();
			_storedValue = newVal;
		}

		/// <summary>
		/// Plays custom animation. 
		/// </summary>
		private void ShowAnim()
		{
			// Killing the old tweens first means a quick second change restarts the fade from
			// alpha 0 instead of two sequences driving the same alpha.
			RemoveTweeners();
			gameObject.SetActive(true);
			_group.alpha = 0;

			_tweener1 = DOTween.To(() => _group.alpha, (alpha) =>  _group.alpha = alpha, 1, _showTime);

			_tweener2 = DOTween.To(() => _group.alpha, (alpha) => _group.alpha = alpha, 0,  _hideTime);

			_sequence = DOTween.Sequence();
			_sequence.Append(_tweener1);
			_sequence.Append(_tweener2);
			_sequence.Play();
		}
	}
}
