/*
 * Declares the Haxe iteration protocol: hasNext reports whether next can return another element.
 */
using System.Collections.Concurrent;

namespace haxe.lang {
	public interface Iterator : haxe.lang.IHxObject {
		bool hasNext();
		object next();
	}
}
