/*
 * Holds one side of a link conflict: its platform, its auth data and the private info fetched for
 * it from the server.
 */
using Elravan.Auth;
using Elravan.Social;
using Evtedor.Server;

namespace Evtedor.Auth
{
    public class ConflictResolverPlayerData
    {
        public SocialPlatform Platform { get; set; }
        public AuthData AuthData { get; set; }
        public PrivateInfoResult InfoData { get; set; }
    }
}
