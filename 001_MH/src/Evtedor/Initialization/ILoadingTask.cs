/*
 * One step of a loading queue: its share of the whole (Weight), how far it is (Progress, 0..1, or
 * -1 when it can't tell), the text to show meanwhile, and, after it failed, the message and the
 * short code shown to the player.
 */
using Elravan.Common;

namespace Evtedor.Initialization
{
    public interface ILoadingTask : ITask<ILoadingTask>
    {
        int Weight { get; }

        float Progress { get; }

        string LoadingText { get; }

        string ErrorMsg { get; }

        string ErrorCode { get; }
    }
}
