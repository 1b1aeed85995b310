/*
 * Declares dispatching an object along a stack of string path segments, returning a boolean.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Concurrent;

namespace elravan.clientapi {
	public interface IDispatcher {
		bool Dispatch(global::System.Collections.Generic.Stack<string> path, object @object);
	}
}
