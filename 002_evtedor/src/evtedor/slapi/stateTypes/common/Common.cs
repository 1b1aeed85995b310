namespace evtedor.slapi.stateTypes.common {
	/// <summary>
	/// The client imports this namespace but uses nothing from it. This empty class only makes the
	/// namespace exist.
	/// </summary>
	public static class Common {
	}
}
