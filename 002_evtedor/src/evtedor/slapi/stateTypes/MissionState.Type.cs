/*
 * Keeps a typed copy of the current mission's state. The constructor reads it once from a dynamic
 * object, and Dispatch then updates it field by field as changes are replayed. Each leaf change
 * replaces the stored value and raises the matching event with the new value. A change aimed below
 * monsterDeathStats is handed to that dictionary instead, and no event fires at this level. Both
 * string lists are copied into fresh arrays by toStringArray, so the stored arrays are separate
 * from the dynamic source.
 */
namespace evtedor.slapi.stateTypes {
	/// <summary>
	/// State of the mission being played: its phase, the consumables used, the reward earned,
	/// the monsters placed and the kills by monster (kill masks).
	/// </summary>
	public class MissionState : global::elravan.clientapi.IDispatcher {
		public MissionState(object value) {
			// getField_f returns a double, and the int cast truncates it toward zero, so a value
			// of 12.7 would be stored as 12.
			this._earnedReward = ((int) (global::haxe.lang.Runtime.getField_f(value, "earnedReward", 413752390, true)) );
			// The dictionary is given a string-to-string function and a factory that turns each
			// dynamic value into an int array. Later changes below this field are routed through
			// this same instance.
			this._monsterDeathStats = new global::elravan.clientapi.DispatchingDictionary<string, int[], int[]>(((global::System.Func<string, string>) (new global::evtedor.slapi.stateTypes.MissionState_new_521__Fun_0().Delegate) ), ((global::System.Func<object, int[]>) (new global::evtedor.slapi.stateTypes.MissionState_new_521__Fun().Delegate) ), global::haxe.lang.Runtime.getField(value, "monsterDeathStats", 61601541, true));
			// monsters is read only when the field is present. If it is absent, _monsters stays
			// null until a change sets it, while the other fields are read unconditionally.
			if (global::haxe.root.Reflect.hasField(value, "monsters")) {
				this._monsters = toStringArray(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(value, "monsters", 1637434137, true)) ));
			}
			
			this._state = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "state", 67859985, true));
			this._usedConsumables = toStringArray(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(value, "usedConsumables", 1604734771, true)) ));
		}
		
		
		public event global::System.Action<string[]> usedConsumablesChanged;
		
		public event global::System.Action<string> stateChanged;
		
		public event global::System.Action<string[]> monstersChanged;
		
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, int[], int[]>> monsterDeathStatsChanged;
		
		public event global::System.Action<int> earnedRewardChanged;
		
		
		public string[] usedConsumables {
			get {
				return this._get_usedConsumables();
			}
		}
		
		
		public string state {
			get {
				return this._get_state();
			}
		}
		
		
		public string[] monsters {
			get {
				return this._get_monsters();
			}
		}
		
		
		public global::elravan.clientapi.DispatchingDictionary<string, int[], int[]> monsterDeathStats {
			get {
				return this._get_monsterDeathStats();
			}
		}
		
		
		public int earnedReward {
			get {
				return this._get_earnedReward();
			}
		}
		
		
		protected int _get_earnedReward() {
			return this._earnedReward;
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, int[], int[]> _get_monsterDeathStats() {
			return this._monsterDeathStats;
		}
		
		
		protected string[] _get_monsters() {
			return this._monsters;
		}
		
		
		protected string _get_state() {
			return this._state;
		}
		
		
		protected string[] _get_usedConsumables() {
			return this._usedConsumables;
		}
		
		
		/// <summary>
		/// Applies one replayed change; the top of path is the field name at this level. A change
		/// with more segments goes on to the field's own dispatcher. An unknown name is pushed back
		/// and false returned, so that the caller's stack is as it was.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			// Pop needs a non-empty path, because Stack.Pop throws InvalidOperationException on an
			// empty stack. hasNext tells a whole-field replacement apart from a change aimed
			// inside the field.
			string key = path.Pop();
			bool hasNext = path.Count > 0;
			switch (key) {
				case "earnedReward":
				{
					if ( ! (hasNext) ) {
						this._earnedReward = global::haxe.lang.Runtime.toInt(value);
						// The handler is copied to a local before the null check, so an
						// unsubscribe between the check and the call cannot leave a null delegate
						// being invoked.
						global::System.Action<int> earnedRewardChanged = this.earnedRewardChanged;
						if (( earnedRewardChanged != null )) {
							earnedRewardChanged(this._earnedReward);
						}
						
					}
					else {
						// Scalar and array fields accept only whole-value replacement. A longer
						// path throws, with the field name in the message.
						throw new global::System.Exception("Invalid change dispatch: earnedReward");
					}
					
					break;
				}
				
				
				case "monsterDeathStats":
				{
					if ( ! (hasNext) ) {
						// A whole replacement builds a new dictionary from value, so code holding
						// the old instance keeps stale data. Listeners receive the new one through
						// monsterDeathStatsChanged.
						this._monsterDeathStats = new global::elravan.clientapi.DispatchingDictionary<string, int[], int[]>(((global::System.Func<string, string>) (new global::evtedor.slapi.stateTypes.MissionState_Dispatch_521__Fun_0().Delegate) ), ((global::System.Func<object, int[]>) (new global::evtedor.slapi.stateTypes.MissionState_Dispatch_521__Fun().Delegate) ), value);
						global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, int[], int[]>> monsterDeathStatsChanged = this.monsterDeathStatsChanged;
						if (( monsterDeathStatsChanged != null )) {
							monsterDeathStatsChanged(this._monsterDeathStats);
						}
						
					}
					else {
						// A deeper path goes to the current dictionary, and its result is passed
						// back as is; monsterDeathStatsChanged is not raised here.
						return this.monsterDeathStats.Dispatch(path, value);
					}
					
					break;
				}
				
				
				case "monsters":
				{
					if ( ! (hasNext) ) {
						// The value is cast to Array and copied element by element. toStringArray
						// reads its length, so a change to this field must carry an array rather
						// than null.
						this._monsters = toStringArray(((global::haxe.root.Array) (value) ));
						global::System.Action<string[]> monstersChanged = this.monstersChanged;
						if (( monstersChanged != null )) {
							monstersChanged(this._monsters);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: monsters");
					}
					
					break;
				}
				
				
				case "state":
				{
					if ( ! (hasNext) ) {
						// Unlike the array fields, state keeps a null value as null instead of
						// converting it.
						this._state = ( value == null ) ? null : global::haxe.lang.Runtime.toString(value);
						global::System.Action<string> stateChanged = this.stateChanged;
						if (( stateChanged != null )) {
							stateChanged(this._state);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: state");
					}
					
					break;
				}
				
				
				case "usedConsumables":
				{
					if ( ! (hasNext) ) {
						this._usedConsumables = toStringArray(((global::haxe.root.Array) (value) ));
						global::System.Action<string[]> usedConsumablesChanged = this.usedConsumablesChanged;
						if (( usedConsumablesChanged != null )) {
							usedConsumablesChanged(this._usedConsumables);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: usedConsumables");
					}
					
					break;
				}
				
				
				default:
				{
					// Pushing the key back leaves the stack as it was received, so the caller can
					// route or report the unknown field.
					path.Push(key);
					return false;
				}
				
			}
			
			// Reached only after a leaf field at this level was replaced and its event raised.
			return true;
		}
		
		
		/// <summary>
		/// Converts each element with Runtime.toString into a new array of the same length. For an
		/// Array of 3 elements the loop runs i = 0, 1, 2, and an empty Array gives an empty string
		/// array.
		/// </summary>
		private static string[] toStringArray(global::haxe.root.Array array) {
			string[] result = new string[array.length];
			for (int i = 0; i < result.Length; i++) {
				result[i] = global::haxe.lang.Runtime.toString(array.__get(i));
			}
			
			return result;
		}
		
		
		/// <summary>
		/// The backing fields are protected, so subclasses can read them; within this class only
		/// the constructor and Dispatch assign them.
		/// </summary>
		protected int _earnedReward;
		
		protected global::elravan.clientapi.DispatchingDictionary<string, int[], int[]> _monsterDeathStats;
		
		protected string[] _monsters;
		
		protected string _state;
		
		protected string[] _usedConsumables;
		
	}
}
