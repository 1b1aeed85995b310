/*
 * Restarts the game, when the account it runs has changed.
 */
namespace Elravan.Auth
{
    public interface IAppReloader
    {
        void ReloadApp();
    }
}
