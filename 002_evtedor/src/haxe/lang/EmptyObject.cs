/*
 * Declares an enum whose only value is EMPTY, a single distinguishable constant.
 */
using System.Collections.Concurrent;

namespace haxe.lang {
	public enum EmptyObject {
		EMPTY,
	}
}
