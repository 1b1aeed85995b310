/*
 * Loading screen that advances the inherited progress bar every frame. Whenever the queue's
 * current bundle name changes, it relabels the state text with that name passed through
 * Locale.TryGet, or with the "loading" key when the name is null or empty.
 */
using MH;
using Elravan.Locale;
using UnityEngine;
using UnityEngine.UI;

namespace MH
{
	public class LoadLocationScreen : LoadingScreenBase
	{
		private string _currentBundle;

		private const string LOADING = "loading";

		[SerializeField]
		private Text _loadingState;

		public override bool OnAndroidBackButton()
		{
			return true;
		}

		private void Update()
		{
			UpdateProgressBar();

			if (_queue == null)
			{
				return;
			}

			var currentBundle = _queue.CurrentBundle;
			
			if (_currentBundle != currentBundle)
			{
	            _currentBundle = currentBundle;
	            _loadingState.text = Locale.TryGet(string.IsNullOrEmpty(_currentBundle) ?  LOADING : _currentBundle);
			}
		}
	}
}
