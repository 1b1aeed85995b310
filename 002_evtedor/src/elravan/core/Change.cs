/*
 * Defines the kinds of state change a command run can record, as index-tagged values that carry an
 * ordered parameter array. Each static factory picks a fixed index and packs its arguments in a
 * fixed order, and DataStorage reads them back by position when it describes or undoes changes.
 */
#pragma warning disable 109


namespace elravan.core {
	public class Change : global::haxe.lang.ParamEnum {
		public Change(int index, object[] @params) : base(index, @params) {}
		
		/// <summary>
		/// Entry i names the constructor with index i, so getTag turns an index into its name. The
		/// order must match the indexes the factories below pass.
		/// </summary>
		public static readonly string[] __hx_constructs = new string[]{"Set", "Delete", "UseService", "CreateService", "Stat", "ClientEvent"};
		
		
		/// <summary>
		/// The parameters are stored as path, new value, old value. DataStorage.rollback restores
		/// position 2 and describes position 1, so reordering them breaks both.
		/// </summary>
		public static global::elravan.core.Change Set(global::haxe.root.Array path, object newValue, object oldValue) {
			return new global::elravan.core.Change(0, new object[]{((global::haxe.root.Array) (path) ), ((object) (newValue) ), ((object) (oldValue) )});
		}
		
		
		public static global::elravan.core.Change Delete(global::haxe.root.Array path, object oldValue) {
			return new global::elravan.core.Change(1, new object[]{((global::haxe.root.Array) (path) ), ((object) (oldValue) )});
		}
		
		
		public static global::elravan.core.Change UseService(string id) {
			return new global::elravan.core.Change(2, new object[]{((string) (id) )});
		}
		
		
		public static global::elravan.core.Change CreateService(string type, string ownerType, string ownerId, object @params) {
			return new global::elravan.core.Change(3, new object[]{((string) (type) ), ((string) (ownerType) ), ((string) (ownerId) ), ((object) (@params) )});
		}
		
		
		public static global::elravan.core.Change Stat(object data) {
			return new global::elravan.core.Change(4, new object[]{((object) (data) )});
		}
		
		
		public static global::elravan.core.Change ClientEvent(object @event) {
			return new global::elravan.core.Change(5, new object[]{((object) (@event) )});
		}
		
		
		public override string getTag() {
			return __hx_constructs[index];
		}
	}
}


#pragma warning restore 109
