/*
 * Shows a region's localized name and, unless the region is already loaded, a download button that
 * calls the caller's callback.
 */
using evtedor.slapi.defTypes;
using MH.Achievements;
using Elravan.Locale;
using UnityDI;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

namespace MH
{
	public class NewRegionScreen : GuiController
	{
		[Dependency]
		private DefData _defData;
		[Dependency]
		private ProgressManager _progressManager;

		[SerializeField]
		private Button _downloadButton;
		[SerializeField]
		private Text _regionName;

		private System.Action _onDownload;
		private System.Action _onClose;

		/// <summary>
		/// Must be called before use. It injects dependencies, processes a ProgressRegion
		/// achievement and stores the callbacks, and onClose may be left null.
		/// </summary>
		public void Init(string regionId, bool isLoaded, System.Action onDonload, System.Action onClose = null)
		{
			ContainerHolder.Container.BuildUp(this);
			_progressManager.Process(ProgressManager.AchievementType.ProgressRegion);

			_onDownload = onDonload;
			_onClose = onClose;
			_regionName.text = Locale.TryGet(_defData.regions[regionId].name);

			_downloadButton.onClick.AddListener(OnDownload);
			// When isLoaded is true, the button's whole parent object is hidden.
			_downloadButton.transform.parent.gameObject.SetActive(!isLoaded);
		}

		private void OnDestroy()
		{
			// Removes the listener that Init added.
			_downloadButton.onClick.RemoveListener(OnDownload);
		}

		private void OnDownload()
		{
			if(_onDownload != null) _onDownload();
		}

		public override bool OnAndroidBackButton()
		{
			return true;
		}

		public override void Close()
		{
			// The close callback runs before the base close.
			if(_onClose!=null) _onClose();
			base.Close();
		}
	}
}
