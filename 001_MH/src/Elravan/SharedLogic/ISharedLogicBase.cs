/*
 * The shared game logic as the client uses it: its commands, queries, definitions and state, the
 * server-synced clock it runs on, and the calls that load definitions and state.
 */
using System;
using Elravan.Common;

namespace Elravan.SharedLogic
{
    public interface ISharedLogicBase<TCommandAPI, TQueryAPI, TDefData, TGameData>
    {
        event Action<TGameData> DataInited;

        TCommandAPI Commands { get; }

        TQueryAPI Queries { get; }

        TDefData Defs { get; }

        TGameData Data { get; }

        TimeProvider TimeProvider { get; }

        void SetDefs(string defs, string[] groups);

        void Init(string stateJson, string servicesJson);

        string GetBuildId();
    }
}
