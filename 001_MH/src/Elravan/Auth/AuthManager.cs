/*
 * Keeps the device's game account in PlayerPrefs ("authData") and links it to the social accounts
 * the player signs in with.
 *
 * Auth: without a stored account, the device registers (register: odin -> userId, authKey); with
 * requestAuthLinks the account's links are read (getLinks -> links: code -> social id). On every
 * social login whose id the account doesn't hold yet, the server is asked who holds it (checkLink:
 * code, socialId, token -> the holder's userId, authKey and links, or nothing). Nobody, or this
 * account: the id is linked to this account (createLink). Another account: the factory's resolver
 * asks the player (a selector while this account has no link, a relink choice when it has;
 * primary for the social network, secondary for the games service). Keeping this account links
 * the id to it; choosing the other one moves the device to that account (switch), stores it and
 * reloads the game.
 */
using System;
using System.Collections.Generic;
using Elravan.Server;
using Elravan.Social;
using JsonFx.Json;
using UnityEngine;

namespace Elravan.Auth
{
    /// <summary>
    /// AuthData is the state every step reads. After construction it is replaced only by Save and
    /// Clear, and Save also writes it to PlayerPrefs and raises AuthDataSaved. Every server call
    /// goes through Post, which ties the request's failure to AuthFailed before the caller adds its
    /// Complete handler and starts it. OnLoggedIn runs from the social manager's LoggedIn event and
    /// from OnAuthorized for platforms already signed in. A login seen while AuthData is null is
    /// skipped, and the sweep after Auth picks it up.
    /// </summary>
    public class AuthManager : IAuthManager
    {
        /// <summary>
        /// Load reads, Save writes and Clear deletes the serialized AuthData under this key.
        /// </summary>
        private const string PrefsKey = "authData";

        private readonly IOdinProvider _odinProvider;
        private readonly ILinkConflictResolverFactory _resolverFactory;
        private readonly IAppReloader _reloader;
        private readonly ISocialManager _social;

        public event Action AuthDataSaved;
        public event Action Authorized;
        public event Action<HttpRequest> AuthFailed;

        public AuthManager(IOdinProvider odinProvider, ILinkConflictResolverFactory resolverFactory, IAppReloader reloader, ISocialManager social)
        {
            _odinProvider = odinProvider;
            _resolverFactory = resolverFactory;
            _reloader = reloader;
            _social = social;
            // Load gives null when nothing is stored, and that null is what makes Auth register
            // the device.
            AuthData = Load();
            if (_social != null)
            {
                // With an account already stored, a login arriving before Auth finishes is checked
                // at once; Dispose removes this handler.
                _social.LoggedIn += OnLoggedIn;
            }
        }

        public AuthData AuthData { get; private set; }

        public void Auth(bool requestAuthLinks)
        {
            if (AuthData == null)
            {
                // Only the device id is sent; the response's userId and authKey become the stored
                // account, with an empty link map from the AuthData constructor.
                var request = Post(UrlType.Register, "register", new Dictionary<string, object> { { "odin", _odinProvider.GetOdin() } });
                request.Complete += r =>
                {
                    Save(new AuthData(GetString(r.JsonBody, "userId"), GetString(r.JsonBody, "authKey")));
                    // Links are read only after the new credentials are saved, because
                    // RequestLinks sends them.
                    RequestLinks(requestAuthLinks);
                };
                request.Start();
                return;
            }
            RequestLinks(requestAuthLinks);
        }

        public void Clear()
        {
            PlayerPrefs.DeleteKey(PrefsKey);
            PlayerPrefs.Save();
            // With AuthData null, the next Auth registers again and OnLoggedIn ignores logins
            // until then.
            AuthData = null;
        }

        public void Dispose()
        {
            if (_social != null)
            {
                _social.LoggedIn -= OnLoggedIn;
            }
            // Requests still in flight can still save, but no outside listener hears about it.
            AuthDataSaved = null;
            Authorized = null;
            AuthFailed = null;
        }

        private void RequestLinks(bool requestAuthLinks)
        {
            if (!requestAuthLinks)
            {
                OnAuthorized();
                return;
            }
            var request = Post(UrlType.GetLinks, "getLinks", Credentials(AuthData));
            request.Complete += r =>
            {
                // The server's map replaces the stored links entirely; a response without links
                // leaves an empty map, not null.
                AuthData.Links = GetLinks(r.JsonBody);
                Save(AuthData);
                OnAuthorized();
            };
            request.Start();
        }

        private void OnAuthorized()
        {
            // Authorized fires before the sweep below, so its listeners run before any checkLink
            // request is sent.
            if (Authorized != null)
            {
                Authorized();
            }
            if (_social == null)
            {
                return;
            }
            // Only these three platforms are swept. Each one already signed in is handled as a
            // fresh login, so a sign-in that came while AuthData was null is not lost.
            foreach (SocialPlatform platform in new[] { SocialPlatform.Facebook, SocialPlatform.Google, SocialPlatform.IOS })
            {
                if (_social.IsLoggedIn(platform))
                {
                    OnLoggedIn(platform);
                }
            }
        }

        private void OnLoggedIn(SocialPlatform platform)
        {
            string code = LinkCodes.Get(platform);
            string socialId = _social.IsLoggedIn(platform) ? _social.GetId(platform) : null;
            // Nothing is sent when there is no account, the platform has no link code, the player
            // is not signed in, or the id is already linked under that code.
            if (AuthData == null || code == null || socialId == null || AuthData.GetLink(code) == socialId)
            {
                return;
            }
            var parameters = LinkParams(platform, code, socialId);
            var check = Post(UrlType.CheckLink, "checkLink", parameters);
            check.Complete += r =>
            {
                string holder = GetString(r.JsonBody, "userId");
                // An empty holder means nobody holds the id. The same user id means the server
                // already counts it as this account's, and createLink is sent anyway.
                if (string.IsNullOrEmpty(holder) || holder == AuthData.UserId)
                {
                    CreateLink(parameters, code, socialId);
                    return;
                }
                var other = new AuthData(holder, GetString(r.JsonBody, "authKey")) { Links = GetLinks(r.JsonBody) };
                // Example: Facebook with links {code: id} picks CreatePrimaryRelink, while Google
                // with no links picks CreateSecondarySelector. Every platform other than Facebook
                // counts as secondary.
                bool hasLinks = AuthData.Links != null && AuthData.Links.Count > 0;
                var resolver = platform == SocialPlatform.Facebook
                    ? hasLinks ? _resolverFactory.CreatePrimaryRelink() : _resolverFactory.CreatePrimarySelector()
                    : hasLinks ? _resolverFactory.CreateSecondaryRelink() : _resolverFactory.CreateSecondarySelector();
                resolver.Show(AuthData, other, selected =>
                {
                    // Only a result carrying the other account's user id switches; null or the
                    // current account falls through to linking the id here.
                    if (selected != null && selected.UserId == other.UserId)
                    {
                        SwitchTo(other);
                    }
                    else
                    {
                        CreateLink(parameters, code, socialId);
                    }
                });
            };
            check.Start();
        }

        private void CreateLink(Dictionary<string, object> parameters, string code, string socialId)
        {
            var request = Post(UrlType.CreateLink, "createLink", parameters);
            request.Complete += r =>
            {
                // The local map changes only after the server confirms the link.
                AuthData.Links[code] = socialId;
                Save(AuthData);
            };
            request.Start();
        }

        private void SwitchTo(AuthData other)
        {
            var loading = _resolverFactory.CreateLoadingUi();
            loading.Show();
            // The switch request carries the current credentials, the device id and the target
            // account's credentials.
            var parameters = Credentials(AuthData);
            parameters["odin"] = _odinProvider.GetOdin();
            parameters["targetUserId"] = other.UserId;
            parameters["targetAuthKey"] = other.AuthKey;
            var request = Post(UrlType.Switch, "switch", parameters);
            request.Complete += r =>
            {
                // The other account is stored before the reload, so the restarted game runs as it.
                // On error only the loading view closes and the device keeps its account; Post has
                // also raised AuthFailed.
                Save(other);
                loading.Close();
                _reloader.ReloadApp();
            };
            request.Error += r => loading.Close();
            request.Start();
        }

        private HttpRequest Post(UrlType urlType, string name, Dictionary<string, object> parameters)
        {
            var request = new HttpRequest(urlType, name, "POST");
            foreach (var parameter in parameters)
            {
                request.Params[parameter.Key] = parameter.Value;
            }
            // Every request built here reports failure through AuthFailed, in addition to any
            // Error handler the caller adds.
            request.Error += r =>
            {
                if (AuthFailed != null)
                {
                    AuthFailed(r);
                }
            };
            return request;
        }

        private Dictionary<string, object> LinkParams(SocialPlatform platform, string code, string socialId)
        {
            var parameters = Credentials(AuthData);
            parameters["code"] = code;
            parameters["socialId"] = socialId;
            var token = _social.GetAccessToken(platform);
            // A missing access token is sent as a null token rather than left out.
            parameters["token"] = token != null ? token.ToString() : null;
            return parameters;
        }

        private static Dictionary<string, object> Credentials(AuthData data)
        {
            // A new dictionary on each call lets callers add keys without affecting other
            // requests.
            return new Dictionary<string, object> { { "userId", data.UserId }, { "authKey", data.AuthKey } };
        }

        private void Save(AuthData data)
        {
            AuthData = data;
            PlayerPrefs.SetString(PrefsKey, JsonWriter.Serialize(data));
            PlayerPrefs.Save();
            if (AuthDataSaved != null)
            {
                AuthDataSaved();
            }
        }

        private static AuthData Load()
        {
            string json = PlayerPrefs.GetString(PrefsKey, null);
            if (string.IsNullOrEmpty(json))
            {
                return null;
            }
            var data = JsonReader.Deserialize<AuthData>(json);
            // Stored JSON without links gets an empty map, so CreateLink can add to it.
            if (data != null && data.Links == null)
            {
                data.Links = new Dictionary<string, string>();
            }
            return data;
        }

        private static string GetString(Dictionary<string, object> body, string key)
        {
            object value;
            // Any non-null value becomes text, so a numeric userId comes back as its digits; a
            // missing key or body gives null.
            return body != null && body.TryGetValue(key, out value) && value != null ? value.ToString() : null;
        }

        private static Dictionary<string, string> GetLinks(Dictionary<string, object> body)
        {
            var links = new Dictionary<string, string>();
            object value;
            // A links value that is not a JSON object counts as absent. Null ids are kept as null
            // entries.
            var map = body != null && body.TryGetValue("links", out value) ? value as Dictionary<string, object> : null;
            if (map != null)
            {
                foreach (var pair in map)
                {
                    links[pair.Key] = pair.Value != null ? pair.Value.ToString() : null;
                }
            }
            return links;
        }
    }
}
