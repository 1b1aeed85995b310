// Stand-in for the Haxe C# runtime (haxe.lang.Enum): the base of generated enums; a constructor
// is known by its index and named by getTag.
namespace haxe.lang {
	public class Enum {
		public readonly int index;

		public Enum(int index) {
			this.index = index;
		}

		public virtual string getTag() {
			return index.ToString();
		}

		public override string ToString() {
			return getTag();
		}
	}
}
