#pragma warning disable 109


namespace elravan.core {
	/// <summary>
	/// Hash of a command's change description, sent with the command so the server can compare it
	/// with its own replay. It is the Haxe field-name hash of the text.
	/// </summary>
	public sealed class Utils {
		
		public Utils() {
		}
		
		
		public static int hash(string s) {
			unchecked {
				return global::haxe.lang.FieldLookup.hash(s);
			}
		}
	}
}


#pragma warning restore 109
