/*
 * Keeps one region's state: an optional definition id, an optional new-flag and a missions
 * dictionary that must be present. The constructor builds the state from a dynamic object.
 * Dispatch then applies replayed changes, either setting a scalar and raising its event, or for
 * missions either replacing the whole dictionary or passing a deeper path into the dictionary's
 * own Dispatch.
 */
namespace evtedor.slapi.stateTypes {
	/// <summary>
	/// An open region: its definition id, the current mission id of each mission type, and whether
	/// the player has yet to see it.
	/// </summary>
	public class RegionState : global::elravan.clientapi.IDispatcher {
		/// <summary>
		/// An absent defId stays null and an absent isNew stays false. Missions is read without a
		/// hasField check and handed to the dictionary together with a Func&lt;string,string&gt;
		/// and a Func&lt;object,string&gt;.
		/// </summary>
		public RegionState(object value) {
			if (global::haxe.root.Reflect.hasField(value, "defId")) {
				this._defId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "defId", 1461859584, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "isNew")) {
				this._isNew = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "isNew", 1095891606, true));
			}
			
			this._missions = new global::elravan.clientapi.DispatchingDictionary<string, string, string>(((global::System.Func<string, string>) (new global::evtedor.slapi.stateTypes.RegionState_new_521__Fun_0().Delegate) ), ((global::System.Func<object, string>) (new global::evtedor.slapi.stateTypes.RegionState_new_521__Fun().Delegate) ), global::haxe.lang.Runtime.getField(value, "missions", 1621328551, true));
		}
		
		
		/// <summary>
		/// missionsChanged fires only when the whole dictionary is replaced, not when a deeper
		/// change is routed into it.
		/// </summary>
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, string, string>> missionsChanged;
		
		public event global::System.Action<bool> isNewChanged;
		
		public event global::System.Action<string> defIdChanged;
		
		
		public global::elravan.clientapi.DispatchingDictionary<string, string, string> missions {
			get {
				return this._get_missions();
			}
		}
		
		
		public bool isNew {
			get {
				return this._get_isNew();
			}
		}
		
		
		public string defId {
			get {
				return this._get_defId();
			}
		}
		
		
		protected string _get_defId() {
			return this._defId;
		}
		
		
		protected bool _get_isNew() {
			return this._isNew;
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, string, string> _get_missions() {
			return this._missions;
		}
		
		
		/// <summary>
		/// Applies one replayed change; the top of path is the field name at this level. A change
		/// with more segments goes on to the field's own dispatcher. An unknown name is pushed back
		/// and false returned, so that the caller's stack is as it was.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			string key = path.Pop();
			// Computed after the pop, so a path of just "missions" means a whole replacement,
			// while anything below it means a change inside the dictionary.
			bool hasNext = path.Count > 0;
			switch (key) {
				case "defId":
				{
					if ( ! (hasNext) ) {
						this._defId = ( value == null ) ? null : global::haxe.lang.Runtime.toString(value);
						global::System.Action<string> defIdChanged = this.defIdChanged;
						if (( defIdChanged != null )) {
							defIdChanged(this._defId);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: defId");
					}
					
					break;
				}
				
				
				case "isNew":
				{
					if ( ! (hasNext) ) {
						this._isNew = global::haxe.lang.Runtime.toBool(value);
						global::System.Action<bool> isNewChanged = this.isNewChanged;
						if (( isNewChanged != null )) {
							isNewChanged(this._isNew);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: isNew");
					}
					
					break;
				}
				
				
				case "missions":
				{
					if ( ! (hasNext) ) {
						// A replacement builds a fresh dictionary in the same shape as the
						// constructor does. Anyone holding the old instance keeps its old contents
						// and must take the new one from missionsChanged.
						this._missions = new global::elravan.clientapi.DispatchingDictionary<string, string, string>(((global::System.Func<string, string>) (new global::evtedor.slapi.stateTypes.RegionState_Dispatch_521__Fun_0().Delegate) ), ((global::System.Func<object, string>) (new global::evtedor.slapi.stateTypes.RegionState_Dispatch_521__Fun().Delegate) ), value);
						global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, string, string>> missionsChanged = this.missionsChanged;
						if (( missionsChanged != null )) {
							missionsChanged(this._missions);
						}
						
					}
					else {
						// A path with more segments below missions goes to the current dictionary,
						// and its result is returned unchanged, so a segment the dictionary
						// rejects yields false from here too. No event of this class fires for it.
						return this.missions.Dispatch(path, value);
					}
					
					break;
				}
				
				
				default:
				{
					path.Push(key);
					return false;
				}
				
			}
			
			return true;
		}
		
		
		protected string _defId;
		
		protected bool _isNew;
		
		/// <summary>
		/// Replaced rather than mutated by a whole-value change, so a reference a caller got from
		/// missions can go out of date.
		/// </summary>
		protected global::elravan.clientapi.DispatchingDictionary<string, string, string> _missions;
		
	}
}
