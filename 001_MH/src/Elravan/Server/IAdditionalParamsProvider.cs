/*
 * Gives the extra parameters that a request sends for the given arguments.
 */
using System.Collections.Generic;

namespace Elravan.Server
{
    public interface IAdditionalParamsProvider
    {
        Dictionary<string, string> GetParams(params object[] args);
    }
}
