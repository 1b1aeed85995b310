/*
 * Drives the options dialog, and Init must run before anything else works: it injects
 * dependencies, subscribes to social login/logout and auth-save events, fills the version and user
 * id, builds one LanguageItem per supported locale and fills the quality combo box. Login changes
 * and auth saves both end in UpdateLinkedStatus, which recolors the buttons and link texts from
 * the shared auth and login state. The panel switches between a main block and a language block.
 * Picking a different language or quality stores it in PlayerPrefs and reloads the app. Dispose
 * removes the subscriptions and destroys the created items.
 */
using System;
using System.Collections.Generic;
using Ionic.Zlib;
using JsonFx.Json;
using Talmevia.uGUI;
using Elravan.Auth;
using Elravan.Common;
using Elravan.Common.Resources;
using Elravan.Gui;
using Elravan.Locale;
using Elravan.Network.Api;
using Elravan.Network.Communication;
using Elravan.SharedLogic.Encryption;
using Elravan.SharedLogic.Social;
using Elravan.Social;
using Evtedor;
using Evtedor.Gui;
using Evtedor.Gui.Controllers;
using Evtedor.Gui.Controllers.Elements;
using Elravan.Resources;
using Elravan.Tween;
using Evtedor.Configuration;
using Evtedor.Social;
using evtedor.slapi.stateTypes;
using evtedor.slapi.stateTypes.common;
using Evtedor.SharedLogic;
using Evtedor.Utils;
using UnityDI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace MH
{
	public class OptionsDialog : GuiController
	{
		[SerializeField]
		private GameObject _languageItemPrefab;
		[SerializeField]
		private Text _versionText;
		[SerializeField]
		private Text _facebookStatusText;
		[SerializeField]
		private Text _socialStatusText;
		[SerializeField]
		private Text _curLanguageText;
		[SerializeField]
		private Text _userIdText;
		[SerializeField]
		private FacebookButton _facebookButton;
		[SerializeField]
		private ColoredButton _socialButton;
		[SerializeField]
		private Image _languageImage;
		[SerializeField]
		private Image _socialButtonIcon;
		[SerializeField]
		private Toggle _soundToggle;
		[SerializeField]
		private Toggle _musicToggle;
		[SerializeField]
		private RectTransform _copyIdTooltip;
		[SerializeField]
		private RectTransform _mainBlock;
		[SerializeField]
		private RectTransform _languageBlock;
		[SerializeField]
		private RectTransform _languageGrid;
		[SerializeField]
		private Sprite _gameServiceIcon;
		[SerializeField]
		private Sprite _gameCenterIcon;

		[SerializeField]
		private Sprite[] _languageSprites;

		[SerializeField]
		private ComboBox _qualityComboBox;

		private SocialPlatform _curPlatform;
		private IResource<Sprite> _iconResource;
		private List<LanguageItem> _languageItems;
		
		[Dependency]
		private GuiManager _guiManager;
		[Dependency]
		private IAuthManager _authManager;
		[Dependency]
		private ISharedLogic _logic;
		[Dependency]
		private TimeProvider _timeProvider;
	    [Dependency]
	    private PlayerInfoManager _playerInfoManager;
	    #region Init & Dispose
		
		public void Init()
		{
			// BuildUp fills the [Dependency] fields, and every later line reads _authManager,
			// _logic or _guiManager, so this has to come first.
			ContainerHolder.Container.BuildUp(this);
			
			SocialManager.Instance.LoggedIn += OnLoginChanged;
			SocialManager.Instance.LoggedOut += OnLoginChanged;
			_authManager.AuthDataSaved += UpdateLinkedStatus;
			
			_versionText.text = Config.Instance.Version + " (" + Config.Instance.DefsVersion + ")";
			_userIdText.text = Locale.TryGet("user_id_label", _logic.Data.self.userId.ToString());
			
			// Read once here; InitSocialButtons, UpdateLinkedStatus and OnSocialButton all use
			// this cached platform rather than asking again.
			_curPlatform = SocialManager.CurSocialPlatform();

			// The dialog always opens on the main block, even if the language list was showing
			// when it was last used.
			_languageBlock.gameObject.SetActive(false);
			_mainBlock.gameObject.SetActive(true);
			
			_facebookButton.InitConnected();
			
			InitSocialButtons();
			
			InitLanguageBlock();
			
		    // The callback may run later, once the sprite is available; the key is "Icon" followed
		    // by the current locale name.
		    ResourceStorage.Instance.TryGet<Sprite>("Icon" + Locale.Current.Name, icon =>
		    {
		        _languageImage.sprite = icon;
		    });

			_curLanguageText.text = Locale.Current.Native;

            _qualityComboBox.Init();
            _qualityComboBox.ClearItems();

            int lvl = QualityManager.instance.GetQualityLevel();
            List<ComboBoxItem> items = new List<ComboBoxItem>();
            // Adds one item per enum value in enum order, so a combo index matches the quality's
            // integer value. The third argument is true for values above the current level: with
            // level 1, values 2 and higher get true.
            foreach (var qualityValue in Enum.GetValues(typeof(QualityManager.Quality)))
            {
                items.Add(new ComboBoxItem(Locale.TryGet("quality_" + qualityValue), null, (int)qualityValue > lvl));
            }
            _qualityComboBox.AddItems(items.ToArray());

            // The selection is set before the handler is attached, so this first select does not
            // call OnQualityChanged and reload the app.
            _qualityComboBox.SelectItem(QualityManager.instance.QualityLevel);

            _qualityComboBox.OnSelectionChanged = OnQualityChanged;

		}

        private void OnQualityChanged(int level)
        {
            // The level is saved under "quality_key" and the app reloads, so the change takes
            // effect through the reload and not inside this dialog.
            PlayerPrefs.SetInt("quality_key", level);
            GameStateManager.ReloadApp("Change quality level");
        }

	    public override void Dispose()
		{
			base.Dispose();
			_facebookButton.Dispose();

			SocialManager.Instance.LoggedIn -= OnLoginChanged;
			SocialManager.Instance.LoggedOut -= OnLoginChanged;
		    _authManager.AuthDataSaved -= UpdateLinkedStatus;

            // The list is null only if Init never ran; each item is unsubscribed before its object
            // is destroyed.
            if (_languageItems != null)
			{
				foreach (var languageItem in _languageItems)
				{
					languageItem.OnSelectLanguage -= OnSelectLanguage;
					Object.Destroy(languageItem.gameObject);
				}
				_languageItems.Clear();
			}
		    if(_iconResource!=null)
		    {
		        _iconResource.Dispose();
		        _iconResource = null;
		    }
		}
        #endregion
		
		#region Buttons

		public void OnClose()
		{
		    _guiManager.Close(this);
		}

		/// <summary>
		/// Closes the dialog and returns true to report the back press as handled.
		/// </summary>
		public override bool OnAndroidBackButton()
		{
			OnClose();
			return true;
		}

        public void OnSoundChange()
        {
            MasterAudio.MixerMuted = !_soundToggle.isOn;
        }

        public void OnMusicChange()
        {
            MasterAudio.PlaylistsMuted = !_musicToggle.isOn;
        }

		public void OnFaqButton()
		{
			Helpshift.HelpshiftSdk.getInstance().showFAQSection("5");
		}
		
		public void OnSupportButton()
		{
			Helpshift.HelpshiftSdk.getInstance().showFAQSection("6");
		}
		
		public void OnPolicyButton()
		{
			Application.OpenURL(Locale.TryGet("policy_url"));
		}
        
        public void OnAboutButton()
        {
            Application.OpenURL(Locale.TryGet("elravan_url"));
        }

		public void OnGetUserIdButton()
		{
			// Works as a toggle: a second press hides the tooltip again.
			_copyIdTooltip.gameObject.SetActive(!_copyIdTooltip.gameObject.activeSelf);
		}

		public void OnLanguageButton()
		{
			_languageBlock.gameObject.SetActive(true);
			_mainBlock.gameObject.SetActive(false);
		}
		
		public void OnFacebookButton()
		{
			LoginButtonHandler.Process(SocialPlatform.Facebook, _guiManager);
		}

		public void OnSocialButton()
		{
			LoginButtonHandler.Process(_curPlatform, _guiManager);
		}		

		public void OnCopyIdButton()
		{
		}
		
		public void OnBackButton()
		{
			_languageBlock.gameObject.SetActive(false);
			_mainBlock.gameObject.SetActive(true);
		}
		
		/// <summary>
		/// Hides the copy-id tooltip when a click lands outside it.
		/// </summary>
		private void OnTooltipOutsideClick(PointerEventData data)
		{
			_copyIdTooltip.gameObject.SetActive(false);
		}
		
		#endregion
		
		#region Inner methods
		
		/// <summary>
		/// Login and logout both arrive here. The platform argument is ignored because labels and
		/// colors are recomputed for _curPlatform and Facebook.
		/// </summary>
		private void OnLoginChanged(SocialPlatform platform)
		{
			InitSocialButtons();
		}

		private void InitSocialButtons()
		{
			// Any platform other than GameService gets the Game Center icon.
			_socialButtonIcon.sprite = _curPlatform == SocialPlatform.GameService ? _gameServiceIcon : _gameCenterIcon;
			
			_socialButton.GetComponentInChildren<Text>().text = !SocialManager.Instance.IsLoggedIn(_curPlatform) ? 
				Locale.TryGet("connect_label") : Locale.TryGet("already_connected_label");
			
			UpdateLinkedStatus();
		}
		
		private void UpdateLinkedStatus()
		{
			// "Linked" depends only on links stored in the saved auth data, not on whether the
			// social session is currently logged in, so the status text and the button color can
			// disagree.
			var linkedWithFb = _authManager.AuthData.GetLink(LinkCodes.Get(SocialPlatform.Facebook)) != null;
			var linkedWithSocial = _authManager.AuthData.GetLink(LinkCodes.Get(_curPlatform)) != null;
			
			_facebookStatusText.text = linkedWithFb ? Locale.TryGet("progress_linked") : Locale.TryGet("progress_not_linked");
			_socialStatusText.text = linkedWithSocial ? Locale.TryGet("progress_linked") : Locale.TryGet("progress_not_linked");
			
			var fbPreset = SocialManager.Instance.IsLoggedIn(SocialPlatform.Facebook) ? ColoredButton.ColorPreset.Disabled : ColoredButton.ColorPreset.Green;
			_facebookButton.SetColor(fbPreset);
			
			// Logged in gives yellow for GameService and gray for other platforms; not logged in
			// gives green for every platform.
			var socialPreset = SocialManager.Instance.IsLoggedIn(_curPlatform) ? 
				_curPlatform == SocialPlatform.GameService ? ColoredButton.ColorPreset.Yellow : ColoredButton.ColorPreset.Gray : 
				ColoredButton.ColorPreset.Green;
			
			_socialButton.SetColor(socialPreset);
		}

		private void InitLanguageBlock()
		{
			_languageItems = new List<LanguageItem>();
			foreach (var locale in Locale.Supported)
			{
				// Each item is created under _languageGrid; only the one whose name matches the
				// current locale starts out selected.
				var item = _languageItemPrefab.gameObject.InstantiateInParent<LanguageItem>(_languageGrid);
				item.Init(locale, locale.Name == Locale.Current.Name);
				item.OnSelectLanguage += OnSelectLanguage;
				_languageItems.Add(item);
			}
		}
		
		private void OnSelectLanguage(LocaleInfo info)
		{
			if (info == null)
			{
				throw new ArgumentNullException("info");
			}
			Debug.Log("OnSelectLanguage current : " + Locale.Current.Name + " target : " + info.Name);

			// Choosing the active language just returns to the main block. Any other choice asks
			// for confirmation, and on yes the dialog closes and the locale shortcut is saved and
			// flushed with PlayerPrefs.Save before ReloadApp, so the choice survives the restart.
			if (info.Name != Locale.Current.Name)
			{
				var dialog = _guiManager.Show<SimpleDialog>(DisplayMode.Modal);
				dialog.InitYesNoDialog(
					"change_language_label", 
					"change_language_question",
					"reload_button_label",
					"cancel_button",
					() =>
					{
						_guiManager.Close(this);
						PlayerPrefs.SetString("locale", info.Shortcut);
						PlayerPrefs.Save();
						GameStateManager.ReloadApp(string.Format("change language from {0} to {1}", Locale.Current.Name, info.Name));
					}
				);
			}
			else
			{
				OnBackButton();
			}
		}
		#endregion
		private class FbInviteResult
		{
			[JsonName("request")]
			public string RequestId { get; set; }

			[JsonName("to")]
			public string[] UserIds { get; set; }
			
			[JsonName("cancelled")]
			public bool Cancelled { get; set; }
		}
	}
}
