/*
 * Gives the device's own id, under which the game server registers it.
 */
namespace Elravan.Auth
{
    public interface IOdinProvider
    {
        string GetOdin();
    }
}
