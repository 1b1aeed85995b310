/*
 * A task whose failure came from the game server, with the server's error kind.
 */
namespace Elravan.Server
{
    public interface IServerErrorProvider
    {
        ServerError ServerError { get; }
    }
}
