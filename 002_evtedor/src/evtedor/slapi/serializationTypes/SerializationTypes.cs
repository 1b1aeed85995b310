namespace evtedor.slapi.serializationTypes {
	/// <summary>
	/// The client's shared-logic bridge imports this namespace but uses nothing from it. This empty
	/// class only makes the namespace exist.
	/// </summary>
	public static class SerializationTypes {
	}
}
