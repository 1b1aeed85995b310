/*
 * Something that runs work frame by frame and can be held: Pause(true) holds it until
 * Pause(false).
 */
namespace Elravan.Common
{
    public interface ITickScheduler
    {
        void Pause(bool pause);
    }
}
