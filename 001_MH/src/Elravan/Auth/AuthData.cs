/*
 * The player's game account as the device keeps it: user id, key, and the social ids linked to
 * the account, by link code.
 */
using System.Collections.Generic;
using JsonFx.Json;

namespace Elravan.Auth
{
    public class AuthData
    {
        public AuthData()
        {
            Links = new Dictionary<string, string>();
        }

        public AuthData(string userId, string authKey) : this()
        {
            UserId = userId;
            AuthKey = authKey;
        }

        [JsonName("userId")]
        public string UserId { get; set; }

        [JsonName("authKey")]
        public string AuthKey { get; set; }

        [JsonName("links")]
        public Dictionary<string, string> Links { get; set; }

        /// <summary>
        /// The social id linked under the code, or null.
        /// </summary>
        public string GetLink(string linkCode)
        {
            string socialId;
            return linkCode != null && Links != null && Links.TryGetValue(linkCode, out socialId) ? socialId : null;
        }
    }
}
