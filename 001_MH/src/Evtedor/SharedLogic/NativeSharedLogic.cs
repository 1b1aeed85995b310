/*
 * Adapts the shared game logic runtime to the client. The overrides supply the context, command,
 * query, definition and state objects that the base class works with. They also route state
 * changes to Data.Dispatch and read the last command id from the game state. After each executed
 * command it raises CommandExecuted. Commands built here call back into Execute, so every command
 * passes through this class.
 */
using System;
using System.Collections.Generic;
using haxe.lang;
using haxe.root;
using elravan.core;
using Elravan.Common;
using Elravan.Server;
using Elravan.SharedLogic;
using evtedor;
using evtedor.slapi;
using evtedor.slapi.defTypes;
using evtedor.slapi.serializationTypes;
using evtedor.slapi.stateTypes;
using Evtedor.Debugging;
using UnityEngine;

namespace Evtedor.SharedLogic {
    class NativeSharedLogic : NativeSharedLogicBase<evtedor.Context, GameCommandAPI, QueryAPI, DefData, GameData>, ISharedLogic {
        public NativeSharedLogic(string defs, TimeProvider _timeProvider, ProcessingQueue processingQueue) : base(defs, _timeProvider, processingQueue) {
			// Runs after the base constructor, so _context and _defData must already be set by
			// then. This line hands the definitions to the context.
			_context.setDefs(_defData);
        }

        public event Action CommandExecuted;

        public override void UseServiceResult(string id) {
            Commands.UseServiceResult(id);
        }

        public override void StoreServices() {
            Commands.StoreServices();
        }

        protected override void DispatchChange(Stack<string> path, object value) {
            Data.Dispatch(path, value);
        }

        protected override int LastCommandId {
            get { return Data.self.options.lastCommandId;}
        }
        
        protected override object Execute(String name, haxe.root.Array args) {
            return base.Execute(name, args); 
        }

        /// <summary>
        /// Listeners are checked for null because the event may have no subscribers.
        /// </summary>
        protected override void AfterExecute() {
            if (CommandExecuted != null) {
                CommandExecuted();
            }
        }

        protected override void ProcessClientEvent(object data) {
            // The cast throws if data is not a haxe Enum. The switch has only a default branch, so
            // every client event is logged as unknown.
            var clientEvent = (haxe.lang.Enum)data;
            switch (clientEvent.getTag()) {
                default:
                    Debug.LogWarning("Unknown client event " + clientEvent);
                    break;
            }
        }

        static Dictionary<string, int> cva;

        protected override evtedor.Context InitContext() {
            return new evtedor.Context(Tracer.SafeLog);
        }

        protected override GameCommandAPI InitCommands() {
			// Passing Execute makes every command call go through this class and then through the
			// base implementation.
			return new GameCommandAPI(Execute, _processingQueue);
        }

		protected override QueryAPI InitQueries() {
            return new QueryAPI(new Queries(_context));
        }

        protected override DefData InitDefs() {
            return new DefData(_defData);
        }

        protected override GameData InitGameData(object stateData) {
            return new GameData(stateData);
        }

        public override void Dispose() {
            base.Dispose();
        }
    }
}
