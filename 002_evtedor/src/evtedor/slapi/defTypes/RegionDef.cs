/*
 * Copies one region's four fields from a dynamic object in the constructor and exposes them as
 * read-only properties, each read through a protected getter.
 */
namespace evtedor.slapi.defTypes {
	/// <summary>
	/// A region of the map: its name, the story shown when it unlocks, its asset bundle, and whether
	/// it is open to play.
	/// </summary>
	public class RegionDef {
		public RegionDef(object value) {
			this._bundleName = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "bundleName", 1623358189, true));
			this._name = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "name", 1224700491, true));
			// Only the story id is optional. When its key is absent the field stays null, so a
			// region without a story id reports null.
			if (global::haxe.root.Reflect.hasField(value, "unlockStoryId")) {
				this._unlockStoryId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "unlockStoryId", 1826037964, true));
			}
			
			// Read without a presence check, like bundleName and name, and converted with toBool.
			this._unlocked = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "unlocked", 1544434723, true));
		}
		
		
		public bool unlocked {
			get {
				return this._get_unlocked();
			}
		}
		
		
		public string unlockStoryId {
			get {
				return this._get_unlockStoryId();
			}
		}
		
		
		public string name {
			get {
				return this._get_name();
			}
		}
		
		
		public string bundleName {
			get {
				return this._get_bundleName();
			}
		}
		
		
		protected string _get_bundleName() {
			return this._bundleName;
		}
		
		
		protected string _get_name() {
			return this._name;
		}
		
		
		protected string _get_unlockStoryId() {
			return this._unlockStoryId;
		}
		
		
		/// <summary>
		/// Not virtual, so a subclass can hide this method, but the unlocked property will still
		/// call this one.
		/// </summary>
		protected bool _get_unlocked() {
			return this._unlocked;
		}
		
		
		protected string _bundleName;
		
		protected string _name;
		
		protected string _unlockStoryId;
		
		protected bool _unlocked;
		
	}
}
