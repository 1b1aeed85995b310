/*
 * Declares a Haxe object that can produce an iterator over its elements.
 */
using System.Collections.Concurrent;

namespace haxe.lang {
	public interface Iterable : haxe.lang.IHxObject {
		haxe.lang.Iterator iterator();
	}
}
