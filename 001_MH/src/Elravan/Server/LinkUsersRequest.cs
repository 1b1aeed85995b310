/*
 * Asks which game users the given social ids belong to. The request maps each link code to its
 * social ids; PlayerInfos maps each link code to the found social id -> game user id pairs, from
 * the response's playerInfos.
 */
using System.Collections.Generic;
using JsonFx.Json;

namespace Elravan.Server
{
    public class LinkUsersRequest : HttpRequest
    {
        public LinkUsersRequest(Dictionary<string, List<string>> users) : base(UrlType.LinkUsers, "linkUsers", "POST")
        {
            Params["users"] = users;
        }

        public Dictionary<string, Dictionary<string, string>> PlayerInfos { get; private set; }

        protected override bool ParseResponse()
        {
            object infos;
            if (JsonBody == null || !JsonBody.TryGetValue("playerInfos", out infos))
            {
                return false;
            }
            PlayerInfos = JsonReader.CoerceType<Dictionary<string, Dictionary<string, string>>>(infos);
            return PlayerInfos != null;
        }
    }
}
