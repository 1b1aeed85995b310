/*
 * A request that the processing queue sends in its turn. Response is the server's JSON answer;
 * Result is the error of a failed one, a server error or, when no answer came, UnknownError with
 * the transfer's error code.
 */
using System.Collections.Generic;
using Elravan.Common;

namespace Elravan.Server
{
    public interface IProcessingTask : ITask<IProcessingTask>
    {
        Dictionary<string, object> Response { get; }

        ServerResult Result { get; }
    }
}
