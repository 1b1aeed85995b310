/*
 * Something a loading screen can follow: how far it is (0..1) and what it is loading now.
 */
namespace Evtedor.Initialization
{
    public interface ILoadingQueue
    {
        float Progress { get; }

        string CurrentBundle { get; }
    }
}
