/*
 * The player's account on this device. Auth makes sure the device has an account (registering it
 * the first time) and, with requestAuthLinks, reads the account's social links from the server; it
 * ends with Authorized, or AuthFailed with the failed request. AuthDataSaved fires whenever the
 * stored account changes. Clear forgets the stored account.
 */
using System;
using Elravan.Server;

namespace Elravan.Auth
{
    public interface IAuthManager : IDisposable
    {
        AuthData AuthData { get; }

        event Action AuthDataSaved;
        event Action Authorized;
        event Action<HttpRequest> AuthFailed;

        void Auth(bool requestAuthLinks);

        void Clear();
    }
}
