// Stand-in for the Haxe C# runtime (haxe.lang.ParamEnum): an enum constructor with arguments.
using System.Text;

namespace haxe.lang {
	public class ParamEnum : Enum {
		public readonly object[] @params;

		public ParamEnum(int index, object[] @params) : base(index) {
			this.@params = @params;
		}

		public override string ToString() {
			if (@params == null || @params.Length == 0) {
				return getTag();
			}
			StringBuilder sb = new StringBuilder(getTag()).Append('(');
			for (int i = 0; i < @params.Length; i++) {
				if (i > 0) {
					sb.Append(',');
				}
				sb.Append(global::haxe.root.Std.@string(@params[i]));
			}
			return sb.Append(')').ToString();
		}
	}
}
