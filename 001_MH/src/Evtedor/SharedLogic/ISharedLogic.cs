/*
 * The game's shared logic as the client sees it: the framework's shared-logic surface over the
 * game's commands, queries, definitions and state, and its handling of server services; it tells
 * when a command has run.
 */
using Elravan.SharedLogic;
using evtedor.slapi;
using evtedor.slapi.defTypes;
using evtedor.slapi.stateTypes;

namespace Evtedor.SharedLogic
{
	public interface ISharedLogic : ISharedLogicBase<GameCommandAPI, QueryAPI, DefData, GameData>, IServices
	{
		/// <summary>
		/// Raised after every command has run and its changes reached Data.
		/// </summary>
		event System.Action CommandExecuted;
	}
}
