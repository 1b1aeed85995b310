/*
 * Two-value Haxe enum that marks a resource change as a spend, at index 0, or a receive, at index
 * 1.
 */
namespace evtedor.modules {
	public class ResourceChangeType : haxe.lang.Enum {
		
		public   ResourceChangeType(int index) : base(((int) (index) )) {
		}
		
		
		public static readonly string[] __hx_constructs = new string[]{"Spend", "Receive"};
		
		
		public static readonly evtedor.modules.ResourceChangeType Spend = new global::evtedor.modules.ResourceChangeType(((int) (0) ));
		
		public static readonly evtedor.modules.ResourceChangeType Receive = new global::evtedor.modules.ResourceChangeType(((int) (1) ));
		
		public override   string getTag() {
			// Index 0 gives "Spend" and 1 gives "Receive"; any other index is outside the array
			// and throws.
			return global::evtedor.modules.ResourceChangeType.__hx_constructs[((int) (this.index) )];
		}
		
		
	}
}
