/*
 * Stands in for the Google Play Games plugin (GooglePlayGames.PlayGamesPlatform). Nothing leaves
 * this machine: Authenticate signs in the one local player and answers success on the next frame;
 * achievement progress is kept in memory; the achievements UI shows nothing.
 */
using System;
using System.Collections.Generic;
using Plugins.Common;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        private const string LocalPlayerId = "g00000000000000000001";
        private const string LocalPlayerName = "Local Player";

        private static PlayGamesPlatform _instance;
        private readonly Dictionary<string, double> _progress = new Dictionary<string, double>();
        private bool _authenticated;

        public static bool DebugLogEnabled { get; set; }

        public static PlayGamesPlatform Instance
        {
            get { return _instance ?? (_instance = new PlayGamesPlatform()); }
        }

        public static PlayGamesPlatform Activate()
        {
            return Instance;
        }

        public void Authenticate(Action<bool> callback, bool silent)
        {
            _authenticated = true;
            if (callback != null)
            {
                StandIn.Later(() => callback(true));
            }
        }

        public bool IsAuthenticated()
        {
            return _authenticated;
        }

        public string GetUserId()
        {
            return _authenticated ? LocalPlayerId : "0";
        }

        public string GetUserDisplayName()
        {
            return _authenticated ? LocalPlayerName : string.Empty;
        }

        /// <summary>
        /// The local player has no account email.
        /// </summary>
        public string GetUserEmail()
        {
            return null;
        }

        public void SignOut()
        {
            _authenticated = false;
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            bool ok = _authenticated;
            if (ok)
            {
                double old;
                _progress[achievementID] = _progress.TryGetValue(achievementID, out old) ? Math.Max(old, progress) : progress;
            }
            if (callback != null)
            {
                StandIn.Later(() => callback(ok));
            }
        }

        public void ShowAchievementsUI()
        {
            StandIn.Log("PlayGames", "achievements UI (nothing to show here)");
        }
    }
}
