// Stand-in for the Haxe C# runtime (haxe.root.StringBuf): a string builder.
using System.Text;

namespace haxe.root {
	public class StringBuf {
		public StringBuilder b = new StringBuilder();

		public override string ToString() {
			return b.ToString();
		}
	}
}
