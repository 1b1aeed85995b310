/*
 * Asks the player which account to keep when a social id is already linked to another account:
 * onResolved gets the chosen one, current or other.
 */
using System;

namespace Elravan.Auth
{
    public interface ILinkConflictResolver
    {
        void Show(AuthData current, AuthData other, Action<AuthData> onResolved);
    }
}
