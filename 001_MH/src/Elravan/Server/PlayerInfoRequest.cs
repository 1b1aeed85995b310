/*
 * Reads the public info of several players, by game user id: PlayerInfos maps each id the server
 * knows to its info, as T, from the response's playerInfos.
 */
using System.Collections.Generic;
using JsonFx.Json;

namespace Elravan.Server
{
    public class PlayerInfoRequest<T> : HttpRequest where T : class
    {
        public PlayerInfoRequest(string[] userIds) : base(UrlType.PlayerInfo, "playerInfo", "POST")
        {
            Params["userIds"] = userIds;
        }

        public Dictionary<string, T> PlayerInfos { get; private set; }

        protected override bool ParseResponse()
        {
            object infos;
            if (JsonBody == null || !JsonBody.TryGetValue("playerInfos", out infos))
            {
                return false;
            }
            PlayerInfos = JsonReader.CoerceType<Dictionary<string, T>>(infos);
            return PlayerInfos != null;
        }
    }
}
