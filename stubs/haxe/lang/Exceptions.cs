// Stand-in for the Haxe C# runtime (haxe.lang.Exceptions): the exception being handled, per thread.
using System;

namespace haxe.lang {
	public static class Exceptions {
		[ThreadStatic]
		public static Exception exception;
	}
}
