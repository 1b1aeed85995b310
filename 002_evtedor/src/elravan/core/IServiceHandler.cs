/*
 * Declares a Haxe object that accepts a result given as a string id and a numeric time.
 */
using System.Collections.Concurrent;

namespace elravan.core {
	public interface IServiceHandler : haxe.lang.IHxObject {
		void useResult(string id, double time);
	}
}
