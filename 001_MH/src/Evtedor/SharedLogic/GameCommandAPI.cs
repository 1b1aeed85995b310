/*
 * Command API for the shared logic, which hands the base class the executor for named commands.
 */
using System;
using Elravan.Server;
using evtedor.slapi;
using UnityEngine;
using haxe.root;

namespace Evtedor.SharedLogic {
    public class GameCommandAPI : CommandAPI {
        public GameCommandAPI(Func<string, haxe.root.Array, object> executor, ProcessingQueue processing) : base(executor) {
        }
    }
}
