/*
 * Declares an internal class holding only an empty public constructor.
 */
using System.Collections.Concurrent;
using haxe.lang;

internal class d {
	public d() {
	}
}
