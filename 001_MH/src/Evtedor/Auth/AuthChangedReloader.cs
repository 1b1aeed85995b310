/*
 * Implements IAppReloader by asking GameStateManager to reload the app, passing an auth-change
 * reason.
 */
using Elravan.Auth;

namespace Evtedor.Auth
{
    public class AuthChangedReloader : IAppReloader
    {
        public void ReloadApp()
        {
            GameStateManager.ReloadApp( "Auth data changed" );
        }
    }
}
