/*
 * Exposes one social manager that hides Facebook and Google Play Games behind a common provider
 * interface, keyed by SocialPlatform. Callers go through the SocialManagerBase instance: it looks
 * up the provider for a platform, forwards the call, and turns the provider's callbacks into its
 * own events. After a login succeeds it loads the friends list. It then sends the friends' social
 * ids in batches to the game server and stores the returned id map per platform before raising
 * FriendsLoaded. Init must run before Login, and Uninit drops every provider callback and every
 * event subscriber.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Facebook;
using JsonFx.Json;
using Elravan.Common;
using Elravan.Locale;
using Elravan.Network;
using Elravan.Network.WebRequestBridge;
using Elravan.Server;
using Evtedor;
using Evtedor.AppState;
using Evtedor.Utils;
using SocialNetwork;
using UnityEngine;

namespace Elravan.Social
{
    public class SocialManager
    {
        private static ISocialManager _instance;

        private SocialManager() { }

        /// <summary>
        /// Picks the platform the game should sign in with from the running player. The Unity
        /// editors on Windows and macOS and Android builds all map to Google, and iPhone builds map
        /// to IOS. Any other runtime logs a warning and yields SocialPlatform.Null.
        /// </summary>
        public static SocialPlatform CurSocialPlatform()
        {
            if (Application.platform == RuntimePlatform.WindowsEditor ||
                Application.platform == RuntimePlatform.OSXEditor ||
                Application.platform == RuntimePlatform.Android)
            {
                return SocialPlatform.Google;
            }
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                return SocialPlatform.IOS;
            }
            Debug.LogWarning("Usupported social platform : " + Application.platform + ". Set iOS or Google!");
            return SocialPlatform.Null;
        }

        /// <summary>
        /// Creates the shared manager on first read and returns the same object afterwards.
        /// AndroidSocialManager is chosen on every platform, so both the Facebook and Google
        /// providers are registered.
        /// </summary>
        public static ISocialManager Instance
        {
            get
            {
                if(_instance == null)
                {
					_instance = new AndroidSocialManager();
                }

                if (_instance == null)
                {
                    throw new Exception("No social manager specified for build type");
                }

                return _instance;
            }
        }

		/// <summary>
		/// Registers only the Facebook provider; the dictionary is static, so all instances share
		/// one provider object.
		/// </summary>
		private class UnitySocialManager : SocialManagerBase
        {
            private static readonly Dictionary<SocialPlatform, ISocialProvider>
                _providers = new Dictionary<SocialPlatform, ISocialProvider>
                {
                    { SocialPlatform.Facebook, new FacebookProvider() },
                };

            protected override Dictionary<SocialPlatform, ISocialProvider> Providers
            {
                get { return _providers; }
            }
        }

        private class AndroidSocialManager : SocialManagerBase
		{
			/// <summary>
			/// Holds the single Google provider component. Static initializers run in declaration
			/// order, so this null assignment runs before _providers calls
			/// CreateGoogleServicesProvider. If it were declared after _providers, it would reset
			/// the field once the component exists.
			/// </summary>
			private static GoogleServicesProvider _googleServicesProvider = null;
			/// <summary>
			/// Creates the Google provider at most once, as a component on its own GameObject.
			/// DontDestroyOnLoad keeps that object alive across scene changes, and later calls
			/// return the cached component.
			/// </summary>
			static ISocialProvider CreateGoogleServicesProvider(){
				if( _googleServicesProvider == null ){
					GameObject obj = new GameObject("GoogleServicesProvider");
					UnityEngine.Object.DontDestroyOnLoad( obj );
					_googleServicesProvider = obj.AddComponent<GoogleServicesProvider>();
				}
				return _googleServicesProvider;
			}
            /// <summary>
            /// Built during static initialization of this class, so the first use of
            /// AndroidSocialManager creates the Google GameObject.
            /// </summary>
            private static readonly Dictionary<SocialPlatform, ISocialProvider>
                _providers = new Dictionary<SocialPlatform, ISocialProvider>
                {
                    { SocialPlatform.Facebook, new FacebookProvider() },
					{ SocialPlatform.Google, CreateGoogleServicesProvider() },
                };

            protected override Dictionary<SocialPlatform, ISocialProvider> Providers
            {
                get { return _providers; }
            }
        }

        /// <summary>
        /// Wraps the Facebook SDK. Login, friend loading, invites and permission requests each
        /// store their callback in a field that the matching SDK response handler invokes later. A
        /// second call before the first answer returns therefore replaces the earlier callback.
        /// </summary>
        private class FacebookProvider : ISocialProvider
        {
            /// <summary>
            /// Static, so it blocks re-entry across all FacebookProvider instances while FB.Init is
            /// pending; cleared in OnInitialized.
            /// </summary>
            private static bool _isInitializing;

            private Action _onInitialized;
            private Action _onLogin;
            private Action _onFriendsLoaded;
            private Action<object> _onInvited;

            /// <summary>
            /// Cache of permission name to granted flag, filled from the user-data response and
            /// from RequestPermission; shared by all instances because it is static.
            /// </summary>
            private static readonly Dictionary<string, bool> _permissions = new Dictionary<string, bool>();

            public bool IsLoggedIn { get { return FB.IsLoggedIn; } }
            public string UserId { get { return FB.UserId; } }
            public string UserName { get; private set; }
            public string BusinessToken { get; private set; }
            public string UserPicture { get; private set; }
            /// <summary>
            /// Always null; the user-data query does not ask for an email field.
            /// </summary>
            public string UserEmail {get { return null;} }
            public object AccessToken {get{ return FB.AccessToken;} }

            public IEnumerable<SocialUserData> FriendsData { get; private set; }

            /// <summary>
            /// The callback is stored before the re-entry check, so a repeated call while
            /// initializing replaces the earlier callback, and only the latest one runs when the
            /// SDK finishes. If the SDK is already initialized, OnInitialized runs synchronously
            /// inside this call.
            /// </summary>
            public void Init(Action onInitialized)
            {
                _onInitialized = onInitialized;

                if (_isInitializing)
                {
                    Debug.Log("FacebookProvider.Init called more than once while initializing");
                    return;
                }
                _isInitializing = true;

                if (FB.IsInitialized)
                {
                    OnInitialized();
                }
                else
                {
                    FB.Init(OnInitialized);
                }
            }

            /// <summary>
            /// Clears the flag first so a later Init can run again, then reports the app activation
            /// to Facebook. Any exception from the activation is swallowed so the callback still
            /// fires. The callback is then invoked and dropped, so it runs at most once.
            /// </summary>
            private void OnInitialized()
            {
                _isInitializing = false;

                try
                {
                    FB.ActivateApp();
                }
                catch (Exception)
                {
                    Debug.LogWarning("Error while calling FB.ActivateApp");
                }

                if (_onInitialized != null)
                {
                    _onInitialized();
                }
                _onInitialized = null;
            }

            /// <summary>
            /// With allowUiLogin, the SDK login dialog is shown unless a session already exists.
            /// Without it nothing is shown: an existing session goes straight to GetUserData, and
            /// an uninitialized SDK is initialized first with OnSilentLogin as the continuation.
            /// Every path through GetUserData, OnSilentLogin or OnFacebookLogin ends in
            /// InvokeLoginCallback.
            /// </summary>
            public void Login(Action onLogin, bool allowUiLogin)
            {
                _onLogin = onLogin;

                if (allowUiLogin)
                {
                    if (FB.IsLoggedIn)
                    {
                        Debug.Log("Already logged in Facebook");
                        GetUserData();
                    }
                    else
                    {
                        Debug.Log("Logging in Facebook with UI");
                        // Requests the friend list and publish permissions in one dialog; the
                        // result is checked by OnFacebookLogin.
                        FB.Login("user_friends,publish_actions", OnFacebookLogin);
                    }
                }
                else
                {
                    if (FB.IsInitialized)
                    {
                        Debug.Log("Silent login. Facebook initialized");
                        if (FB.IsLoggedIn)
                        {
                            GetUserData();
                        }
                        else
                        {
                            // In this branch the stored callback is not invoked, so
                            // SocialManagerBase raises no LoggedIn event for this attempt.
                            Debug.Log("Not logged in Facebook");
                        }
                    }
                    else
                    {
                        FB.Init(OnSilentLogin);
                    }
                }
            }

            /// <summary>
            /// onLogout runs only when the SDK reports back, and it must not be null;
            /// SocialManagerBase always passes one.
            /// </summary>
            public void Logout(Action onLogout)
            {
                Debug.Log("FB logout");
                FB.Logout((result) =>
                {
                    onLogout();
                });
            }

            /// <summary>
            /// GetUserFriends resets FriendsData, so a caller reading it before onLoaded fires may
            /// see a partial list.
            /// </summary>
            public void LoadFriends(Action onLoaded)
            {
                _onFriendsLoaded = onLoaded;

                GetUserFriends();
            }

            /// <summary>
            /// Accepts exactly one argument, a Dictionary&lt;DataType, object&gt; carrying the
            /// title, message, object id, recipient ids, action type and callback. Any other shape
            /// is ignored without a callback.
            /// </summary>
            public void SendRequest(params object[] data)
            {
                if (data == null || data.Length != 1 ||
                    !(data[0] is Dictionary<DataType, object>))
                {
                    return;
                }

                var dictinary = data[0] as Dictionary<DataType, object>;
                SendRequest(
                    dictinary.Parse<string>(DataType.Title),
                    dictinary.Parse<string>(DataType.Message),
                    dictinary.Parse<string>(DataType.ObjectId),
                    dictinary.Parse<string[]>(DataType.To),
                    dictinary.Parse<OGActionType>(DataType.Type),
                    dictinary.Parse<Action<object>>(DataType.Callback)
                );
            }

            /// <summary>
            /// Does nothing when no session exists, so the callback is not invoked then. Otherwise
            /// the callback receives the raw response text of the app request.
            /// </summary>
            private void SendRequest(string title, string message, string objectId, string[] to,
                OGActionType type, Action<object> callback)
            {
                if (!IsLoggedIn)
                {
                    return;
                }

                FB.AppRequest(
                    message,
                    type,
                    objectId,
                    to,
                    null,
                    title,
                    (result) =>
                    {
                        if (callback != null)
                        {
                            callback(result.Text);
                        }
                    });
            }

            public void ResetAchievements()
            {
            }

            /// <summary>
            /// The callback is stored even when not logged in, but then no request is sent and it
            /// never fires. The "app_non_users" filter limits the request to friends who do not use
            /// the app yet. OnInviteComplete passes the raw response text on.
            /// </summary>
            public void InviteFriends(Action<object> onInvited)
            {
                _onInvited = onInvited;

                if (!IsLoggedIn)
                {
                    return;
                }

                string message = Elravan.Locale.Locale.TryGet("fb_invite_message");
                var filters = new List<object> { "app_non_users" };
                FB.AppRequest(
                    message,
                    null,
                    filters,
                    null,
                    null,
                    Elravan.Locale.Locale.TryGet("fb_invite_message"),
                    Elravan.Locale.Locale.TryGet("fb_invite_title"),
                    OnInviteComplete);
            }

            public void ReportAchievement(string id, uint level, float progress)
            {
                if (!IsLoggedIn)
                {
                    return;
                }

                FacebookDelegate callback = result =>
                {
                    string debug = result.ToString();
                    if (debug.Contains("error"))
                    {
                        Debug.LogError(debug);
                    }
                    else
                    {
                        Debug.LogError("SUCCESS");
                    }
                };

                FB.Feed(
                    FB.UserId,
                    string.Empty,
                    "TestLinkName",
                    "TestLinkCaption",
                    "TestLinkDescription",
                    "http://images.example/test-feed-picture.jpg",
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    null,
                    callback);
            }

            public void ShowAchievementsUi()
            {
            }

            /// <summary>
            /// Requires a session; without one it only warns and onComplete never fires. The id is
            /// passed as the login scope to ask for that permission, then me/permissions is read
            /// back and merged into the cache. onComplete gets the cached value, or false when the
            /// permission is absent. The permission list is re-read whatever the login result.
            /// </summary>
            public void RequestPermission(string id, Action<bool> onComplete)
            {
                if (!IsLoggedIn)
                {
                    Debug.LogWarning("Requesting permissions is not allowed until login");
                    return;
                }

                FB.Login(id, (r) => FB.API("me/permissions", HttpMethod.GET, result =>
                {
                    var dict = JsonReader.Deserialize<Dictionary<string, object>>(result.Text);
                    UpdatePermissions(dict);
                    if (onComplete != null)
                    {
                        onComplete(
                            _permissions.ContainsKey(id)
                                ? _permissions[id]
                                : false);
                    }
                }));
            }

            /// <summary>
            /// Reads only the cache, so it returns false until UserDataReceived or
            /// RequestPermission has filled the entry, and again after Uninit.
            /// </summary>
            public bool CheckPermission(string id)
            {
                return _permissions.ContainsKey(id) ? _permissions[id] : false;
            }

            private void OnInviteComplete(FBResult result)
            {
                if (_onInvited != null)
                {
                    _onInvited(result.Text);
                }
            }

            /// <summary>
            /// Runs after a silent FB.Init. A restored session loads the profile; otherwise the
            /// login callback fires at once, so the caller sees IsLoggedIn false.
            /// </summary>
            private void OnSilentLogin()
            {
                if (FB.IsInitialized && FB.IsLoggedIn)
                {
                    GetUserData();
                }
                else
                {
                    InvokeLoginCallback();
                }
            }

            /// <summary>
            /// On failure the SDK session is also ended before the callback, so
            /// SocialManagerBase.OnLogin sees IsLoggedIn false and skips loading friends.
            /// </summary>
            private void OnFacebookLogin(FBResult result)
            {
                if (IsLoginSuccessful(result))
                {
                    GetUserData();
                }
                else
                {
                    FB.Logout(null);
                    InvokeLoginCallback();
                }
            }

            /// <summary>
            /// Success needs an empty Error and a JSON body whose is_logged_in entry is true.
            /// Unparsable text or a missing entry counts as failure, and {"is_logged_in":false}
            /// returns false.
            /// </summary>
            private bool IsLoginSuccessful(FBResult result)
            {
                if (!String.IsNullOrEmpty(result.Error))
                {
                    return false;
                }

                Dictionary<string, object> dict;
                try
                {
                    dict = JsonReader.Deserialize<Dictionary<string, object>>(result.Text);
                }
                catch (Exception)
                {
                    return false;
                }

                object value = null;
                return dict.TryGetValue("is_logged_in", out value) && (bool)value;
            }

            /// <summary>
            /// Asks for permissions, a 64 by 64 picture, the name and the business token in one
            /// call; UserDataReceived handles the answer and finishes the login.
            /// </summary>
            private void GetUserData()
            {
                FB.API("me?fields=permissions,picture.width(64).height(64),name,token_for_business", HttpMethod.GET, UserDataReceived);
            }

            /// <summary>
            /// Starts a fresh list for each load. ParseFriends appends each page to it, and the
            /// paging chain ends in _onFriendsLoaded.
            /// </summary>
            private void GetUserFriends()
            {
                FriendsData = new List<SocialUserData>();
                FB.API("me/friends?fields=name,id,picture.width(64).height(64)", HttpMethod.GET, FriendsDataRecived);
            }

            private void FriendsDataRecived(FBResult result)
            {
                ParseFriendsResponse(result.Text);
            }

            /// <summary>
            /// Follows Facebook's cursor paging: each page's "next" URL is fetched with a RawLoader
            /// whose completion feeds back here. Pages are appended in order until a page has no
            /// next link or fails to parse, and only then does the loaded callback fire.
            /// </summary>
            private void ParseFriendsResponse(string response)
            {
                // Parse data and get next url
                string nextUrl = ParseFriends(response);

                if (nextUrl == null)
                {
                    // There's no more pages
                    if (_onFriendsLoaded != null)
                    {
                        _onFriendsLoaded();
                    }
                    return;
                }

                var request = WebRequestFactory.Instance.CreateWebRequest(nextUrl);
                var requestLoader = new RawLoader();
                requestLoader.Complete += OnPagingRequestComplete;
                requestLoader.Load(request);
            }

            private void OnPagingRequestComplete(RequestLoader requestLoader)
            {
                ParseFriendsResponse(requestLoader.RawData);
            }

            /// <summary>
            /// Returns the next-page URL, or null when the page has none. An exception while
            /// reading the page, such as a response that is not a JSON object, logs an error and
            /// returns null. That ends paging with the friends gathered so far. Entries of a failed
            /// page are not added, because they are collected in newFriends first.
            /// </summary>
            private string ParseFriends(string response)
            {
                string nextUrl = null;
                try
                {
                    var newFriends = new List<SocialUserData>(); 
                    var dataObj = global::Facebook.MiniJSON.Json.Deserialize(response) as Dictionary<string, object>;

                    object obj;
                    if (dataObj.TryGetValue("data", out obj))
                    {
                        var data = obj as List<object>;
                        foreach (var authorobj in data)
                        {
                            newFriends.Add(GetProfile(authorobj as Dictionary<string, object>));
                        }
                    }

                    if (dataObj.TryGetValue("paging", out obj))
                    {
                        var paging = obj as Dictionary<string, object>;
                        object urlObj;
                        if (paging.TryGetValue("next", out urlObj))
                        {
                            nextUrl = (string)urlObj;
                        }
                    }

                    (FriendsData as List<SocialUserData>).AddRange(newFriends);
                }
                catch (Exception)
                {
                    nextUrl = null;
                    Debug.LogError("Error parsing FB friends request response");
                }

                return nextUrl;
            }

            /// <summary>
            /// Merges any permissions object from the profile response into the cache and stores
            /// the name, picture and business token from the profile. It always ends by invoking
            /// the login callback, even when the profile could not be read.
            /// </summary>
            private void UserDataReceived(FBResult result)
            {
                var dict = JsonReader.Deserialize<Dictionary<string, object>>(result.Text);
                if (dict.ContainsKey("permissions"))
                {
                    var dictionary = dict["permissions"] as Dictionary<string, object>;
                    if (dictionary != null)
                    {
                        UpdatePermissions(dictionary);
                    }
                }

                SocialUserData profile = GetProfile(dict);

                if (profile != null)
                {
                    UserName = profile.Name;
                    UserPicture = profile.PictureUrl;
                    object token;
                    // A missing token_for_business leaves BusinessToken null.
                    BusinessToken = dict.TryGetValue("token_for_business", out token) ? (string)token : null;
                }
                else
                {
                    Debug.Log("Couldn't fetch FB user data");
                }
                InvokeLoginCallback();
            }

            /// <summary>
            /// Merges rather than replaces: permissions absent from the new response keep their
            /// cached value, and listed ones are overwritten.
            /// </summary>
            private void UpdatePermissions(Dictionary<string, object> dict)
            {
                var newPermissions = ParsePermissions(dict);
                foreach (var item in newPermissions)
                {
                    _permissions[item.Key] = item.Value;
                }
            }

            /// <summary>
            /// Expects a "data" entry holding objects with string "permission" and "status" fields;
            /// malformed items are skipped. Only the status "granted" maps to true, so
            /// {"permission":"publish_actions","status":"declined"} becomes publish_actions=false.
            /// A permission listed twice in one response makes Add throw.
            /// </summary>
            private static Dictionary<string, bool> ParsePermissions(Dictionary<string, object> dict)
            {
                var permissions = new Dictionary<string, bool>();
                if (dict == null || !dict.ContainsKey("data"))
                {
                    return permissions;
                }
                // Only a typed array of dictionaries passes this cast; any other shape of "data"
                // yields an empty result.
                var arr = dict["data"] as Dictionary<string, object>[];
                if (arr == null)
                {
                    return permissions;
                }
                foreach (var item in arr)
                {
                    if (item == null ||
                        !item.ContainsKey("permission") || !item.ContainsKey("status"))
                    {
                        continue;
                    }

                    var id = item["permission"] as string;
                    var status = item["status"] as string;
                    if (id == null || status == null)
                    {
                        continue;
                    }

                    permissions.Add(id, status == "granted");
                }
                return permissions;
            }

            /// <summary>
            /// Builds a SocialUserData from a user object; id and name are null when absent. The
            /// picture URL comes from picture.data.url, but it is dropped when
            /// picture.data.is_silhouette is true. Users with only the default image therefore get
            /// a null picture.
            /// </summary>
            private SocialUserData GetProfile(Dictionary<string, object> responseObject)
            {
                if (responseObject == null)
                {
                    return null;
                }
                object obj;
                var id = responseObject.TryGetValue("id", out obj) ? (string)obj : null;
                var name = responseObject.TryGetValue("name", out obj) ? (string)obj : null;
                string pictureUrl = null;
                if (responseObject.TryGetValue("picture", out obj) &&
                    (obj as Dictionary<string, object>).TryGetValue("data", out obj))
                {
                    object urlObj;
                    if ((obj as Dictionary<string, object>).TryGetValue("url", out urlObj))
                    {
                        pictureUrl = (string)urlObj;
                    }
                    if ((obj as Dictionary<string, object>).TryGetValue("is_silhouette", out obj) &&
                        (bool)obj)
                    {
                        pictureUrl = null;
                    }
                }

                return new SocialUserData(SocialPlatform.Facebook, id, name, pictureUrl);
            }

            /// <summary>
            /// The stored callback is not cleared here, so the same callback may run again on a
            /// later login.
            /// </summary>
            private void InvokeLoginCallback()
            {
                if (_onLogin != null)
                {
                    _onLogin();
                }
            }

            /// <summary>
            /// Clears the shared permission cache and drops all stored callbacks, so SDK responses
            /// arriving later invoke nothing.
            /// </summary>
            public void Uninit()
            {
                _permissions.Clear();
                _onInitialized = null;
                _onLogin = null;
                _onFriendsLoaded = null;
                _onInvited = null;
            }
        }
        #region GoogleServicesProvider
        /// <summary>
        /// Wraps Google Play Games. Login and achievements go through the plugin, while friends are
        /// queried through a separate Android plugin object whose answer arrives in
        /// OnFriendsReceived. The permission, invite and request calls do nothing here.
        /// </summary>
        private class GoogleServicesProvider : MonoBehaviour,ISocialProvider {
            private const string _clientId = "YOUR_CLIENT_ID.apps.googleusercontent.com";
            private const string _scope = "audience:server:client_id:YOUR_CLIENT_ID.apps.googleusercontent.com";

            /// <summary>
            /// PlayerPrefs key remembering that a silent sign-in failed, so later silent attempts
            /// are skipped.
            /// </summary>
            private const string _gpgsAutoLoginCancelledKey = "gpgsAutoLoginCancelled";

            /// <summary>
            /// Shared Android plugin instance, created on the first authentication result and used
            /// by LoadFriends.
            /// </summary>
            private static AndroidJavaObject _extPlugin;

            private Action _onLogin;
            private Action _onFriendsLoaded;
            /// <summary>
            /// Maps a game achievement id to one platform achievement id per level, loaded in Init.
            /// </summary>
            private Dictionary<string, string[]> _achievementIdMap;

            public bool IsLoggedIn { get { return GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated(); } }
            public string UserId { get { return GooglePlayGames.PlayGamesPlatform.Instance.GetUserId(); } }
            public string UserName { get { return GooglePlayGames.PlayGamesPlatform.Instance.GetUserDisplayName(); } }
            public string BusinessToken { get; private set; }
            public string UserPicture { get; private set; }
            public string UserEmail { get { return GetEmail(); } }
            /// <summary>
            /// Read on each access, which runs GetToken and its Java calls every time.
            /// </summary>
            public object AccessToken { get{ return GetToken();} }

            public void RequestPermission(string id, Action<bool> onComplete)
            {
            }

            public bool CheckPermission(string id)
            {
                return false;
            }

            public IEnumerable<SocialUserData> FriendsData { get; private set; }

            /// <summary>
            /// Enables plugin logging on debug builds and loads the achievement map from the
            /// Achievements/ggs text resource, unloading the asset after parsing. It then activates
            /// the platform and runs the callback synchronously before returning. The resource must
            /// exist, since its text is read without a check.
            /// </summary>
            public void Init(Action onInitialized)
            {
                if (Debug.isDebugBuild)
                {
                    GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
                }

                var achievementIdMapFile = UnityEngine.Resources.Load<TextAsset>("Achievements/ggs");
                _achievementIdMap = JsonReader.Deserialize<Dictionary<string, string[]>>(achievementIdMapFile.text);
                UnityEngine.Resources.UnloadAsset(achievementIdMapFile);

                GooglePlayGames.PlayGamesPlatform.Activate();

                if (onInitialized != null)
                {
                    onInitialized();
                }
            }

            public void SendRequest(params object[] data)
            {
                return;
            }

            private string GetEmail()
            {
                return GooglePlayGames.PlayGamesPlatform.Instance.GetUserEmail();
            }

            /// <summary>
            /// Calls the Android GoogleAuthUtil.getToken static method with the current Unity
            /// activity, the player's email and the audience scope, and returns the token string.
            /// The using blocks release the Java references afterwards.
            /// </summary>
            private string GetToken()
            {
            	string email = GetEmail();
				string token;
                using (AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaClass gac = new AndroidJavaClass("com.google.android.gms.auth.GoogleAuthUtil"))
                    {
                        using (AndroidJavaObject activity = ajc.GetStatic<AndroidJavaObject>("currentActivity"))
                        {
							token = gac.CallStatic<string>("getToken", activity, email, _scope);
                        }
                    }
                }
				return token;
            }

            /// <summary>
            /// A silent login after an earlier silent failure returns at once, without storing or
            /// invoking the callback. Otherwise the authentication result always sets up the
            /// Android plugin first. Success clears the cancelled flag and invokes the callback; a
            /// failed silent attempt sets the flag, and a failed UI attempt invokes nothing. After
            /// a silent failure, every later silent call skips authentication until a UI login
            /// succeeds.
            /// </summary>
            public void Login(Action onLogin, bool allowUiLogin)
            {
                if (!allowUiLogin && GetAutoLoginCancelled())
                {
                    return;
                }

                _onLogin = onLogin;
                GooglePlayGames.PlayGamesPlatform.Instance.Authenticate(success =>
                {
                    InitExt();

                    if (success)
                    {
                        Debug.Log("Google auth success, id = " + UserId);
                        SetAutoLoginCancelled(false);
                        OnLogin();
                    }
                    else if (!allowUiLogin)
                    {
                        SetAutoLoginCancelled(true);
                    }
                }, false);
            }

            private void OnLogin()
            {
                if (_onLogin != null)
                {
                    _onLogin();
                }
            }

            private bool GetAutoLoginCancelled()
            {

                return PlayerPrefs.GetInt(_gpgsAutoLoginCancelledKey, 0) != 0;
            }

            private void SetAutoLoginCancelled(bool value)
            {
                PlayerPrefs.SetInt(_gpgsAutoLoginCancelledKey, value ? 1 : 0);
                PlayerPrefs.Save();
            }

            /// <summary>
            /// Creates the plugin object only once per process, because the field is static.
            /// </summary>
            private void InitExt()
            {
                if (_extPlugin != null)
                {
                    return;
                }
                
                _extPlugin = new AndroidJavaObject("com.elravan.gpgs.GPGSExt");
            }

            /// <summary>
            /// Signs out and invokes the callback synchronously within the same call.
            /// </summary>
            public void Logout(Action onLogout)
            {
                GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
                if (onLogout != null)
                {
                    onLogout();
                }
            }

            /// <summary>
            /// Needs a signed-in player; otherwise it only warns and onLoaded never fires.
            /// _extPlugin is created by an authentication result in Login, so this relies on Login
            /// having completed.
            /// </summary>
            public void LoadFriends(Action onLoaded)
            {
                if (!IsLoggedIn)
                {
                    Debug.LogWarning("Not logged in");
                    return;
                }

                _onFriendsLoaded = onLoaded;

                _extPlugin.Call("queryFriends");
            }

            public void InviteFriends(Action<object> onInvited)
            {
            }

            /// <summary>
            /// Expects a JSON array of objects with a required "id" and optional "name" and
            /// "image"; a missing id makes the indexer throw. Null or empty input yields an empty
            /// list. The list replaces FriendsData rather than adding to it, and then the loaded
            /// callback runs.
            /// </summary>
            private void OnFriendsReceived(string result)
            {
                var newFriends = new List<SocialUserData>();
                if (string.IsNullOrEmpty(result))
                {
                    Debug.Log("friends received");
                }
                else
                {
                    var data = JsonReader.Deserialize<Dictionary<string, object>[]>(result);
                    foreach (var dict in data)
                    {
                        string id = dict["id"] as string;
                        string name = dict.ContainsKey("name") ? dict["name"] as string : null;
                        var pictureUrl = dict.ContainsKey("image") ? dict["image"] as string : null;

                        newFriends.Add(new SocialUserData(SocialPlatform.IOS, id, name, pictureUrl));
                    }
                }
                FriendsData = newFriends;
                if (_onFriendsLoaded != null)
                {
                    _onFriendsLoaded();
                }
            }

            public void ResetAchievements()
            {
            }

            /// <summary>
            /// Looks up the platform id using the level as an index into the mapped array. For a
            /// map entry ["a","b","c"], level 2 reports "c", while level 3 logs an error and
            /// returns. Progress goes to ReportProgress unchanged, with no completion callback.
            /// </summary>
            public void ReportAchievement(string id, uint level, float progress)
            {
                if (!IsLoggedIn)
                {
                    return;
                }
                
                if (!_achievementIdMap.ContainsKey(id) ||
                    _achievementIdMap[id].Length <= level)
                {
                    Debug.LogError(string.Format("GameCenterProvider doesn't contain achievement id for {0}[{1}]", id, level));
                    return;
                }

                var achievementId = _achievementIdMap[id][level];
                GooglePlayGames.PlayGamesPlatform.Instance.
                    ReportProgress(achievementId, progress, null);
            }

            public void ShowAchievementsUi()
            {
                GooglePlayGames.PlayGamesPlatform.Instance.ShowAchievementsUI();
            }

            /// <summary>
            /// Drops the stored callbacks; the achievement map and the plugin object stay loaded.
            /// </summary>
            public void Uninit()
            {
                _onLogin = null;
                _onFriendsLoaded = null;
            }
        }
        #endregion GoogleServicesProvider
        /// <summary>
        /// Common contract for each network. Callbacks passed in may run later from the SDK
        /// response, and SocialManagerBase wraps each one to raise its events.
        /// </summary>
        private interface ISocialProvider
        {
            void Init(Action onInitialized);
            void Login(Action onLogin, bool allowUiLogin);
            void Logout(Action onLogout);
            void LoadFriends(Action onLoaded);
            void InviteFriends(Action<object> onInvited);

            bool IsLoggedIn { get; }
            string UserId { get; }
            string BusinessToken { get; }
            string UserName { get; }
            string UserPicture { get; }
			string UserEmail { get; }
            object AccessToken { get; }

            void RequestPermission(string id, Action<bool> onComplete);
            bool CheckPermission(string id);

            IEnumerable<SocialUserData> FriendsData { get; }

            void ReportAchievement(string id, uint level, float progress);
            void ShowAchievementsUi();
            void ResetAchievements();

            void SendRequest(params object[] data);

            void Uninit();
        }

        /// <summary>
        /// Routes each call to the provider registered for a platform; calls for an unregistered
        /// platform return null or false or do nothing. It owns the public events and the
        /// per-platform friend id map filled after each friends load.
        /// </summary>
        private abstract class SocialManagerBase : ISocialManager
        {
            protected abstract Dictionary<SocialPlatform, ISocialProvider> Providers { get; }

            public event Action Initialized;
            public event Action<SocialPlatform> LoggedIn;
            public event Action<SocialPlatform> LoggedOut;
            public event Action<SocialPlatform> FriendsLoaded;
            public event Action<SocialPlatform, object> FriendsInvited;

            /// <summary>
            /// Per platform, the id map the game server returned for the friends' ids under that
            /// platform's link code; it is replaced, not merged, on each friends load.
            /// </summary>
            private readonly Dictionary<SocialPlatform, Dictionary<string, string>> _friendsIdMap =
                new Dictionary<SocialPlatform, Dictionary<string, string>>();

            public List<SocialPlatform> Platforms
            {
				// Returns a new list on each read.
				get { return Providers.Keys.ToList(); }
            }

            public Dictionary<SocialPlatform, Dictionary<string, string>> FriendsIdMap
            {
                get { return _friendsIdMap; }
            }
            protected SocialManagerBase()
            {
            }

            /// <summary>
            /// The first loop marks every provider as pending before any Init runs, because a
            /// provider may call back synchronously inside Init, as Google does. Without it, All
            /// would see only the providers added so far and could raise Initialized early.
            /// Initialized fires when the last provider reports, for example Google at once and
            /// Facebook when its SDK finishes.
            /// </summary>
            public virtual void Init()
            {
                var initStatus = new Dictionary<ISocialProvider, bool>();
                foreach (var provider in Providers)
                {
                    initStatus.Add(provider.Value, false);
                }

                foreach (var platformProvider in Providers)
                {
                    var provider = platformProvider.Value;
                    provider.Init(() =>
                    {
                        initStatus[provider] = true;
                        if (initStatus.All((kvp) => kvp.Value) &&
                            Initialized != null)
                        {
                            Initialized();
                        }
                    });
                }
            }

            /// <summary>
            /// Subscribers are removed here, so listeners must subscribe again after a later Init.
            /// </summary>
            public void Uninit()
            {
                foreach (var provider in Providers.Values)
                {
                    provider.Uninit();
                }

                Initialized = null;
                LoggedIn = null;
                LoggedOut = null;
                FriendsLoaded = null;
                FriendsInvited = null;
            }

            public virtual void Login(SocialPlatform platform, bool allowUiLogin)
            {
                var provider = TryGetProvider(platform);
                if (provider != null)
                {
                    // The wrapped callback runs on success and on failure alike; OnLogin checks
                    // the provider state itself.
                    provider.Login(() => OnLogin(platform), allowUiLogin);
                }
            }

            public virtual void Logout(SocialPlatform platform)
            {
                var provider = TryGetProvider(platform);
                if (provider != null)
                {
                    provider.Logout(() => OnLogout(platform));
                }
            }

            public virtual void LoadFriends(SocialPlatform platform)
            {
                var provider = TryGetProvider(platform);
                if (provider != null)
                {
                    provider.LoadFriends(() => OnFriendsLoaded(platform));
                }
            }

            public virtual void InviteFriends(SocialPlatform platform)
            {
                var provider = TryGetProvider(platform);
                if (provider != null)
                {
                    provider.InviteFriends((o) =>
                    {
                        if (FriendsInvited != null)
                        {
                            FriendsInvited(platform, o);
                        }
                    });
                }
            }

            public virtual bool IsLoggedIn(SocialPlatform platform)
            {
                var provider = TryGetProvider(platform);
                return provider != null && provider.IsLoggedIn;
            }

            public virtual string GetId(SocialPlatform platform)
            {
                var provider = TryGetProvider(platform);
                return provider != null ? provider.UserId : null;
            }

            public virtual string GetUserName(SocialPlatform platform)
            {
                var provider = TryGetProvider(platform);
                return provider != null ? provider.UserName : null;
            }
			
			public string GetUserEmail(SocialPlatform platform){
				var provider = TryGetProvider(platform);
				return provider != null ? provider.UserEmail : null;
			}

            public virtual string GetUserPicture(SocialPlatform platform)
            {
                var provider = TryGetProvider(platform);
                return provider != null ? provider.UserPicture : null;
            }

            /// <summary>
            /// An unregistered platform reports false at once instead of leaving onComplete
            /// pending.
            /// </summary>
            public void RequestPermission(SocialPlatform platform, string permissionId, Action<bool> onComplete)
            {
                var provider = TryGetProvider(platform);
                if (provider != null)
                {
                    provider.RequestPermission(permissionId, onComplete);
                }
                else if (onComplete != null)
                {
                    onComplete(false);
                }
            }

            public bool CheckPermission(SocialPlatform platform, string permissionId)
            {
                var provider = TryGetProvider(platform);
                return provider != null ? provider.CheckPermission(permissionId) : false;
            }

            public object GetAccessToken(SocialPlatform platform)
            {
                var provider = TryGetProvider(platform);
				return provider != null ? provider.AccessToken : null;
            }

            public virtual IEnumerable<SocialUserData> GetFriendsData(SocialPlatform platform)
            {
                var provider = TryGetProvider(platform);
                return provider != null ? provider.FriendsData : null;
            }

            /// <summary>
            /// Null for platforms not registered in Providers.
            /// </summary>
            private ISocialProvider TryGetProvider(SocialPlatform platform)
            {
                return Providers.ContainsKey(platform) ? Providers[platform] : null;
            }

            /// <summary>
            /// LoggedIn fires whether or not the sign-in succeeded, so listeners should check
            /// IsLoggedIn. On success, friends loading starts first and finishes later with
            /// FriendsLoaded. The lookup here assumes the platform is registered, which holds
            /// because only a registered provider can call back.
            /// </summary>
            private void OnLogin(SocialPlatform platform)
            {
                if (TryGetProvider(platform).IsLoggedIn)
                {
                    LoadFriends(platform);
                }
                if (LoggedIn != null)
                {
                    LoggedIn(platform);
                }
            }

            private void OnLogout(SocialPlatform platform)
            {
                if (LoggedOut != null)
                {
                    LoggedOut(platform);
                }
            }

            /// <summary>
            /// Collects every friend id under the platform's link code and clears the platform's id
            /// map, so stale entries are not read while the server is asked. The lookup runs
            /// through a queue with one concurrent task that stops on the first error. On
            /// completion the merged map for the link code becomes the platform's map and
            /// FriendsLoaded fires. On error a reload dialog shows the link request's error code
            /// when one exists.
            /// </summary>
            private void OnFriendsLoaded(SocialPlatform platform)
            {
                var provider = TryGetProvider(platform);
                string linkCode = LinkCodes.Get(platform);
                var users = new Dictionary<string, List<string>>
                {
                    { linkCode, new List<string>() }
                };
                foreach (var friend in provider.FriendsData)
                {
                    users[linkCode].Add(friend.Id);
                }

                _friendsIdMap[platform] = new Dictionary<string, string>();

                var queue = new LinkUsersQueue(1, false, TaskQueueMode.StopOnError);
                queue.Setup(users);
                queue.Complete += (request) =>
                {
                    if (queue.IdMap.ContainsKey(linkCode))
                    {
                        _friendsIdMap[platform] = queue.IdMap[linkCode];
                    }
                    if (FriendsLoaded != null)
                    {
                        FriendsLoaded(platform);
                    }
                };
                queue.Error += (request) =>
                {
                    if (request.LinkRequest != null)
                    {
                        GameStateManager.ReloadAppDialog(
                            new ComplexErrorCode(GameErrorCode.LinkError, request.LinkRequest.ErrorCode));
                    }
                    else
                    {
                        GameStateManager.ReloadAppDialog(new ComplexErrorCode(GameErrorCode.LinkError));
                    }
                };
                queue.Start();
            }

            /// <summary>
            /// One server lookup for a batch of ids under link codes; the result map is keyed by
            /// link code and read through IdMap after Complete.
            /// </summary>
            private class LinkUsersTask : ITask<LinkUsersTask>
            {
                private readonly Dictionary<string, List<string>> _users;
                private LinkUsersRequest _linkRequest;

                private readonly Dictionary<string, Dictionary<string, string>> _idMap =
                    new Dictionary<string, Dictionary<string, string>>();

                public Action<LinkUsersTask> Complete { get; set; }
                public Action<LinkUsersTask> Error { get; set; }

                public int Priority { get; private set; }

                public LinkUsersTask(Dictionary<string, List<string>> users)
                {
                    _users = users;
                }

                public Dictionary<string, Dictionary<string, string>> IdMap
                {
                    get { return _idMap; }
                }

                public LinkUsersRequest LinkRequest
                {
                    get { return _linkRequest; }
                }

                /// <summary>
                /// The request is created at start, so LinkRequest is null before Start, and Stop
                /// before Start does nothing.
                /// </summary>
                public void Start()
                {
                    Debug.Log("start link task");
                    _linkRequest = new LinkUsersRequest(_users);
                    _linkRequest.Complete += OnRequestComplete;
                    _linkRequest.Error += OnRequestError;
                    _linkRequest.Start();
                }

                public void Stop()
                {
                    if (_linkRequest != null)
                    {
                        _linkRequest.Stop();
                    }
                }

                /// <summary>
                /// Copies each link code's map from the response, overwriting an earlier map for
                /// the same code, then raises Complete.
                /// </summary>
                private void OnRequestComplete(HttpRequest request)
                {
                    Debug.Log("link task OnRequestComplete");
                    var linkRequest = request as LinkUsersRequest;
                    foreach (var linkCode in linkRequest.PlayerInfos.Keys)
                    {
                        Dictionary<string, string> dict = linkRequest.PlayerInfos[linkCode];
                        _idMap[linkCode] = dict;
                    }
                    if (Complete != null)
                    {
                        Complete(this);
                    }
                }

                private void OnRequestError(HttpRequest request)
                {
                    if (Error != null)
                    {
                        Error(this);
                    }
                }
            }

            /// <summary>
            /// Splits the friend ids into tasks of at most LinkUsersIdCount ids each and merges
            /// every finished task's map into one map per link code.
            /// </summary>
            private class LinkUsersQueue : TaskQueue<LinkUsersTask>
            {
                private readonly Dictionary<string, Dictionary<string, string>> _idMap =
                    new Dictionary<string, Dictionary<string, string>>();

                public LinkUsersQueue(int maxThreads, bool usePriority, TaskQueueMode mode)
                    : base(maxThreads, usePriority, mode)
                {
                }

                public Dictionary<string, Dictionary<string, string>> IdMap
                {
                    get { return _idMap; }
                }

                /// <summary>
                /// n overshoots by one when the count is an exact multiple, and the toAdd check
                /// stops the loop then. With LinkUsersIdCount 100, 250 ids give n=3 and batches
                /// 0-99, 100-199 and 200-249. 200 ids also give n=3, but the third batch is empty,
                /// so only two tasks are added. Link codes with no ids add no task, and
                /// LinkUsersIdCount must be positive for the division.
                /// </summary>
                public void Setup(Dictionary<string, List<string>> users)
                {
                    foreach (var linkCode in users.Keys)
                    {
                        List<string> ids = users[linkCode];
                        if (ids.Count == 0) continue;
                        
                        int n = ids.Count / global::Evtedor.Configuration.Config.Instance.LinkUsersIdCount + 1;
                        for (int i = 0; i < n; i++)
                        {
                            int startIndex = i*global::Evtedor.Configuration.Config.Instance.LinkUsersIdCount;
                            int toAdd = ids.Count - startIndex;
                            if (toAdd > global::Evtedor.Configuration.Config.Instance.LinkUsersIdCount)
                            {
                                toAdd = global::Evtedor.Configuration.Config.Instance.LinkUsersIdCount;
                            }
                            if (toAdd == 0)
                            {
                                break;
                            }
                            List<string> idsToLink = ids.GetRange(startIndex, toAdd);
                            var task = new LinkUsersTask(new Dictionary<string, List<string>>
                            {{linkCode, idsToLink}});
                            task.Complete += OnTaskCompleteMethod;
                            Add(task);
                        }
                    }
                }

                /// <summary>
                /// Adds or overwrites entries per id, so a later batch wins if two batches return
                /// the same key.
                /// </summary>
                private void OnTaskCompleteMethod(LinkUsersTask linkTask)
                {
                    foreach (var linkKey in linkTask.IdMap.Keys)
                    {
                        if (!_idMap.ContainsKey(linkKey))
                        {
                            _idMap[linkKey] = new Dictionary<string, string>();
                        }

                        foreach (var idKvp in linkTask.IdMap[linkKey])
                        {
                            _idMap[linkKey][idKvp.Key] = idKvp.Value;
                        }
                    }
                }
            }

            /// <summary>
            /// Sends the report to every platform; those without a registered provider are skipped
            /// by the per-platform overload.
            /// </summary>
            public void ReportAchievement(string id, uint level, float progress)
            {
                ReportAchievement(SocialPlatform.IOS, id, level, progress);
                ReportAchievement(SocialPlatform.Google, id, level, progress);
                ReportAchievement(SocialPlatform.Facebook, id, level, progress);
            }

            public void ReportAchievement(SocialPlatform platform, string id, uint level, float progress)
            {
                var provider = TryGetProvider(platform);
                if (provider == null)
                {
                    return;
                }

                provider.ReportAchievement(id, level, progress);
            }

            public void ShowAchievementsUi(SocialPlatform platform)
            {
                var provider = TryGetProvider(platform);
                if (provider == null)
                {
                    return;
                }

                provider.ShowAchievementsUi();
            }

            public void ResetAchievements(SocialPlatform platform)
            {
            }

            public void ResetAchievements()
            {
            }

            /// <summary>
            /// Passes the arguments through unchanged; each provider decides which shape it
            /// accepts.
            /// </summary>
            public virtual void SendRequest(SocialPlatform platform, params object[] data)
            {
                var provider = TryGetProvider(platform);
                if (provider == null)
                {
                    return;
                }

                provider.SendRequest(data);
            }
        }
    }
}
