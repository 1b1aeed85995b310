/*
 * Sends analytics requests to Config.Instance.MellanoUrl and manages the distinct id that those
 * requests carry. Setup must run first: it records the session start, creates the event factory
 * that every other method uses, restores a cached distinct id from PlayerPrefs and subscribes to
 * social logins. InitWithUserId and InitWithData then either reuse the cached id or fetch one from
 * the server, and they finish by raising InitDone or InitError. Events built through CreateEvent
 * are sent only once a distinct id exists. Each social login pushes a profile update with the
 * platform id and, on Google Plus, a push token.
 */
using System;
using Elravan.Native.DeviceInfo;
using Elravan.Network;
using Elravan.Network.WebRequestBridge;
using Elravan.Profiler;
using Elravan.Profiler.Profiler;
using Elravan.Social;
using Elravan.Utils;
using Evtedor.Configuration;
using Evtedor.Mellano.Events;
using Evtedor.SharedLogic;
using Evtedor.Utils;
using Evtedor.Utils.GCM;
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;
using Debug = UnityEngine.Debug;

namespace Evtedor.Mellano {
    public static class MellanoStats {
        private const string _distinctIdKey = "plmycsDistinct";
		private const string _isNotFirstSessionKey = "secondTimeLoading";

        /// <summary>
        /// Raised when initialization finishes, including the cases where no request is needed.
        /// Uninit clears all subscribers.
        /// </summary>
        public static event Action InitDone;

        public static event Action InitError;

        public static bool IsFirstSession {
            get;
            set;
        }

        public static DateTime SessionStarTime {
            get;
            set;
        }

        /// <summary>
        /// Shared by every method and null until Setup and again after Uninit. Most methods
        /// dereference it without a check, so they must not be called outside that window.
        /// </summary>
        private static MellanoEventFactory _factory;
        /// <summary>
        /// Set only by InitWithData. When it is present, a newly fetched distinct id is also handed
        /// to it.
        /// </summary>
        private static ISharedLogic _logic;
        private static string _pendingGpId;

        /// <summary>
        /// IsFirstSession is true exactly when PlayerPrefs has no secondTimeLoading key. Each call
        /// adds one more LoggedIn subscription, so every call should be paired with Uninit.
        /// </summary>
        public static void Setup(FpsMeter fpsMeter, IDeviceInfoProvider deviceInfo) {
            SessionStarTime = DateTime.UtcNow;
			IsFirstSession = (!PlayerPrefs.HasKey(_isNotFirstSessionKey));
			PlayerPrefs.SetInt(_isNotFirstSessionKey, 1);
            SocialManager.Instance.LoggedIn += UpdateSocialProfile;
            _factory = new MellanoEventFactory(fpsMeter, deviceInfo, SessionStarTime);
            // A cached id lets later init calls skip the server round trip.
            if (PlayerPrefs.HasKey(_distinctIdKey)) {
                _factory.DistinctId = PlayerPrefs.GetString(_distinctIdKey);
            }
        }

        public static void InitWithUserId(string userId) {
            _factory.UserId = userId;
            // With analytics disabled, init still reports success, so callers waiting on InitDone
            // go ahead.
            if (Config.Instance.MellanoDisabled) {
                InvokeDone();
                return;
            }
            // A cached id is reused: the profile is refreshed with the user id and init completes
            // at once, with no id request.
            if (!string.IsNullOrEmpty(_factory.DistinctId)) {
                if (_factory.UserId != null) {
                    UpdateProfile(_factory.UserId, null, null, null);
                }
                InvokeDone();
                return;
            }
            SendGetDistinctRequest(userId);
        }

        public static void InitWithData(ISharedLogic logic, string[] abGroup = null) {
            _factory.SetData(logic, abGroup);
            _logic = logic;
            if (Config.Instance.MellanoDisabled) {
                InvokeDone();
                return;
            }
            if (_logic == null || _logic.Data == null || _logic.Data.self.userId == null) {
                InvokeDone();
                return;
            }

            // For the same user, the cached id, if any, is passed to the shared logic and no
            // request is made, even when no id is cached. A different user triggers a fresh
            // request even though an id is cached. For example, a cached id for "a" with
            // self.userId "b" is fetched again.
            if (_factory.UserId == _logic.Data.self.userId)
            {
                if (!string.IsNullOrEmpty(_factory.DistinctId))
                {
                    _logic.Commands.SetMellanoId(_factory.DistinctId);
                }
                InvokeDone();
                return;
            }
            _factory.UserId = _logic.Data.self.userId;
            SendGetDistinctRequest(_factory.UserId);
        }

        public static void Uninit() {
            SocialManager.Instance.LoggedIn -= UpdateSocialProfile;
            AndroidRemoteNotificationService.Instance.RegistrationFinished -= OnRegistrationFinished;
            InitDone = null;
            InitError = null;
            _factory = null;
        }

        /// <summary>
        /// Returns null before Setup or after Uninit, so the result must be checked before use.
        /// </summary>
        public static T CreateEvent<T>(bool skipLogicdata = false) where T : TrackEventRequest, new() {
            if (_factory != null) {
				return _factory.CreateEvent<T>(skipLogicdata);
			} else {
				return null;
			}
        }

        public static void SetSessionData(IBaseSessionDataProvider eventData) {
            _factory.SetSessionData(eventData);
        }

        public static void SendEvent(TrackEventRequest evt) {
            if (Config.Instance.MellanoDisabled) {
                return;
            }
            // Events with no distinct id, such as those created before the id arrived, are dropped
            // with a warning instead of being sent.
            if (evt == null || string.IsNullOrEmpty(evt.DistinctId)) {
                if (evt != null && string.IsNullOrEmpty(evt.DistinctId))
                {
                    UnityEngine.Debug.LogWarning("evt.DistinctId IS EMPTY");                    
                }
                UnityEngine.Debug.LogWarning("Mellano event should be created by Mellano class");
                return;
            }
            SendRequest(evt);
        }

        public static void SendLocationChangeEvent(string prevLocationName) {
            LocationChangeEvent evt = CreateEvent<LocationChangeEvent>();
            evt.Init(prevLocationName);
            SendEvent(evt);
        }

        private static void UpdateProfile(string userId, string fbId, string gcId, string gpId, string pushToken = null) {
            UpdateProfileRequest request = _factory.CreateUpdateRequest();
            request.AppUserId = userId;
            // Social starts as guest, and each later non-empty id overwrites it, so gp wins over
            // gc and gc wins over fb. Passing fbId and gpId together yields gp.
            request.Social = "guest";
            if (!string.IsNullOrEmpty(fbId)) {
                request.Social = "fb";
                request.FbScopedId = fbId;
            }
            if (!string.IsNullOrEmpty(gcId)) {
                request.Social = "gc";
                request.GcId = gcId;
            }
            if (!string.IsNullOrEmpty(gpId)) {
                request.Social = "gp";
                request.GpId = gpId;
            }
            request.PushToken = pushToken;
            SendRequest(request);
        }

        private static void SendRequest(BaseMellanoRequest data, Action<RequestLoader> onComplete = null, Action<RequestLoader> onError = null) {
            // Returns without calling either callback. SendGetDistinctRequest therefore checks the
            // URL itself before sending.
            if (string.IsNullOrEmpty(Config.Instance.MellanoUrl) || Config.Instance.MellanoDisabled) {
                return;
            }
            RawLoader loader = new RawLoader();
            byte[] rawBody = data.Serialize();
            WebRequestBase req = WebRequestFactory.Instance.CreateWebRequest(Config.Instance.MellanoUrl, rawBody);
            // Handlers are attached before Load so they are in place whenever the loader reports.
            if (onComplete != null) {
                loader.Complete += onComplete;
            }
            if (onError != null) {
                loader.Error += onError;
            }
            loader.Load(req);
        }

        private static void SendGetDistinctRequest(string userId) {
            // Built directly instead of through the factory, so it carries only the user id and
            // the ids of platforms currently logged in.
            GetDistinctRequest request = new GetDistinctRequest();
            request.AppUserId = userId;
            if (SocialManager.Instance.IsLoggedIn(SocialPlatform.Facebook)) {
                request.FbScopedId = SocialManager.Instance.GetId(SocialPlatform.Facebook);
            }
            if (SocialManager.Instance.IsLoggedIn(SocialPlatform.GooglePlus)) {
                request.GpId = SocialManager.Instance.GetId(SocialPlatform.GooglePlus);
            }
            if (SocialManager.Instance.IsLoggedIn(SocialPlatform.GameCenter)) {
                request.GcId = SocialManager.Instance.GetId(SocialPlatform.GameCenter);
            }
            if (string.IsNullOrEmpty(Config.Instance.MellanoUrl)) {
                InvokeDone();
                return;
            }
            SendRequest(request, OnGetDistinctComplete, OnGetDistinctError);
        }

        private static void OnGetDistinctComplete(RequestLoader loader) {
            // Both handlers are removed first, so the loader keeps no reference back to this
            // class.
            loader.Complete -= OnGetDistinctComplete;
            loader.Error -= OnGetDistinctError;
            var info = JsonReader.Deserialize<Dictionary<string, object>>(loader.RawData);
            // A response without distinct_id counts as a failure. On success the id goes to the
            // factory, to the shared logic if it is set, and to PlayerPrefs for later sessions.
            if (info.ContainsKey("distinct_id")) {
                string distinct = (info["distinct_id"] as string);
                Debug.Log("Distinct Id : " + distinct);
                _factory.DistinctId = distinct;
                if (_logic != null) {
                    _logic.Commands.SetMellanoId(distinct);
                }
                PlayerPrefs.SetString(_distinctIdKey, distinct);
                InvokeDone();
            } else {
                InvokeError();
            }
        }

        private static void OnGetDistinctError(RequestLoader loader) {
            loader.Complete -= OnGetDistinctComplete;
            loader.Error -= OnGetDistinctError;
            InvokeError();
        }

        /// <summary>
        /// Runs on every social login. Platforms outside the three cases send nothing.
        /// </summary>
        private static void UpdateSocialProfile(SocialPlatform platform) {
            if (!SocialManager.Instance.IsLoggedIn(platform)) {
                return;
            }
            string id = SocialManager.Instance.GetId(platform);
            switch (platform) {
				case SocialPlatform.Facebook:
					UpdateProfile(null, id, null, null);
					break;
				case SocialPlatform.GameCenter:
	                UpdateProfile(null, null, id, null);
					break;
				case SocialPlatform.GooglePlus: {
					string regId = Evtedor.Utils.GCM.AndroidRemoteNotificationService.Instance.GetRegistrationId();
					// With no push token yet, the profile is sent once without it, then sent again
					// with the token once registration reports a non-empty id.
					if (string.IsNullOrEmpty(regId)) {
						UpdateProfile(null, null, null, id);
						_pendingGpId = id;
						AndroidRemoteNotificationService.Instance.RegistrationFinished -= OnRegistrationFinished;
						AndroidRemoteNotificationService.Instance.RegistrationFinished += OnRegistrationFinished;
						AndroidRemoteNotificationService.Instance.RegisterForRemoteNotifications();
					} else {
						UpdateProfile(null, null, null, id, regId);
					}
	                break;
				}
            }
        }

        /// <summary>
        /// Sends the last Google Plus id again with the push token once registration gives one.
        /// </summary>
        private static void OnRegistrationFinished(object sender, RegistrationEventArgs args) {
            if (!string.IsNullOrEmpty(args.RegId)) {
                UpdateProfile(null, null, null, _pendingGpId, args.RegId);
            }
        }

        /// <summary>
        /// The null checks cover the case of no subscribers and the case of handlers cleared by
        /// Uninit.
        /// </summary>
        private static void InvokeDone() {
            if (InitDone != null) {
                InitDone();
            }
        }
        private static void InvokeError() {
            if (InitError != null) {
                InitError();
            }
        }
    }
}
