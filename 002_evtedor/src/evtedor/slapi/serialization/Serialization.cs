namespace evtedor.slapi.serialization {
	/// <summary>
	/// The def types import this namespace but use nothing from it: they read their data through
	/// haxe.lang.Runtime. This empty class only makes the namespace exist.
	/// </summary>
	public static class Serialization {
	}
}
