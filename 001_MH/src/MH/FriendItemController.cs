/*
 * Drives one row of a friends list. Init takes the friend's data and the list mode, fills the name
 * and progress labels, subscribes to present and incoming-change events, and calls UpdateState,
 * the one place that decides which buttons, timers and panels show. While a gift or wish cooldown
 * is pending, Update polls the clock, refreshes the countdown texts and re-runs UpdateState once a
 * cooldown ends. Sending a gift, asking for energy and asking for help open a Facebook request,
 * and the game command is issued only from that request's callback. Collecting and helping call
 * the game commands directly. Clear must run before the row is dropped so the event handlers stop
 * reaching it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Facebook;
using MH.Achievements;
using MH.Incomings;
using MH.Presents;
using Elravan.Common;
using Elravan.Gui;
using Elravan.Locale;
using Elravan.Resources;
using Elravan.Social;
using Evtedor.Gui;
using Evtedor.Gui.Controllers;
using Evtedor.SharedLogic;
using Evtedor.Social;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;
using evtedor.slapi;
using evtedor.slapi.defTypes;
using Elravan.SharedLogic;
using Elravan.Social;
using evtedor.slapi.stateTypes;

namespace MH
{
	public class FriendItemController : MonoBehaviour
	{
		/// <summary>
		/// Substring that marks a social callback result as failed; it is checked before the
		/// recipient id, so a result containing both counts as a failure.
		/// </summary>
		const string ERROR = "error";

		[Dependency]
		ISharedLogic _sharedLogic;

		[Dependency]
		PresentsManager _presentsManager;

		[Dependency]
		TimeProvider _timeProvider;

		[Dependency]
		GuiManager _guiManager;

		[Dependency]
		IncomingManager _incomingManager;

		[Dependency]
		ProgressManager _progressManager;

		[SerializeField]
		Image _icon;
		
		[SerializeField]
		Text _name;	
		
		[SerializeField]
		Text _regionProgress;
		
		[SerializeField]
		Text _missionProgress;	
		
		[SerializeField]
		Button _presentBtn;
		
		[SerializeField]
		Text _presentTimer;		
		
		[SerializeField]
		Button _requestBtn;
		
		[SerializeField]
		Text _requestTimer;
		
		[SerializeField]
		Button _collectBtn;
		
		[SerializeField]
		Text _incomingRequestInfo;	
		
		[SerializeField]
		Text _incomingPresentInfo;

		[SerializeField]
		Text _incomingMissionRequestInfo;

		[SerializeField]
		Button _presentByRequestBtn;

		[SerializeField]
		Text _giftCounter;
		
		[SerializeField]
		Text _collectCounter;	
		
		[SerializeField]
		Text _giftByRequestCounter;

		[SerializeField] GameObject _GiftPanel;
		[SerializeField] GameObject _WishPanel;
		[SerializeField] GameObject _AskHelpPanel;
		[SerializeField] GameObject _HelpPanel;
		[SerializeField] Text _HelpText;
		[SerializeField] Text _CantHelpText;

		/// <summary>
		/// The friend shown by this row; set in Init and read by every handler, so no handler works
		/// before Init.
		/// </summary>
		public PlayerGameData _userData;
		/// <summary>
		/// Absolute end of the gift cooldown in TimeProvider.GetTime units; 0 means no cooldown is
		/// pending, which lets Update skip its work.
		/// </summary>
		long _nextPresentTime;
		long _nextRequestTime;
		FriendsController.FriendsControllerMode _mode;

		/// <summary>
		/// Raised with the friend's user id once the help request's callback result reports
		/// recipients.
		/// </summary>
		public Action<string> SendHelpRequest;
		/// <summary>
		/// Raised with the friend's user id right after the help command is sent.
		/// </summary>
		public Action<string> OnSendHelp;
		
		public void Init(PlayerGameData userData, FriendsController.FriendsControllerMode mode)
		{
			// Fills the [Dependency] fields from the shared container; the lines after it use
			// those managers, so this must come first.
			ContainerHolder.Container.BuildUp(this);
			
			_userData = userData;
			_mode = mode;
			// Gift and wish panels show only in gift-exchange mode and the ask-help panel only in
			// collective-missions mode; the help panel starts hidden and UpdateState decides on
			// it.
			_GiftPanel.SetActive(_mode == FriendsController.FriendsControllerMode.GiftsExchange);
			_WishPanel.SetActive(_mode == FriendsController.FriendsControllerMode.GiftsExchange);
			_AskHelpPanel.SetActive(_mode == FriendsController.FriendsControllerMode.CollectiveMissions);
			_HelpPanel.SetActive(false);
			// Clear removes these subscriptions, so the row keeps reacting to events until Clear
			// or OnDestroy runs.
			_presentsManager.OnPresentStateChanged += OnPresentStateChanged;
			_incomingManager.OnIncomingsStateChanged += OnIncomingsChanged;
			
			_name.text = userData.Name;

			// A friend whose last mission id is not in the definitions gets empty region and
			// mission labels instead of a failed lookup.
			if (_sharedLogic.Defs.missions.ContainsKey(_userData.LastMissionId))
			{
				var missionDef = _sharedLogic.Defs.missions[_userData.LastMissionId];
				_regionProgress.text = Locale.TryGet(_sharedLogic.Defs.regions[missionDef.region].name);
				// Reads as the localized mission name followed by progressCurrent in brackets,
				// e.g. "Name (3)".
				_missionProgress.text = Locale.TryGet(missionDef.name) + " (" + missionDef.progressCurrent + ")";
			}
			else
			{
				_regionProgress.text = string.Empty;
				_missionProgress.text = string.Empty;
			}
			
			UpdateState();	
		}

		public void SetIcon(Sprite icon)
		{
			_icon.sprite = icon;
		}

		public void Clear()
		{
			StopAllCoroutines();
			// The null checks cover a row destroyed before Init, when injection has not yet filled
			// the managers.
			if (_presentsManager != null) {
				_presentsManager.OnPresentStateChanged -= OnPresentStateChanged;
			}
			if (_incomingManager != null) {
				_incomingManager.OnIncomingsStateChanged -= OnIncomingsChanged;
			}
		}

		void OnDestroy()
		{
			Clear();
		}

		void Update()
		{
			// Polls only while a cooldown is pending; with both stamps at 0 the row changes only
			// when an event arrives.
			if (_nextPresentTime > 0 || _nextRequestTime > 0)
			{
				var time = _timeProvider.GetTime();
				// A stamp that the clock has reached triggers a full refresh, which resets that
				// stamp to 0 and hides its timer.
				if (time >= _nextPresentTime || time >= _nextRequestTime)
				{
					UpdateState();
				}

				if (_nextPresentTime > 0)
				{
					// Remaining time is the stamp minus now; e.g. a stamp of 5000 at time 4200
					// formats 800.
					_presentTimer.text = TimeUtils.FormatRemainingTime(_nextPresentTime - time);
				}

				if (_nextRequestTime > 0)
				{
					_requestTimer.text = TimeUtils.FormatRemainingTime(_nextRequestTime - time);
				}
			}
		}

		void OnIncomingsChanged(string incomingType)
		{
			UpdateState();
		}

		/// <summary>
		/// Recomputes both cooldowns from the stored exchange record, then derives all visibility
		/// from them and three incoming flags: present, wish and help request.
		/// </summary>
		void UpdateState()
		{
			bool canSendGift;
			bool canRequest;
			
			FriendExchangeInfo friendExchangeInfo;
			// No exchange record with this friend means both actions are open; the stamps keep
			// their previous values.
			if (_sharedLogic.Data.self.friendExchanges.TryGetValue(_userData.UserId, out friendExchangeInfo))
			{
				var time = _timeProvider.GetTime();
				
				if (friendExchangeInfo.lastSentGiftTime.HasValue)
				{
					// The cooldown ends at the last send plus nextGiftPeriod; e.g. a send at 1000
					// with a period of 3600 gives 4600, so sending reopens at 4600 and the stamp
					// drops to 0.
					_nextPresentTime = (long)(friendExchangeInfo.lastSentGiftTime + _sharedLogic.Defs.commonVariables.nextGiftPeriod);
					canSendGift = time >= _nextPresentTime;
					
					if (canSendGift)
					{
						_nextPresentTime = 0;
					}
				}
				else
				{
					canSendGift = true;
					_nextPresentTime = 0;
				}

				if (friendExchangeInfo.lastSentWishTime.HasValue)
				{
					// Same rule for wishes, using nextWishPeriod.
					_nextRequestTime = (long)(friendExchangeInfo.lastSentWishTime + _sharedLogic.Defs.commonVariables.nextWishPeriod);
					canRequest = time >= _nextRequestTime;
					
					if (canRequest)
					{
						_nextRequestTime = 0;
					}
				}
				else
				{
					canRequest = true;
					_nextRequestTime = 0;
				}
			}
			else
			{
				canSendGift = true;
				canRequest = true;
			}

			var hasPresent = PresentsUtils.HasIncommingPresent(_userData, _sharedLogic);
			var hasRequest = PresentsUtils.HasIncomingRequest(_userData, _sharedLogic);
			var hasRequestHelp = PresentsUtils.HasIncommingRequestHelp(_userData, _sharedLogic);

			// An incoming wish hides the plain send button and its timer behind the
			// present-by-request button; an incoming present likewise hides the request button and
			// its timer behind the collect button.
			_presentBtn.gameObject.SetActive(canSendGift && !hasRequest);
			_presentTimer.gameObject.SetActive(!canSendGift && !hasRequest);
			_requestBtn.gameObject.SetActive(canRequest && !hasPresent);
			_requestTimer.gameObject.SetActive(!canRequest && !hasPresent);
			_collectBtn.gameObject.SetActive(hasPresent);
			// An incoming help request takes the info line over from both the present and the wish
			// notices.
			_incomingPresentInfo.gameObject.SetActive(hasPresent && !hasRequestHelp);
			_incomingRequestInfo.gameObject.SetActive(hasRequest && !hasRequestHelp);
			_incomingMissionRequestInfo.gameObject.SetActive(hasRequestHelp);
			_presentByRequestBtn.gameObject.SetActive(hasRequest);
			
			if (hasPresent)
			{
				// Shows the amount of the first incoming Gift from this friend, looked up by its
				// id in friendExchangeProducts; hasPresent is relied on to mean such an entry
				// exists.
				var sortedGifts = _sharedLogic.Data.self.incomings["Gift"];
				var id = sortedGifts.First(gift => gift.senderId == _userData.UserId).id;
				_collectCounter.text = _sharedLogic.Defs.friendExchangeProducts[id].amount.ToString();
			}

			// The gift counter refreshes only while the send button shows, and it always uses the
			// one-energy product.
			if (canSendGift && !hasRequest)
			{
				var id = _sharedLogic.Defs.commonVariables.oneEnergyProductId;
				_giftCounter.text = _sharedLogic.Defs.friendExchangeProducts[id].amount.ToString();
			}

			if (hasRequest)
			{
				var sortedWishes = _sharedLogic.Data.self.incomings["Wish"];
				var id = sortedWishes.First(wish => wish.senderId == _userData.UserId).id;
				_giftByRequestCounter.text = _sharedLogic.Defs.friendExchangeProducts[id].amount.ToString();
			}

			// Outside collective missions, an incoming help request swaps the gift and wish panels
			// for the help panel.
			if (_mode != FriendsController.FriendsControllerMode.CollectiveMissions) {
				_HelpPanel.SetActive(hasRequestHelp);
				_GiftPanel.SetActive(!hasRequestHelp);
				_WishPanel.SetActive(!hasRequestHelp);
			} else {
				// In collective missions, a friend already in collectiveMissionsFriends cannot be
				// asked again: the ask button is disabled and the can't-help text is shown.
				var friendsForHelp = _sharedLogic.Data.self.collectiveMissionsFriends;
				var cantHelp = friendsForHelp.ContainsKey(_userData.UserId);
				var button = _AskHelpPanel.GetComponentInChildren<Button>();
				// The implicit bool check skips a panel that has no Button child.
				if (button)
					button.interactable = !cantHelp;
				_HelpText.gameObject.SetActive(!cantHelp);
				_CantHelpText.gameObject.SetActive(cantHelp);
			}
		}

		void OnPresentStateChanged(string userId)
		{
			// Present events carry a user id, so rows for other friends ignore them.
			if (_userData.UserId != userId)
				return;

			UpdateState();
		}

		public void WishOnEnergy()
		{
			SendWish(_sharedLogic.Defs.commonVariables.oneEnergyProductId);
		}

		public void SendOneEnergy()
		{
			SendGift(_sharedLogic.Defs.commonVariables.oneEnergyProductId);
		}

		public void CollectOneEnergy()
		{
			// Collects the gift this friend sent, by the id of its incoming entry, which is what
			// the shared logic looks the gift up by.
			IncomingInfo[] gifts;
			var gift = _sharedLogic.Data.self.incomings.TryGetValue(IncomingType.Gift, out gifts)
				? gifts.FirstOrDefault(info => info.senderId == _userData.UserId) : null;
			CollectPresent(gift != null ? gift.id : null);
		}

		public void Help()
		{
			var help = _sharedLogic.Data.self.incomings;
			IncomingInfo[] val;
			// Helps only the first RequestHelp incoming whose sender is this friend; with no
			// RequestHelp list nothing is sent and OnSendHelp is not raised.
			if (help.TryGetValue("RequestHelp", out val)) {
				_sharedLogic.Commands.SendHelp(_userData.UserId, val.First(info=>info.senderId==_userData.UserId).id);
				OnSendHelp(_userData.UserId);
			}
		}

		public void AskHelp()
		{
			TrySendHelpRequest();
		}

		public void TrySendHelpRequest()
		{
			Action<object> requestCallback = result =>
			{
				// Any result whose text contains a quoted "to" key counts as sent; otherwise the
				// ask button is re-enabled so the player can retry.
				if (result.ToString().Contains("\"to\"")) {
					SendHelpRequest(_userData.UserId);
					_HelpText.text = Locale.TryGet("help_request_sended");
				} else
				{
					_AskHelpPanel.GetComponentInChildren<Button>().interactable = true;
				}
			};
			
			// Stays disabled until the callback answers, which blocks repeat requests while the
			// dialog is open.
			_AskHelpPanel.GetComponentInChildren<Button>().interactable = false;
			SocialManager.Instance.SendRequest(SocialPlatform.Facebook, new object[]
			{new Dictionary<DataType, object>
				{
					{ DataType.Title, Locale.TryGet("ask_help_title") },
					{ DataType.Message, Locale.TryGet("ask_help_message") },
					{ DataType.ObjectId, "YOUR_ASK_HELP_OG_OBJECT_ID" },
					{ DataType.To, new[] {SocialUtils.GetSocialId(SocialPlatform.Facebook, _userData.UserId)} },
					{ DataType.Type, OGActionType.Send },
					{ DataType.Callback, requestCallback }
				}
			});
		}

		public void SendGift(string presentId)
		{
			// When CanPresent rejects, an always-on-top modal reports it and no request is made.
			if (!PresentsUtils.CanPresent(_userData, _sharedLogic))
			{
				var dialog = _guiManager.Show<SimpleDialog>(DisplayMode.Modal);
				dialog.gameObject.AddComponent<AlwaysOnTop>();
				dialog.InitOkDialog(Locale.TryGet("common_not_enough_presents_title"),
					Locale.TryGet("common_not_enough_presents_message"),
					Locale.TryGet("common_ok"));
			}
			else
			{
				// Disabling the Button component, not its GameObject, keeps it visible but
				// unclickable; the callback re-enables it on every outcome.
				_presentBtn.enabled = false;

				var present = _sharedLogic.Defs.friendExchangeProducts[presentId];
				Action<object> requestCallback = result =>
				{
					var jsonStr = result.ToString();
					if (jsonStr.Contains(ERROR))
					{
						Debug.LogError(jsonStr);
					}
					else if (jsonStr.Contains(SocialId))
					{
						// The gift command reaches the game only after the social request
						// succeeds, so a cancelled dialog changes nothing.
						_sharedLogic.Commands.SendGift(_userData.UserId, presentId);
						_progressManager.Process(ProgressManager.AchievementType.PriestessResourceGive);
					}

					_presentBtn.enabled = true;
				};

				SocialManager.Instance.SendRequest(SocialPlatform.Facebook, new object[]
				{new Dictionary<DataType, object>
					{
						{ DataType.Title, Locale.TryGet(present.giftTitle) },
						{ DataType.Message, Locale.TryGet(present.giftMessage) },
						{ DataType.ObjectId, present.ogId },
						{ DataType.To, new[] {SocialId} },
						{ DataType.Type, OGActionType.Send },
						{ DataType.Callback, requestCallback }
					}
				});
			}
		}

		public void SendWish(string productId)
		{
			var friendsRequestsCount = _sharedLogic.Data.self.wishCount;
			// A null wishCount does not block; only a known count of 0 or less shows the dialog.
			if (friendsRequestsCount.HasValue && friendsRequestsCount.Value <= 0)
			{
				var dialog = _guiManager.Show<SimpleDialog>(DisplayMode.Modal);
				dialog.gameObject.AddComponent<AlwaysOnTop>();
				dialog.InitOkDialog(Locale.TryGet("common_not_enough_requests_title"),
					Locale.TryGet("common_not_enough_requests_message"),
					Locale.TryGet("common_ok"));
			}
			else
			{
				_requestBtn.enabled = false;
				Action<object> requestCallback = result =>
				{
					var jsonStr = result.ToString();
					if (jsonStr.Contains(ERROR))
					{
						Debug.LogError(jsonStr);
					}
					else if (jsonStr.Contains(SocialId))
					{
						_sharedLogic.Commands.SendWish(_userData.UserId, productId);
					}

					_requestBtn.enabled = true;
				};
				
				var product = _sharedLogic.Defs.friendExchangeProducts[productId];
				SocialManager.Instance.SendRequest(SocialPlatform.Facebook, new object[]
				{new Dictionary<DataType, object>
					{
						{ DataType.Title, Locale.TryGet(product.wishTitle) },
						{ DataType.Message, Locale.TryGet(product.wishMessage) },
						{ DataType.ObjectId, product.ogId },
						{ DataType.To, new[] {SocialId} },
						{ DataType.Type, OGActionType.AskFor },
						{ DataType.Callback, requestCallback }
					}
				});
			}
		}

		/// <summary>
		/// Facebook id for this friend, derived from the game user id on every read.
		/// </summary>
		string SocialId
		{
			get
			{
				return SocialUtils.GetSocialId(SocialPlatform.Facebook, _userData.UserId);
			}
		}

		public void CollectPresent(string presentId)
		{
			// Without an incoming present from this friend it logs and returns before any command
			// runs.
			var hasIncommingPresent = PresentsUtils.HasIncommingPresent(_userData, _sharedLogic);
			if (!hasIncommingPresent)
			{
				Debug.LogError("Something wrong with logic!!!");
				return;
			}
			
			// Goes straight to the game commands with no social request and counts toward the
			// resource-receive achievement.
			_sharedLogic.Commands.CollectIncomingGift(_userData.UserId, presentId);
			_progressManager.Process(ProgressManager.AchievementType.PriestessResourceReceive);
		}
	}
}
