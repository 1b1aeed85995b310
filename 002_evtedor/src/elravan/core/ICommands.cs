/*
 * Declares running a command chosen by name, taking a Haxe Array of arguments and returning an
 * object.
 */
using System;
using System.Collections.Concurrent;

namespace elravan.core {
	public interface ICommands {
		object execute(string name, global::haxe.root.Array args);
	}
}
