/*
 * Holds a player's offer state, built once from a loosely typed object and then kept current by
 * replayed changes. The constructor reads five fields from that object: four become
 * DispatchingDictionary instances, and one is a bool. After construction, Dispatch routes each
 * change by the top segment of its path. A change that ends at this level replaces the whole field
 * and raises that field's event. A deeper change goes on to the field's own dictionary and raises
 * nothing here.
 */
namespace evtedor.slapi.stateTypes {
	/// <summary>
	/// The player's offers: accepted and current ones by offer id, the offers of this session by
	/// type, the offer definitions by type, and whether offers are locked.
	/// </summary>
	public class PlayerOffers : global::elravan.clientapi.IDispatcher {
		/// <summary>
		/// Builds each dictionary from a string-to-string function, a conversion function from
		/// object to the stored value type, and the raw field fetched by name. Construction never
		/// raises any of the change events.
		/// </summary>
		public PlayerOffers(object value) {
			// The Fun_8 and Fun_7 delegates used here are separate types from the Dispatch_521
			// delegates that Dispatch uses when it rebuilds the same field.
			this._acceptedOffers = new global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.OfferState, global::evtedor.slapi.stateTypes.OfferState>(((global::System.Func<string, string>) (new global::evtedor.slapi.stateTypes.PlayerOffers_new_521__Fun_8().Delegate) ), ((global::System.Func<object, global::evtedor.slapi.stateTypes.OfferState>) (new global::evtedor.slapi.stateTypes.PlayerOffers_new_521__Fun_7().Delegate) ), global::haxe.lang.Runtime.getField(value, "acceptedOffers", 468696094, true));
			this._currentOffers = new global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.OfferState, global::evtedor.slapi.stateTypes.OfferState>(((global::System.Func<string, string>) (new global::evtedor.slapi.stateTypes.PlayerOffers_new_521__Fun_6().Delegate) ), ((global::System.Func<object, global::evtedor.slapi.stateTypes.OfferState>) (new global::evtedor.slapi.stateTypes.PlayerOffers_new_521__Fun_5().Delegate) ), global::haxe.lang.Runtime.getField(value, "currentOffers", 1133610096, true));
			// Only locked is guarded by a presence check, so an input without it leaves _locked at
			// the bool default, false. The other four fields are fetched without such a check.
			if (global::haxe.root.Reflect.hasField(value, "locked")) {
				this._locked = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "locked", 1506215178, true));
			}
			
			// The outer values are themselves dictionaries of DefData_OfferDef, so Fun_1 converts
			// each raw outer value into a whole inner DispatchingDictionary.
			this._offerDefsByType = new global::elravan.clientapi.DispatchingDictionary<string, global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.commonTypes.DefData_OfferDef, global::evtedor.slapi.commonTypes.DefData_OfferDef>, global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.commonTypes.DefData_OfferDef, global::evtedor.slapi.commonTypes.DefData_OfferDef>>(((global::System.Func<string, string>) (new global::evtedor.slapi.stateTypes.PlayerOffers_new_521__Fun_4().Delegate) ), ((global::System.Func<object, global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.commonTypes.DefData_OfferDef, global::evtedor.slapi.commonTypes.DefData_OfferDef>>) (new global::evtedor.slapi.stateTypes.PlayerOffers_new_521__Fun_1().Delegate) ), global::haxe.lang.Runtime.getField(value, "offerDefsByType", 1419622043, true));
			// Unlike the other offer dictionaries, each value here is an array of OfferState,
			// converted as a whole by the Fun delegate.
			this._sessionOffers = new global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.OfferState[], global::evtedor.slapi.stateTypes.OfferState[]>(((global::System.Func<string, string>) (new global::evtedor.slapi.stateTypes.PlayerOffers_new_521__Fun_0().Delegate) ), ((global::System.Func<object, global::evtedor.slapi.stateTypes.OfferState[]>) (new global::evtedor.slapi.stateTypes.PlayerOffers_new_521__Fun().Delegate) ), global::haxe.lang.Runtime.getField(value, "sessionOffers", 1346548557, true));
		}
		
		
		/// <summary>
		/// Each event fires only from Dispatch, and only when a change ends at its field, with the
		/// newly built value. Changes forwarded into a field's dictionary do not raise these
		/// events.
		/// </summary>
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.OfferState[], global::evtedor.slapi.stateTypes.OfferState[]>> sessionOffersChanged;
		
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.commonTypes.DefData_OfferDef, global::evtedor.slapi.commonTypes.DefData_OfferDef>, global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.commonTypes.DefData_OfferDef, global::evtedor.slapi.commonTypes.DefData_OfferDef>>> offerDefsByTypeChanged;
		
		public event global::System.Action<bool> lockedChanged;
		
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.OfferState, global::evtedor.slapi.stateTypes.OfferState>> currentOffersChanged;
		
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.OfferState, global::evtedor.slapi.stateTypes.OfferState>> acceptedOffersChanged;
		
		
		/// <summary>
		/// Every public property returns the field object currently held. A reference read earlier
		/// still points to the old dictionary after Dispatch replaces the field.
		/// </summary>
		public global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.OfferState[], global::evtedor.slapi.stateTypes.OfferState[]> sessionOffers {
			get {
				return this._get_sessionOffers();
			}
		}
		
		
		public global::elravan.clientapi.DispatchingDictionary<string, global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.commonTypes.DefData_OfferDef, global::evtedor.slapi.commonTypes.DefData_OfferDef>, global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.commonTypes.DefData_OfferDef, global::evtedor.slapi.commonTypes.DefData_OfferDef>> offerDefsByType {
			get {
				return this._get_offerDefsByType();
			}
		}
		
		
		public bool locked {
			get {
				return this._get_locked();
			}
		}
		
		
		public global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.OfferState, global::evtedor.slapi.stateTypes.OfferState> currentOffers {
			get {
				return this._get_currentOffers();
			}
		}
		
		
		public global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.OfferState, global::evtedor.slapi.stateTypes.OfferState> acceptedOffers {
			get {
				return this._get_acceptedOffers();
			}
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.OfferState, global::evtedor.slapi.stateTypes.OfferState> _get_acceptedOffers() {
			return this._acceptedOffers;
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.OfferState, global::evtedor.slapi.stateTypes.OfferState> _get_currentOffers() {
			return this._currentOffers;
		}
		
		
		protected bool _get_locked() {
			return this._locked;
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.commonTypes.DefData_OfferDef, global::evtedor.slapi.commonTypes.DefData_OfferDef>, global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.commonTypes.DefData_OfferDef, global::evtedor.slapi.commonTypes.DefData_OfferDef>> _get_offerDefsByType() {
			return this._offerDefsByType;
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.OfferState[], global::evtedor.slapi.stateTypes.OfferState[]> _get_sessionOffers() {
			return this._sessionOffers;
		}
		
		
		/// <summary>
		/// Applies one replayed change; the top of path is the field name at this level. A change
		/// with more segments goes on to the field's own dispatcher. An unknown name is pushed back
		/// and false returned, so that the caller's stack is as it was.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			// On an empty stack, Pop throws InvalidOperationException. After the pop, the
			// remaining count tells whether this level is the last segment of the path.
			string key = path.Pop();
			bool hasNext = path.Count > 0;
			switch (key) {
				case "acceptedOffers":
				{
					// Example: path ["acceptedOffers"] rebuilds the whole dictionary from value.
					// Path ["acceptedOffers", id], with acceptedOffers on top, leaves id on the
					// stack and forwards it.
					if ( ! (hasNext) ) {
						this._acceptedOffers = new global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.OfferState, global::evtedor.slapi.stateTypes.OfferState>(((global::System.Func<string, string>) (new global::evtedor.slapi.stateTypes.PlayerOffers_Dispatch_521__Fun_8().Delegate) ), ((global::System.Func<object, global::evtedor.slapi.stateTypes.OfferState>) (new global::evtedor.slapi.stateTypes.PlayerOffers_Dispatch_521__Fun_7().Delegate) ), value);
						// The handler list is copied to a local before the null check, so the
						// delegate that is invoked is the one that was checked. The field is
						// assigned first, so a handler that reads acceptedOffers sees the new
						// dictionary too.
						global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.OfferState, global::evtedor.slapi.stateTypes.OfferState>> acceptedOffersChanged = this.acceptedOffersChanged;
						if (( acceptedOffersChanged != null )) {
							acceptedOffersChanged(this._acceptedOffers);
						}
						
					}
					else {
						// The nested result is returned as is, and acceptedOffersChanged is not
						// raised for entry-level changes.
						return this.acceptedOffers.Dispatch(path, value);
					}
					
					break;
				}
				
				
				case "currentOffers":
				{
					if ( ! (hasNext) ) {
						// The full replacement mirrors acceptedOffers, using its own Dispatch_521
						// delegate pair.
						this._currentOffers = new global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.OfferState, global::evtedor.slapi.stateTypes.OfferState>(((global::System.Func<string, string>) (new global::evtedor.slapi.stateTypes.PlayerOffers_Dispatch_521__Fun_6().Delegate) ), ((global::System.Func<object, global::evtedor.slapi.stateTypes.OfferState>) (new global::evtedor.slapi.stateTypes.PlayerOffers_Dispatch_521__Fun_5().Delegate) ), value);
						global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.OfferState, global::evtedor.slapi.stateTypes.OfferState>> currentOffersChanged = this.currentOffersChanged;
						if (( currentOffersChanged != null )) {
							currentOffersChanged(this._currentOffers);
						}
						
					}
					else {
						// Forwards the remaining path, such as an offer id, to the current
						// dictionary and returns its result without raising currentOffersChanged.
						return this.currentOffers.Dispatch(path, value);
					}
					
					break;
				}
				
				
				case "locked":
				{
					if ( ! (hasNext) ) {
						// The raw value goes through the Haxe runtime's bool conversion, not a C#
						// cast.
						this._locked = global::haxe.lang.Runtime.toBool(value);
						global::System.Action<bool> lockedChanged = this.lockedChanged;
						if (( lockedChanged != null )) {
							lockedChanged(this._locked);
						}
						
					}
					else {
						// locked has no inner structure, so a longer path throws here instead of
						// returning false.
						throw new global::System.Exception("Invalid change dispatch: locked");
					}
					
					break;
				}
				
				
				case "offerDefsByType":
				{
					if ( ! (hasNext) ) {
						// A full replacement rebuilds the outer dictionary, and every inner
						// dictionary is built anew through Fun_1. Inner dictionaries held from
						// before are no longer reachable through this object.
						this._offerDefsByType = new global::elravan.clientapi.DispatchingDictionary<string, global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.commonTypes.DefData_OfferDef, global::evtedor.slapi.commonTypes.DefData_OfferDef>, global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.commonTypes.DefData_OfferDef, global::evtedor.slapi.commonTypes.DefData_OfferDef>>(((global::System.Func<string, string>) (new global::evtedor.slapi.stateTypes.PlayerOffers_Dispatch_521__Fun_4().Delegate) ), ((global::System.Func<object, global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.commonTypes.DefData_OfferDef, global::evtedor.slapi.commonTypes.DefData_OfferDef>>) (new global::evtedor.slapi.stateTypes.PlayerOffers_Dispatch_521__Fun_1().Delegate) ), value);
						global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.commonTypes.DefData_OfferDef, global::evtedor.slapi.commonTypes.DefData_OfferDef>, global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.commonTypes.DefData_OfferDef, global::evtedor.slapi.commonTypes.DefData_OfferDef>>> offerDefsByTypeChanged = this.offerDefsByTypeChanged;
						if (( offerDefsByTypeChanged != null )) {
							offerDefsByTypeChanged(this._offerDefsByType);
						}
						
					}
					else {
						// Example: a path of offerDefsByType, a type, then a definition key hands
						// the type and definition key to the outer dictionary, which may pass them
						// on to an inner one.
						return this.offerDefsByType.Dispatch(path, value);
					}
					
					break;
				}
				
				
				case "sessionOffers":
				{
					if ( ! (hasNext) ) {
						// The whole session map is replaced; each value array is built from the
						// raw value by the Fun delegate.
						this._sessionOffers = new global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.OfferState[], global::evtedor.slapi.stateTypes.OfferState[]>(((global::System.Func<string, string>) (new global::evtedor.slapi.stateTypes.PlayerOffers_Dispatch_521__Fun_0().Delegate) ), ((global::System.Func<object, global::evtedor.slapi.stateTypes.OfferState[]>) (new global::evtedor.slapi.stateTypes.PlayerOffers_Dispatch_521__Fun().Delegate) ), value);
						global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.OfferState[], global::evtedor.slapi.stateTypes.OfferState[]>> sessionOffersChanged = this.sessionOffersChanged;
						if (( sessionOffersChanged != null )) {
							sessionOffersChanged(this._sessionOffers);
						}
						
					}
					else {
						// Changes below a type key, such as one type's array, go to the session
						// dictionary, and its result is returned unchanged.
						return this.sessionOffers.Dispatch(path, value);
					}
					
					break;
				}
				
				
				default:
				{
					// Pushing the popped name back leaves the stack exactly as received, so a
					// caller can try another dispatcher with the same path.
					path.Push(key);
					return false;
				}
				
			}
			
			// This is reached only after a whole-field replacement; forwarded cases return
			// earlier, and locked with a longer path throws.
			return true;
		}
		
		
		/// <summary>
		/// Each of these fields is assigned a fresh object by Dispatch on a full replacement rather
		/// than being mutated in place.
		/// </summary>
		protected global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.OfferState, global::evtedor.slapi.stateTypes.OfferState> _acceptedOffers;
		
		protected global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.OfferState, global::evtedor.slapi.stateTypes.OfferState> _currentOffers;
		
		/// <summary>
		/// Stays false until set from an input that has the field, or by a locked change.
		/// </summary>
		protected bool _locked;
		
		protected global::elravan.clientapi.DispatchingDictionary<string, global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.commonTypes.DefData_OfferDef, global::evtedor.slapi.commonTypes.DefData_OfferDef>, global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.commonTypes.DefData_OfferDef, global::evtedor.slapi.commonTypes.DefData_OfferDef>> _offerDefsByType;
		
		protected global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.OfferState[], global::evtedor.slapi.stateTypes.OfferState[]> _sessionOffers;
		
	}
}
