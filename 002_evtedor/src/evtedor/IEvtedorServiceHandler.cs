/*
 * Extends the service handler contract with a method that stores an untyped result object.
 */
using System.Collections.Concurrent;

namespace evtedor.services {
	public interface IEvtedorServiceHandler : haxe.lang.IHxObject, elravan.core.IServiceHandler {
		void storeResult(object result);
	}
}
