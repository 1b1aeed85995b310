/*
 * Stands in for the Facebook SDK 6.x (global FB), in the form the game calls it (Logout takes a
 * callback). Nothing leaves this machine: init succeeds, a login signs in the one local user with
 * the asked permissions granted as it answers, and Graph queries about that user are answered from
 * the sign-in (profile, permissions, and the friends below, who are the players of the game server
 * stand-in linked to Facebook). A request to recipients answers with a request id and those
 * recipients, as if sent; one with none, and feed posts, reach no one and answer cancelled. Answers
 * arrive at the start of the next frame, before the scripts' Update (where the game reads its
 * server's answers), as the device's messages to the game do. Each user's picture is a blank one
 * that the game server stand-in serves, at the CDN address the game is configured with. The session
 * is kept in the app's data folder, as the SDK keeps its token: a fresh app folder starts signed out.
 */
using System;
using System.Collections.Generic;
using System.IO;
using JsonFx.Json;
using Plugins.Common;
using UnityEngine;

public sealed class FB
{
    private const string LocalUserId = "100000000000001";
    private const string LocalUserName = "Local Player";

    /// <summary>The local user's friends: Facebook id and name (the server stand-in's data.json links fb_1001 to Anna).</summary>
    private static readonly string[][] Friends = { new[] { "fb_1001", "Anna" } };
    private static int _nextRequestId = 1;

    private static readonly List<string> _permissions = new List<string>();

    public static bool IsInitialized { get; private set; }
    public static bool IsLoggedIn { get { return File.Exists(SessionFile); } }
    public static string UserId { get { return IsLoggedIn ? LocalUserId : null; } }
    public static string AccessToken { get { return IsLoggedIn ? File.ReadAllText(SessionFile) : null; } }

    private static string SessionFile
    {
        get { return Path.Combine(Application.persistentDataPath, "fb_stand_in_session"); }
    }

    public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null, string authResponse = null)
    {
        IsInitialized = true;
        if (onInitComplete != null)
        {
            StandIn.Later(() => onInitComplete());
        }
    }

    public static void ActivateApp()
    {
        StandIn.Log("FB", "app activated");
    }

    public static void Login(string scope = "", FacebookDelegate callback = null)
    {
        if (!IsInitialized)
        {
            Answer(callback, null, "FB.Init has not been called");
            return;
        }
        // The session starts when the login dialog answers, as the SDK's does.
        StandIn.Later(() =>
        {
            if (!IsLoggedIn)
            {
                File.WriteAllText(SessionFile, Guid.NewGuid().ToString("N"));
            }
            Grant("public_profile");
            foreach (var permission in (scope ?? string.Empty).Split(','))
            {
                Grant(permission.Trim());
            }
            if (callback != null)
            {
                callback(new FBResult(JsonWriter.Serialize(new Dictionary<string, object>
                {
                    { "is_logged_in", true },
                    { "user_id", UserId },
                    { "access_token", AccessToken },
                    { "granted_permissions", _permissions.ToArray() }
                })));
            }
        });
    }

    public static void Logout(FacebookDelegate callback)
    {
        File.Delete(SessionFile);
        _permissions.Clear();
        Answer(callback, new Dictionary<string, object> { { "is_logged_in", false } }, null);
    }

    /// <summary>
    /// Answers "me" (the fields asked), "me/permissions" and "me/friends" for the signed-in user.
    /// </summary>
    public static void API(string query, HttpMethod method, FacebookDelegate callback = null, Dictionary<string, string> formData = null)
    {
        if (!IsLoggedIn)
        {
            Answer(callback, null, "Not logged in");
            return;
        }

        string path = query ?? string.Empty;
        string fields = string.Empty;
        int q = path.IndexOf('?');
        if (q >= 0)
        {
            foreach (var parameter in path.Substring(q + 1).Split('&'))
            {
                if (parameter.StartsWith("fields="))
                {
                    fields = parameter.Substring("fields=".Length);
                }
            }
            path = path.Substring(0, q);
        }
        path = path.Trim('/');

        switch (path)
        {
            case "me":
                var me = new Dictionary<string, object> { { "id", UserId } };
                foreach (var field in fields.Split(','))
                {
                    string name = field.Split('.')[0];
                    if (name == "name")
                    {
                        me["name"] = LocalUserName;
                    }
                    else if (name == "permissions")
                    {
                        me["permissions"] = PermissionList();
                    }
                    else if (name == "picture")
                    {
                        me["picture"] = Picture();
                    }
                    else if (name == "token_for_business")
                    {
                        me["token_for_business"] = "local-" + UserId;
                    }
                }
                Answer(callback, me, null);
                break;
            case "me/permissions":
                Answer(callback, PermissionList(), null);
                break;
            case "me/friends":
                var friends = new List<Dictionary<string, object>>();
                foreach (var friend in Friends)
                {
                    friends.Add(new Dictionary<string, object> { { "id", friend[0] }, { "name", friend[1] }, { "picture", Picture() } });
                }
                Answer(callback, new Dictionary<string, object> { { "data", friends } }, null);
                break;
            default:
                Answer(callback, null, "Unsupported Graph query: " + query);
                break;
        }
    }

    public static void AppRequest(string message, OGActionType actionType, string objectId, string[] to, string data = "", string title = "", FacebookDelegate callback = null)
    {
        StandIn.Log("FB", "app request " + actionType + " to " + string.Join(",", to ?? new string[0]));
        Answer(callback, RequestSent(to), null);
    }

    public static void AppRequest(string message, string[] to = null, List<object> filters = null, string[] excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate callback = null)
    {
        StandIn.Log("FB", "app request to " + string.Join(",", to ?? new string[0]));
        Answer(callback, RequestSent(to), null);
    }

    /// <summary>A request id and the recipients, or cancelled when there are none (no one is picked here).</summary>
    private static Dictionary<string, object> RequestSent(string[] to)
    {
        if (to == null || to.Length == 0)
        {
            return new Dictionary<string, object> { { "cancelled", true } };
        }
        return new Dictionary<string, object> { { "request", (_nextRequestId++).ToString() }, { "to", to } };
    }

    /// <summary>The blank picture of the game server stand-in (its CDN address, from the game's config).</summary>
    private static Dictionary<string, object> Picture()
    {
        var config = Type.GetType("Evtedor.Configuration.Config, MH").GetProperty("Instance").GetValue(null);
        string cdn = (string)config.GetType().GetProperty("CdnUrl").GetValue(config);
        return new Dictionary<string, object>
        {
            { "data", new Dictionary<string, object> { { "url", cdn + "pictures/blank.png" }, { "is_silhouette", false } } }
        };
    }

    public static void Feed(string toId = "", string link = "", string linkName = "", string linkCaption = "", string linkDescription = "", string picture = "", string mediaSource = "", string actionName = "", string actionLink = "", string reference = "", Dictionary<string, string[]> properties = null, FacebookDelegate callback = null)
    {
        StandIn.Log("FB", "feed post " + linkName + " (no one to reach)");
        Answer(callback, new Dictionary<string, object> { { "cancelled", true } }, null);
    }

    private static void Grant(string permission)
    {
        if (permission.Length > 0 && !_permissions.Contains(permission))
        {
            _permissions.Add(permission);
        }
    }

    private static Dictionary<string, object> PermissionList()
    {
        var data = new List<Dictionary<string, object>>();
        foreach (var permission in _permissions)
        {
            data.Add(new Dictionary<string, object> { { "permission", permission }, { "status", "granted" } });
        }
        return new Dictionary<string, object> { { "data", data } };
    }

    private static void Answer(FacebookDelegate callback, object body, string error)
    {
        if (callback == null)
        {
            return;
        }
        var text = body == null ? string.Empty : JsonWriter.Serialize(body);
        var result = new FBResult(text, error);
        StandIn.Later(() => callback(result));
    }

    public static class AppEvents
    {
        public static void LogEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            StandIn.Log("FB", "app event " + logEvent + (valueToSum.HasValue ? " " + valueToSum.Value : string.Empty));
        }

        public static void LogPurchase(float logPurchase, string currency = "USD", Dictionary<string, object> parameters = null)
        {
            StandIn.Log("FB", "purchase event " + logPurchase + " " + currency);
        }
    }
}
