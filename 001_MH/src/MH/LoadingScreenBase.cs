/*
 * Base for loading screens that read progress from an ILoadingQueue handed in through
 * SetProgressProvider; until a queue is set, the bar is left untouched.
 */
using Elravan.Common.Extensions;
using Elravan.Gui.Pangea;
using Evtedor.Initialization;
using UnityEngine;
using UnityEngine.UI;

namespace MH
{
	public class LoadingScreenBase : GuiController {

		[SerializeField]
		private Slider _progressBar;

		[SerializeField]
		private float _progressSpeed = 10f;

		protected ILoadingQueue _queue;

		public void SetProgressProvider(ILoadingQueue queue)
		{
			_queue = queue;
		}

		protected virtual void UpdateProgressBar()
		{
			if (_queue == null)
			{
				return;
			}
			float p = Mathf.Clamp(_queue.Progress, 0f, 1f);
			
			// Reaching exactly 1 snaps the bar full, because the eased step below only approaches
			// its target.
			if (p == 1f)
			{
				_progressBar.value = p;
			} 
			else
			{
				// The lerp factor scales with the remaining gap, so the bar eases in: with value
				// 0.2, p 0.6, speed 10 and deltaTime 0.02, t is 0.08 and the bar moves to 0.232.
				// If p drops below the bar, t is negative, Mathf.Lerp clamps it to 0, and the bar
				// stays where it is.
				_progressBar.value = Mathf.Lerp(_progressBar.value, p, Time.deltaTime * _progressSpeed * (p - _progressBar.value));
			}
		}
	}
}
