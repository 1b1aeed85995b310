/*
 * The error kinds the game server answers with, by name, in a response's error.code.
 */
namespace Elravan.Server
{
    public enum ServerError
    {
        UnknownError,
        ReloadApp,
        OldClient,
        PlayerNotFound,
        ServerStateError,
        OutdatedDefData,
        IncompatibleDefData,
        ClientGameDataNeedSync,
        ServerGameDataNeedSync,
        UserAuthError,
        WrongHashValue,
        FrameHashError,
        InvalidCredentials,
        InvalidSession,
        Error
    }
}
