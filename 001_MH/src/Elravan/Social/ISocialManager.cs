/*
 * The game's social sign-in: per platform, login and logout, the signed-in user, friends,
 * invitations and requests, with events for each outcome. FriendsIdMap holds, per platform,
 * each friend's social id -> game user id.
 */
using System;
using System.Collections.Generic;

namespace Elravan.Social
{
    public interface ISocialManager
    {
        event Action Initialized;
        event Action<SocialPlatform> LoggedIn;
        event Action<SocialPlatform> LoggedOut;
        event Action<SocialPlatform> FriendsLoaded;
        event Action<SocialPlatform, object> FriendsInvited;

        Dictionary<SocialPlatform, Dictionary<string, string>> FriendsIdMap { get; }

        void Init();
        void Uninit();

        void Login(SocialPlatform platform, bool allowUiLogin = true);
        void Logout(SocialPlatform platform);
        void LoadFriends(SocialPlatform platform);
        void InviteFriends(SocialPlatform platform);

        bool IsLoggedIn(SocialPlatform platform);
        string GetId(SocialPlatform platform);
        string GetUserName(SocialPlatform platform);
        string GetUserEmail(SocialPlatform platform);
        string GetUserPicture(SocialPlatform platform);
        object GetAccessToken(SocialPlatform platform);
        IEnumerable<SocialUserData> GetFriendsData(SocialPlatform platform);

        void SendRequest(SocialPlatform platform, params object[] data);
    }
}
