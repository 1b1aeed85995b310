/*
 * Builds analytics tracking events and profile-update requests from player state, A/B assignments
 * and device details. SetData must run first to supply the shared logic and A/B groups. Until
 * then, CreateEvent and CreateUpdateRequest fill only device, session and social fields, and the
 * A/B fields stay "default". CreateEvent fills an event in a fixed order: local defaults, then
 * shared-logic data (which overwrites some defaults), then device info, timestamps, social login
 * and build and screen details.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;
using Elravan.Configuration.Defs;
using Elravan.Configuration.StateTypes;
using Elravan.Economy;
using Elravan.Native.DeviceInfo;
using Elravan.Server;
using Elravan.SharedLogic;
using Elravan.Social;
using Elravan.Social.Facebook;
using Evtedor.Configuration;
using Evtedor.Configuration.Defs;
using Evtedor.Configuration.StateTypes;
using Evtedor.Gui;
using Evtedor.Mellano.Events;
using Evtedor.SharedLogic;
using Evtedor.SharedLogic.Query;
using Evtedor.Utils;
using UnityEngine;

namespace Evtedor.Mellano
{
	public class MellanoEventFactory
	{
		/// <summary>
		/// Null until SetData is called; every use checks it, together with Data and, in most
		/// places, userId, before reading player state.
		/// </summary>
		private ISharedLogic _logic;
		private readonly FpsMeter _fpsMeter;
		private readonly IDeviceInfoProvider _deviceInfo;
		/// <summary>
		/// Both A/B strings stay "default" until ParseAbGroups succeeds, and they fall back to it
		/// on a failed parse.
		/// </summary>
		private string _abTests = "default";
		private string _abGroups = "default";
		private readonly DateTime _sessionStart;

		public string DistinctId { get; set; }
		public string UserId { get; set; }

		public MellanoEventFactory(FpsMeter fpsMeter, IDeviceInfoProvider deviceInfo, DateTime sessionStartTime)
		{
			_fpsMeter = fpsMeter;
			_deviceInfo = deviceInfo;
			_sessionStart = sessionStartTime;
		}

		public void SetData(ISharedLogic logic, string[] abGroup)
		{
			_logic = logic;
			ParseAbGroups(abGroup);
		}

		/// <summary>
		/// Splits each "test.group" entry at its dots and keeps the first two parts. For
		/// {"t1.a","t2.b"}, tests become "t1,t2" and groups become "a,b". An entry without a dot
		/// throws on splitted[1]; the catch then resets both strings to "default". A null or empty
		/// array returns early and keeps the previous values.
		/// </summary>
		void ParseAbGroups(string[] abGroup)
		{
			try
			{
				if (abGroup == null || abGroup.Length == 0)
				{
					return;
				}

				var tests = new List<string>();
				var groups = new List<string>();

				foreach (var val in abGroup)
				{
					var splitted = val.Split('.');
					tests.Add(splitted[0]);
					groups.Add(splitted[1]);
				}

				_abTests = string.Join(",", tests.ToArray());
				_abGroups = string.Join(",", groups.ToArray());
			}
			catch (Exception)
			{
				_abTests = _abGroups = "default";
			}
		}

		private double ConvertToTimestamp(DateTime value)
		{
			// The value, local (DateTime.Now) or UTC (the session start), is taken to UTC and the
			// UTC epoch is subtracted; the result is in seconds.
			TimeSpan span = (value.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, 0));
			return span.TotalSeconds;
		}

		/// <summary>
		/// Only memory usage is filled here, and only when a device info provider was given.
		/// </summary>
		public void SetSessionData(IBaseSessionDataProvider eventData)
		{
			if (_deviceInfo != null)
			{
				eventData.MemoryUsage = (int) _deviceInfo.GetUsedMemoryMb();
			}

			if (_logic == null || _logic.Data == null)
			{
				return;
			}
		}

		public void FillSharedLogicData<T>(T newEvent) where T : TrackEventRequest
		{
			// The A/B fields are set before the guard, so every event carries them even when no
			// player data is loaded.
			newEvent.AbCode = _abTests;
			newEvent.AbGroup = _abGroups;

			if(_logic == null || _logic.Data == null || _logic.Data.self.userId == null)
			{			
				return;
			}

			newEvent.AppUserId = _logic.Data.self.userId;
			newEvent.DistinctId = _logic.Data.self.mellanoDistinctId;
			newEvent.IfTester = _logic.Data.self.player.isAdmin.HasValue && _logic.Data.self.player.isAdmin.Value;
			newEvent.Timezone = _logic.Queries.GetTimeZone();
			int exp = 0;

			if (_logic.Data.self.player.exp.HasValue)
            {
                exp = _logic.Data.self.player.exp.Value;
            }
			// The reported level is one more than GetLevel's result, so 0 goes out as 1.
			newEvent.UserLevel = _logic.Queries.GetLevel(exp) + 1;

			newEvent.UserRating = _logic.Data.self.player.rating.HasValue ? _logic.Data.self.player.rating.Value : 0;			
			newEvent.Country = _logic.Data.self.player.region;

			// Missing resource keys report 0 instead of throwing.
			newEvent.BucksAmt = _logic.Data.self.player.resources.ContainsKey("hard")
				? _logic.Data.self.player.resources["hard"]
				: 0;

			newEvent.GoldAmt = _logic.Data.self.player.resources.ContainsKey("soft")
				? _logic.Data.self.player.resources["soft"]
				: 0;

			newEvent.ReferrerCampaign = _logic.Data.self.appsFlyerCampaign;
			newEvent.ReferrerSource = _logic.Data.self.appsFlyerSource;
			// The stored values are used only when both server values are empty; otherwise they
			// are kept even if one of them is blank.
			if (string.IsNullOrEmpty(newEvent.ReferrerCampaign) && string.IsNullOrEmpty(newEvent.ReferrerSource))
            {
                string campaign = null;
                string source = null;
                if (PlayerPrefs.HasKey("afCampaign"))
                {
                    campaign = PlayerPrefs.GetString("afCampaign");
                }

                if (PlayerPrefs.HasKey("afSource"))
                {
                    source = PlayerPrefs.GetString("afSource");
                }
				
				newEvent.ReferrerCampaign = campaign;
				newEvent.ReferrerSource = source;
            }
			newEvent.ReferrerType = "appsflyer";
			newEvent.SessionNum = _logic.Data.self.sessionNumber ?? 0;
			// The nullable value is divided by 1000, then truncated to long. For example,
			// 1500000000123 becomes 1500000000. A missing date reports 0.
			newEvent.RegDate = _logic.Data.self.registerDate.HasValue
				? (long)(_logic.Data.self.registerDate/1000).Value
				: 0;

			newEvent.RealBuyCount = _logic.Data.self.counterIapPurchased ?? 0;
			newEvent.RealSpent = _logic.Data.self.moneySpentIapPurchased ?? 0;

			newEvent.DoubleDamage = _logic.Data.self.player.consumables["damage_boost"].amount;
			newEvent.Elixir = _logic.Data.self.player.consumables["extra_vision"].amount;
			newEvent.SlowTime = _logic.Data.self.player.consumables["time_slow"].amount;
			newEvent.DestinySphere = _logic.Data.self.player.consumables["save_progress"].amount;

			newEvent.LastOpenedRegion = _logic.Data.self.player.statsInfo.lastOpenedRegion;
			newEvent.LastOpenedBossMission = _logic.Data.self.player.statsInfo.lastOpenedBossMission;
			newEvent.FinishedMissionAmt = _logic.Data.self.player.statsInfo.finishedMissionAmt;
			newEvent.FinishedContractAmt = _logic.Data.self.player.statsInfo.finishedContractAmt;
			newEvent.PremiumWeaponBought = _logic.Data.self.player.statsInfo.premiumWeaponBought;
			newEvent.LastPremiumWeaponBought = _logic.Data.self.player.statsInfo.lastPremiumWeaponBought;
			newEvent.LastPremiumWeaponUsed = _logic.Data.self.player.statsInfo.lastPremiumWeaponUsed;
		}

        public UpdateProfileRequest CreateUpdateRequest()
        {
            var result = new UpdateProfileRequest();
            result.DistinctId = DistinctId;

            // Profile fields are filled only once player data with a userId is loaded; device and
            // app fields below are always set.
            if(_logic != null && _logic.Data != null && _logic.Data.self.userId != null)
            {
                result.Сountry = _logic.Data.self.player.region;
                result.TimeZone = _logic.Queries.GetTimeZone();
                result.IfTester = _logic.Data.self.player.isAdmin.HasValue && _logic.Data.self.player.isAdmin.Value;
                result.RegDate = _logic.Data.self.registerDate.HasValue
                    ? (long) (_logic.Data.self.registerDate / 1000).Value
                    : 0;
            }

			result.Language = Elravan.Locale.Locale.Current.Shortcut;
            // Every platform that is not Android, including the editor, is reported as "ios".
            result.DevicePlatform = Application.platform == RuntimePlatform.Android ? "android" : "ios";
            result.DeviceId = SystemInfo.deviceUniqueIdentifier;
            result.DeviceType = SystemInfo.deviceType.ToString();
            result.OsVersion = SystemInfo.operatingSystem;
            result.AppVersion = Config.Instance.Version;

            return result;
        }

		public T CreateEvent<T>(bool skipLogicdata = false) where T : TrackEventRequest, new()
        {
            T eventData = new T();
            eventData.DistinctId = DistinctId;
            eventData.AppUserId = UserId;

			var newEvent = eventData;

			newEvent.AppUserId = UserId;
			newEvent.DistinctId = DistinctId;
			// The local offset from UTC is formatted with a "+" only for positive hours. For
			// example, UTC+3 gives "+03:00", UTC-3:30 gives "-03:30" and UTC gives "00:00".
			// FillSharedLogicData later overwrites it when player data exists.
			TimeSpan timeDiff = TimeZoneInfo.Local.GetUtcOffset(DateTime.UtcNow);
			newEvent.Timezone = string.Format("{2}{0:D2}:{1:D2}", timeDiff.Hours, Math.Abs(timeDiff.Minutes),
				timeDiff.Hours > 0 ? "+" : string.Empty);

			// Passing skipLogicdata keeps the property-based ids and the local timezone and leaves
			// player fields unset; the A/B fields are also skipped.
			if (!skipLogicdata)
			{
				FillSharedLogicData(newEvent);
			}
			newEvent.FillData(_deviceInfo);

			// ClientTimestamp is the creation time, while LoggedAt is the session start passed to
			// the constructor. Both are whole seconds from ConvertToTimestamp.
			newEvent.ClientTimestamp = (long)ConvertToTimestamp(DateTime.Now);
			// The event id comes from TalbenoEventTypeAttribute on the runtime type of T.
			newEvent.EventId = (int) TalbenoEventTypeAttribute.GetEventId(newEvent.GetType());
			newEvent.LoggedAt = (long)ConvertToTimestamp(_sessionStart);
			newEvent.Platform = Application.platform == RuntimePlatform.Android ? "android" : "ios";

			// The user counts as a guest with the app user id unless a social login is found.
			// Platforms are checked in a fixed order (Facebook, then Google Plus, then Game
			// Center), and the first logged-in one wins.
			newEvent.Social = "guest";
			newEvent.SocialId = newEvent.AppUserId;
			if (SocialManager.Instance.IsLoggedIn(SocialPlatform.Facebook))
			{
				newEvent.Social = "fb";
	            newEvent.SocialId = SocialManager.Instance.GetId(SocialPlatform.Facebook);
			}
			else if (SocialManager.Instance.IsLoggedIn(SocialPlatform.GooglePlus))
			{
				newEvent.Social = "gp";
				newEvent.SocialId = SocialManager.Instance.GetId(SocialPlatform.GooglePlus);
			}
			else if (SocialManager.Instance.IsLoggedIn(SocialPlatform.GameCenter))
			{
				newEvent.Social = "gc";
				newEvent.SocialId = SocialManager.Instance.GetId(SocialPlatform.GameCenter);
			}

			newEvent.ClientVersion = Config.Instance.Version;
			newEvent.ContentVersion = Config.Instance.ManifestVersion.ToString();
			// Any reachability other than local area network, including no connection, is reported
			// as "mobile".
			newEvent.ConnetctionType = Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork ? "wi-fi" : "mobile";
			newEvent.ServerVersion = Config.Instance.ServerVersion;
			newEvent.PlatformOsVersion = SystemInfo.operatingSystem;
			newEvent.DeviceModel = SystemInfo.deviceModel;
			newEvent.PlatformId = SystemInfo.deviceUniqueIdentifier;
			newEvent.ScreenHeight = Screen.height;
			newEvent.ScreenWidth = Screen.width;

			// The FPS meter is cleared each time an event is built. Without a meter, only a
			// warning is logged.
			if (_fpsMeter != null)
            {
                _fpsMeter.Clear();
            }
            else
            {
                Debug.LogWarning("Trying to send Mellano event before FpsMeter initialization (using default FPS values)!");
            }
			
			return newEvent;
		}
	}
}
