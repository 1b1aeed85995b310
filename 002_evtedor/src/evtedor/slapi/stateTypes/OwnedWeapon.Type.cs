/*
 * Holds a typed copy of one owned weapon: an ItemState for its state and a DispatchingDictionary
 * of OwnedUpgrade values, both built from a dynamic object in the constructor. Dispatch either
 * replaces one of these children whole, raising stateChanged or upgradesChanged, or passes a
 * deeper change to the current child and returns the child's result. Deeper changes always go
 * through the current instance, so a child replaced by a whole-field change becomes the target of
 * every later nested change.
 */
namespace evtedor.slapi.stateTypes {
	/// <summary>
	/// A weapon the player owns: its delivery state and its upgrades keyed by upgrade type.
	/// </summary>
	public class OwnedWeapon : global::elravan.clientapi.IDispatcher {
		public OwnedWeapon(object value) {
			this._state = new global::evtedor.slapi.stateTypes.ItemState(global::haxe.lang.Runtime.getField(value, "state", 67859985, true));
			// The dictionary receives a string-to-string function and a factory that builds an
			// OwnedUpgrade from each dynamic value.
			this._upgrades = new global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.OwnedUpgrade, global::evtedor.slapi.stateTypes.OwnedUpgrade>(((global::System.Func<string, string>) (new global::evtedor.slapi.stateTypes.OwnedWeapon_new_521__Fun_0().Delegate) ), ((global::System.Func<object, global::evtedor.slapi.stateTypes.OwnedUpgrade>) (new global::evtedor.slapi.stateTypes.OwnedWeapon_new_521__Fun().Delegate) ), global::haxe.lang.Runtime.getField(value, "upgrades", 1749832791, true));
		}
		
		
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.OwnedUpgrade, global::evtedor.slapi.stateTypes.OwnedUpgrade>> upgradesChanged;
		
		public event global::System.Action<global::evtedor.slapi.stateTypes.ItemState> stateChanged;
		
		
		public global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.OwnedUpgrade, global::evtedor.slapi.stateTypes.OwnedUpgrade> upgrades {
			get {
				return this._get_upgrades();
			}
		}
		
		
		public global::evtedor.slapi.stateTypes.ItemState state {
			get {
				return this._get_state();
			}
		}
		
		
		protected global::evtedor.slapi.stateTypes.ItemState _get_state() {
			return this._state;
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.OwnedUpgrade, global::evtedor.slapi.stateTypes.OwnedUpgrade> _get_upgrades() {
			return this._upgrades;
		}
		
		
		/// <summary>
		/// Applies one replayed change; the top of path is the field name at this level. A change
		/// with more segments goes on to the field's own dispatcher. An unknown name is pushed back
		/// and false returned, so that the caller's stack is as it was.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			string key = path.Pop();
			bool hasNext = path.Count > 0;
			switch (key) {
				case "state":
				{
					if ( ! (hasNext) ) {
						// A null value stores null. A later change aimed inside state would then
						// call Dispatch on that null, so nested changes must only follow a
						// non-null state.
						this._state = ( value == null ) ? null : new global::evtedor.slapi.stateTypes.ItemState(value);
						global::System.Action<global::evtedor.slapi.stateTypes.ItemState> stateChanged = this.stateChanged;
						if (( stateChanged != null )) {
							stateChanged(this._state);
						}
						
					}
					else {
						// A nested change updates the existing ItemState in place, and that object
						// raises its own events; stateChanged is not raised here.
						return this.state.Dispatch(path, value);
					}
					
					break;
				}
				
				
				case "upgrades":
				{
					if ( ! (hasNext) ) {
						// A whole replacement builds a new dictionary from value, so earlier
						// references to upgrades no longer see changes. Listeners receive the new
						// dictionary through upgradesChanged.
						this._upgrades = new global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.OwnedUpgrade, global::evtedor.slapi.stateTypes.OwnedUpgrade>(((global::System.Func<string, string>) (new global::evtedor.slapi.stateTypes.OwnedWeapon_Dispatch_521__Fun_0().Delegate) ), ((global::System.Func<object, global::evtedor.slapi.stateTypes.OwnedUpgrade>) (new global::evtedor.slapi.stateTypes.OwnedWeapon_Dispatch_521__Fun().Delegate) ), value);
						global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.OwnedUpgrade, global::evtedor.slapi.stateTypes.OwnedUpgrade>> upgradesChanged = this.upgradesChanged;
						if (( upgradesChanged != null )) {
							upgradesChanged(this._upgrades);
						}
						
					}
					else {
						// A deeper path goes to the current dictionary, and its true or false
						// result is returned unchanged.
						return this.upgrades.Dispatch(path, value);
					}
					
					break;
				}
				
				
				default:
				{
					// The key goes back on the stack, so a false result leaves the path as the
					// caller passed it.
					path.Push(key);
					return false;
				}
				
			}
			
			return true;
		}
		
		
		protected global::evtedor.slapi.stateTypes.ItemState _state;
		
		protected global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.OwnedUpgrade, global::evtedor.slapi.stateTypes.OwnedUpgrade> _upgrades;
		
	}
}
