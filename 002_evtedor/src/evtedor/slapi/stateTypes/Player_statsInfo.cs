/*
 * Holds a player's statistics as a snapshot read from a dynamic object, then keeps it current by
 * replaying changes. The constructor reads three int counters that must be present, and four
 * string ids that may be absent and then stay null. After that, Dispatch is the only writer within
 * the class. It pops a field name from the path, stores the converted value and raises that
 * field's Changed event with the new value. Each public property reads its field through a
 * protected getter.
 */
namespace evtedor.slapi.stateTypes {
	/// <summary>
	/// Counters and last-seen ids the logic keeps for statistics and the map screen.
	/// </summary>
	public class Player_statsInfo : global::elravan.clientapi.IDispatcher {
		/// <summary>
		/// value is the dynamic object holding the initial state. The three counters are read with
		/// no presence check, while each string is read only when Reflect.hasField finds it, so an
		/// absent id leaves its field null.
		/// </summary>
		public Player_statsInfo(object value) {
			// getField_f yields the number as a double, and the cast to int drops any fraction
			// toward zero, so 7.9 becomes 7 and -2.5 becomes -2.
			this._finishedContractAmt = ((int) (global::haxe.lang.Runtime.getField_f(value, "finishedContractAmt", 11583428, true)) );
			this._finishedMissionAmt = ((int) (global::haxe.lang.Runtime.getField_f(value, "finishedMissionAmt", 910312238, true)) );
			if (global::haxe.root.Reflect.hasField(value, "lastOpenedBossMission")) {
				this._lastOpenedBossMission = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "lastOpenedBossMission", 418703552, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "lastOpenedRegion")) {
				this._lastOpenedRegion = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "lastOpenedRegion", 1000799219, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "lastPremiumWeaponBought")) {
				this._lastPremiumWeaponBought = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "lastPremiumWeaponBought", 1304740456, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "lastPremiumWeaponUsed")) {
				this._lastPremiumWeaponUsed = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "lastPremiumWeaponUsed", 213557562, true));
			}
			
			this._premiumWeaponBought = ((int) (global::haxe.lang.Runtime.getField_f(value, "premiumWeaponBought", 1119274782, true)) );
		}
		
		
		/// <summary>
		/// Each Changed event is raised by Dispatch after the field is stored, with the stored
		/// value, on every applied change even when it equals the old value. The constructor raises
		/// none, so a listener must read the property once when it subscribes.
		/// </summary>
		public event global::System.Action<int> premiumWeaponBoughtChanged;
		
		public event global::System.Action<string> lastPremiumWeaponUsedChanged;
		
		public event global::System.Action<string> lastPremiumWeaponBoughtChanged;
		
		public event global::System.Action<string> lastOpenedRegionChanged;
		
		public event global::System.Action<string> lastOpenedBossMissionChanged;
		
		public event global::System.Action<int> finishedMissionAmtChanged;
		
		public event global::System.Action<int> finishedContractAmtChanged;
		
		
		/// <summary>
		/// The properties have no setters, so code outside this class changes state only by passing
		/// a change to Dispatch.
		/// </summary>
		public int premiumWeaponBought {
			get {
				return this._get_premiumWeaponBought();
			}
		}
		
		
		public string lastPremiumWeaponUsed {
			get {
				return this._get_lastPremiumWeaponUsed();
			}
		}
		
		
		public string lastPremiumWeaponBought {
			get {
				return this._get_lastPremiumWeaponBought();
			}
		}
		
		
		public string lastOpenedRegion {
			get {
				return this._get_lastOpenedRegion();
			}
		}
		
		
		public string lastOpenedBossMission {
			get {
				return this._get_lastOpenedBossMission();
			}
		}
		
		
		public int finishedMissionAmt {
			get {
				return this._get_finishedMissionAmt();
			}
		}
		
		
		public int finishedContractAmt {
			get {
				return this._get_finishedContractAmt();
			}
		}
		
		
		/// <summary>
		/// The properties above route through these protected getters rather than reading the
		/// fields directly.
		/// </summary>
		protected int _get_finishedContractAmt() {
			return this._finishedContractAmt;
		}
		
		
		protected int _get_finishedMissionAmt() {
			return this._finishedMissionAmt;
		}
		
		
		protected string _get_lastOpenedBossMission() {
			return this._lastOpenedBossMission;
		}
		
		
		protected string _get_lastOpenedRegion() {
			return this._lastOpenedRegion;
		}
		
		
		protected string _get_lastPremiumWeaponBought() {
			return this._lastPremiumWeaponBought;
		}
		
		
		protected string _get_lastPremiumWeaponUsed() {
			return this._lastPremiumWeaponUsed;
		}
		
		
		protected int _get_premiumWeaponBought() {
			return this._premiumWeaponBought;
		}
		
		
		/// <summary>
		/// Applies one replayed change; the top of path is the field name at this level. A change
		/// with more segments goes on to the field's own dispatcher. An unknown name is pushed back
		/// and false returned, so that the caller's stack is as it was.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			// Popping first means hasNext counts only the segments below this field. A path
			// holding just "finishedMissionAmt" gives hasNext false and sets the value, while one
			// with another segment under it gives true.
			string key = path.Pop();
			bool hasNext = path.Count > 0;
			// Each case pairs one backing field with its event. A new field needs a constructor
			// read, a case here and an event, or its changes fall to default and return false.
			switch (key) {
				case "finishedContractAmt":
				{
					if ( ! (hasNext) ) {
						// toInt converts the raw change value, so the event receives the stored
						// int rather than the raw object.
						this._finishedContractAmt = global::haxe.lang.Runtime.toInt(value);
						// The handler is copied to a local before the null check, so a listener
						// removed between the check and the call cannot leave a null to invoke.
						global::System.Action<int> finishedContractAmtChanged = this.finishedContractAmtChanged;
						if (( finishedContractAmtChanged != null )) {
							finishedContractAmtChanged(this._finishedContractAmt);
						}
						
					}
					else {
						// A counter has no children, so a longer path throws. The popped key is
						// not pushed back here, so the caller's stack has already lost this
						// segment.
						throw new global::System.Exception("Invalid change dispatch: finishedContractAmt");
					}
					
					break;
				}
				
				
				case "finishedMissionAmt":
				{
					if ( ! (hasNext) ) {
						this._finishedMissionAmt = global::haxe.lang.Runtime.toInt(value);
						global::System.Action<int> finishedMissionAmtChanged = this.finishedMissionAmtChanged;
						if (( finishedMissionAmtChanged != null )) {
							finishedMissionAmtChanged(this._finishedMissionAmt);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: finishedMissionAmt");
					}
					
					break;
				}
				
				
				case "lastOpenedBossMission":
				{
					if ( ! (hasNext) ) {
						// A null change stays null instead of going through toString, so clearing
						// an id stores null, the same as the constructor leaves an absent one.
						this._lastOpenedBossMission = ( value == null ) ? null : global::haxe.lang.Runtime.toString(value);
						global::System.Action<string> lastOpenedBossMissionChanged = this.lastOpenedBossMissionChanged;
						if (( lastOpenedBossMissionChanged != null )) {
							lastOpenedBossMissionChanged(this._lastOpenedBossMission);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: lastOpenedBossMission");
					}
					
					break;
				}
				
				
				case "lastOpenedRegion":
				{
					if ( ! (hasNext) ) {
						this._lastOpenedRegion = ( value == null ) ? null : global::haxe.lang.Runtime.toString(value);
						global::System.Action<string> lastOpenedRegionChanged = this.lastOpenedRegionChanged;
						if (( lastOpenedRegionChanged != null )) {
							lastOpenedRegionChanged(this._lastOpenedRegion);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: lastOpenedRegion");
					}
					
					break;
				}
				
				
				case "lastPremiumWeaponBought":
				{
					if ( ! (hasNext) ) {
						this._lastPremiumWeaponBought = ( value == null ) ? null : global::haxe.lang.Runtime.toString(value);
						global::System.Action<string> lastPremiumWeaponBoughtChanged = this.lastPremiumWeaponBoughtChanged;
						if (( lastPremiumWeaponBoughtChanged != null )) {
							lastPremiumWeaponBoughtChanged(this._lastPremiumWeaponBought);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: lastPremiumWeaponBought");
					}
					
					break;
				}
				
				
				case "lastPremiumWeaponUsed":
				{
					if ( ! (hasNext) ) {
						this._lastPremiumWeaponUsed = ( value == null ) ? null : global::haxe.lang.Runtime.toString(value);
						global::System.Action<string> lastPremiumWeaponUsedChanged = this.lastPremiumWeaponUsedChanged;
						if (( lastPremiumWeaponUsedChanged != null )) {
							lastPremiumWeaponUsedChanged(this._lastPremiumWeaponUsed);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: lastPremiumWeaponUsed");
					}
					
					break;
				}
				
				
				case "premiumWeaponBought":
				{
					if ( ! (hasNext) ) {
						this._premiumWeaponBought = global::haxe.lang.Runtime.toInt(value);
						global::System.Action<int> premiumWeaponBoughtChanged = this.premiumWeaponBoughtChanged;
						if (( premiumWeaponBoughtChanged != null )) {
							premiumWeaponBoughtChanged(this._premiumWeaponBought);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: premiumWeaponBought");
					}
					
					break;
				}
				
				
				default:
				{
					path.Push(key);
					return false;
				}
				
			}
			
			// Reached only after a case has applied its change.
			return true;
		}
		
		
		/// <summary>
		/// The backing fields are protected, and within this class only the constructor and
		/// Dispatch write them.
		/// </summary>
		protected int _finishedContractAmt;
		
		protected int _finishedMissionAmt;
		
		protected string _lastOpenedBossMission;
		
		protected string _lastOpenedRegion;
		
		protected string _lastPremiumWeaponBought;
		
		protected string _lastPremiumWeaponUsed;
		
		protected int _premiumWeaponBought;
		
	}
}
