/*
 * Holds the achievement statistics as typed fields: levels reached, counters keyed by mission and
 * monster type, resource totals, total damage and a notify flag. It follows the same pattern as
 * Player. The constructor reads every field from an untyped source object, and Dispatch replays
 * later changes from a stack of field names. A change aimed at a whole field replaces it and
 * raises that field's Changed event. A deeper change goes on to one of the six dictionaries.
 * Player reaches this object through its own Dispatch when the top segment is "achievements".
 */
namespace evtedor.slapi.stateTypes {
	/// <summary>
	/// Achievement levels reached and the statistics the achievements count.
	/// </summary>
	public class PlayerAchievements : global::elravan.clientapi.IDispatcher {
		/// <summary>
		/// Reads all eight fields unconditionally; none of them is optional here, unlike several
		/// Player fields. Each dictionary is built from a key converter, a value converter and the
		/// raw sub-object.
		/// </summary>
		public PlayerAchievements(object value) {
			// Each converter is a fresh instance of one of the PlayerAchievements_…__Fun classes,
			// passed as its Delegate. Dispatch creates new instances of its own set of these
			// classes when it rebuilds a dictionary.
			this._achievedLevels = new global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.AchievementState, global::evtedor.slapi.stateTypes.AchievementState>(((global::System.Func<string, string>) (new global::evtedor.slapi.stateTypes.PlayerAchievements_new_521__Fun_10().Delegate) ), ((global::System.Func<object, global::evtedor.slapi.stateTypes.AchievementState>) (new global::evtedor.slapi.stateTypes.PlayerAchievements_new_521__Fun_9().Delegate) ), global::haxe.lang.Runtime.getField(value, "achievedLevels", 250672066, true));
			// missionCompletedByType and monsterDeathsByType hold an int array for each string
			// key.
			this._missionCompletedByType = new global::elravan.clientapi.DispatchingDictionary<string, int[], int[]>(((global::System.Func<string, string>) (new global::evtedor.slapi.stateTypes.PlayerAchievements_new_521__Fun_8().Delegate) ), ((global::System.Func<object, int[]>) (new global::evtedor.slapi.stateTypes.PlayerAchievements_new_521__Fun_7().Delegate) ), global::haxe.lang.Runtime.getField(value, "missionCompletedByType", 1722186032, true));
			this._monsterDeathsByType = new global::elravan.clientapi.DispatchingDictionary<string, int[], int[]>(((global::System.Func<string, string>) (new global::evtedor.slapi.stateTypes.PlayerAchievements_new_521__Fun_6().Delegate) ), ((global::System.Func<object, int[]>) (new global::evtedor.slapi.stateTypes.PlayerAchievements_new_521__Fun_5().Delegate) ), global::haxe.lang.Runtime.getField(value, "monsterDeathsByType", 825120650, true));
			// notifyAchievement is a plain bool converted with Runtime.toBool. It has no null
			// state.
			this._notifyAchievement = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "notifyAchievement", 517853222, true));
			this._resourceGift = new global::elravan.clientapi.DispatchingDictionary<string, int, int?>(((global::System.Func<string, string>) (new global::evtedor.slapi.stateTypes.PlayerAchievements_new_521__Fun_4().Delegate) ), ((global::System.Func<object, int>) (new global::evtedor.slapi.stateTypes.PlayerAchievements_new_521__Fun_3().Delegate) ), global::haxe.lang.Runtime.getField(value, "resourceGift", 197658590, true));
			this._resourceReceived = new global::elravan.clientapi.DispatchingDictionary<string, int, int?>(((global::System.Func<string, string>) (new global::evtedor.slapi.stateTypes.PlayerAchievements_Dispatch_521__Fun_2().Delegate) ), ((global::System.Func<object, int>) (new global::evtedor.slapi.stateTypes.PlayerAchievements_Dispatch_521__Fun_1().Delegate) ), global::haxe.lang.Runtime.getField(value, "resourceReceived", 1867373583, true));
			this._resourceSpent = new global::elravan.clientapi.DispatchingDictionary<string, int, int?>(((global::System.Func<string, string>) (new global::evtedor.slapi.stateTypes.PlayerAchievements_Dispatch_521__Fun_0().Delegate) ), ((global::System.Func<object, int>) (new global::evtedor.slapi.stateTypes.PlayerAchievements_Dispatch_521__Fun().Delegate) ), global::haxe.lang.Runtime.getField(value, "resourceSpent", 816678848, true));
			// totalDamage is read as a floating-point number and cast to int, which drops any
			// fraction toward zero (12.9 becomes 12).
			this._totalDamage = ((int) (global::haxe.lang.Runtime.getField_f(value, "totalDamage", 1679459155, true)) );
		}
		
		
		/// <summary>
		/// Each event fires from Dispatch after its field is assigned and carries the new value.
		/// The events for the dictionary fields carry the freshly built dictionary instance.
		/// </summary>
		public event global::System.Action<int> totalDamageChanged;
		
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, int, int?>> resourceSpentChanged;
		
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, int, int?>> resourceReceivedChanged;
		
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, int, int?>> resourceGiftChanged;
		
		public event global::System.Action<bool> notifyAchievementChanged;
		
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, int[], int[]>> monsterDeathsByTypeChanged;
		
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, int[], int[]>> missionCompletedByTypeChanged;
		
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.AchievementState, global::evtedor.slapi.stateTypes.AchievementState>> achievedLevelsChanged;
		
		
		/// <summary>
		/// The properties are read-only views over the protected _get_ methods. They return the
		/// live objects that later deeper dispatches change.
		/// </summary>
		public int totalDamage {
			get {
				return this._get_totalDamage();
			}
		}
		
		
		public global::elravan.clientapi.DispatchingDictionary<string, int, int?> resourceSpent {
			get {
				return this._get_resourceSpent();
			}
		}
		
		
		public global::elravan.clientapi.DispatchingDictionary<string, int, int?> resourceReceived {
			get {
				return this._get_resourceReceived();
			}
		}
		
		
		public global::elravan.clientapi.DispatchingDictionary<string, int, int?> resourceGift {
			get {
				return this._get_resourceGift();
			}
		}
		
		
		public bool notifyAchievement {
			get {
				return this._get_notifyAchievement();
			}
		}
		
		
		public global::elravan.clientapi.DispatchingDictionary<string, int[], int[]> monsterDeathsByType {
			get {
				return this._get_monsterDeathsByType();
			}
		}
		
		
		public global::elravan.clientapi.DispatchingDictionary<string, int[], int[]> missionCompletedByType {
			get {
				return this._get_missionCompletedByType();
			}
		}
		
		
		public global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.AchievementState, global::evtedor.slapi.stateTypes.AchievementState> achievedLevels {
			get {
				return this._get_achievedLevels();
			}
		}
		
		
		/// <summary>
		/// Each getter returns its backing field as is, with no copy.
		/// </summary>
		protected global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.AchievementState, global::evtedor.slapi.stateTypes.AchievementState> _get_achievedLevels() {
			return this._achievedLevels;
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, int[], int[]> _get_missionCompletedByType() {
			return this._missionCompletedByType;
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, int[], int[]> _get_monsterDeathsByType() {
			return this._monsterDeathsByType;
		}
		
		
		protected bool _get_notifyAchievement() {
			return this._notifyAchievement;
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, int, int?> _get_resourceGift() {
			return this._resourceGift;
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, int, int?> _get_resourceReceived() {
			return this._resourceReceived;
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, int, int?> _get_resourceSpent() {
			return this._resourceSpent;
		}
		
		
		protected int _get_totalDamage() {
			return this._totalDamage;
		}
		
		
		/// <summary>
		/// Applies one replayed change; the top of path is the field name at this level. A change
		/// with more segments goes on to the field's own dispatcher. An unknown name is pushed back
		/// and false returned, so that the caller's stack is as it was.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			// The top segment names the field at this level. The stack must not be empty when the
			// call is made.
			string key = path.Pop();
			// Evaluated after the Pop: true means the remaining segments address something inside
			// the named dictionary.
			bool hasNext = path.Count > 0;
			switch (key) {
				case "achievedLevels":
				{
					// Example: a stack holding only "achievedLevels" leaves hasNext false, so the
					// whole dictionary is rebuilt from value. A stack of "achievedLevels" over
					// some key instead forwards that key to the existing dictionary.
					if ( ! (hasNext) ) {
						// Builds a new dictionary from value with no null check and discards the
						// reference to the old one. Handlers then receive the new instance through
						// achievedLevelsChanged.
						this._achievedLevels = new global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.AchievementState, global::evtedor.slapi.stateTypes.AchievementState>(((global::System.Func<string, string>) (new global::evtedor.slapi.stateTypes.PlayerAchievements_Dispatch_521__Fun_10().Delegate) ), ((global::System.Func<object, global::evtedor.slapi.stateTypes.AchievementState>) (new global::evtedor.slapi.stateTypes.PlayerAchievements_Dispatch_521__Fun_9().Delegate) ), value);
						// The event is copied into a local first, so the null check and the invoke
						// use the same delegate even if subscribers change in between.
						global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.AchievementState, global::evtedor.slapi.stateTypes.AchievementState>> achievedLevelsChanged = this.achievedLevelsChanged;
						if (( achievedLevelsChanged != null )) {
							achievedLevelsChanged(this._achievedLevels);
						}
						
					}
					else {
						// Passes the remaining stack to the existing dictionary and returns its
						// result directly. achievedLevelsChanged is not raised for a change inside
						// an entry.
						return this.achievedLevels.Dispatch(path, value);
					}
					
					break;
				}
				
				
				case "missionCompletedByType":
				{
					if ( ! (hasNext) ) {
						this._missionCompletedByType = new global::elravan.clientapi.DispatchingDictionary<string, int[], int[]>(((global::System.Func<string, string>) (new global::evtedor.slapi.stateTypes.PlayerAchievements_Dispatch_521__Fun_8().Delegate) ), ((global::System.Func<object, int[]>) (new global::evtedor.slapi.stateTypes.PlayerAchievements_Dispatch_521__Fun_7().Delegate) ), value);
						global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, int[], int[]>> missionCompletedByTypeChanged = this.missionCompletedByTypeChanged;
						if (( missionCompletedByTypeChanged != null )) {
							missionCompletedByTypeChanged(this._missionCompletedByType);
						}
						
					}
					else {
						return this.missionCompletedByType.Dispatch(path, value);
					}
					
					break;
				}
				
				
				case "monsterDeathsByType":
				{
					if ( ! (hasNext) ) {
						this._monsterDeathsByType = new global::elravan.clientapi.DispatchingDictionary<string, int[], int[]>(((global::System.Func<string, string>) (new global::evtedor.slapi.stateTypes.PlayerAchievements_Dispatch_521__Fun_6().Delegate) ), ((global::System.Func<object, int[]>) (new global::evtedor.slapi.stateTypes.PlayerAchievements_Dispatch_521__Fun_5().Delegate) ), value);
						global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, int[], int[]>> monsterDeathsByTypeChanged = this.monsterDeathsByTypeChanged;
						if (( monsterDeathsByTypeChanged != null )) {
							monsterDeathsByTypeChanged(this._monsterDeathsByType);
						}
						
					}
					else {
						return this.monsterDeathsByType.Dispatch(path, value);
					}
					
					break;
				}
				
				
				case "notifyAchievement":
				{
					if ( ! (hasNext) ) {
						// There is no null branch: the value is always converted with
						// Runtime.toBool, because the field is a non-nullable bool.
						this._notifyAchievement = global::haxe.lang.Runtime.toBool(value);
						global::System.Action<bool> notifyAchievementChanged = this.notifyAchievementChanged;
						if (( notifyAchievementChanged != null )) {
							notifyAchievementChanged(this._notifyAchievement);
						}
						
					}
					else {
						// A bool has no inner fields, so any longer path is an error and throws
						// rather than returning false. totalDamage behaves the same way.
						throw new global::System.Exception("Invalid change dispatch: notifyAchievement");
					}
					
					break;
				}
				
				
				case "resourceGift":
				{
					if ( ! (hasNext) ) {
						// All three resource dictionaries hold int values, each rebuilt with its
						// own new pair of converter instances.
						this._resourceGift = new global::elravan.clientapi.DispatchingDictionary<string, int, int?>(((global::System.Func<string, string>) (new global::evtedor.slapi.stateTypes.PlayerAchievements_Dispatch_521__Fun_4().Delegate) ), ((global::System.Func<object, int>) (new global::evtedor.slapi.stateTypes.PlayerAchievements_Dispatch_521__Fun_3().Delegate) ), value);
						global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, int, int?>> resourceGiftChanged = this.resourceGiftChanged;
						if (( resourceGiftChanged != null )) {
							resourceGiftChanged(this._resourceGift);
						}
						
					}
					else {
						return this.resourceGift.Dispatch(path, value);
					}
					
					break;
				}
				
				
				case "resourceReceived":
				{
					if ( ! (hasNext) ) {
						this._resourceReceived = new global::elravan.clientapi.DispatchingDictionary<string, int, int?>(((global::System.Func<string, string>) (new global::evtedor.slapi.stateTypes.PlayerAchievements_Dispatch_521__Fun_2().Delegate) ), ((global::System.Func<object, int>) (new global::evtedor.slapi.stateTypes.PlayerAchievements_Dispatch_521__Fun_1().Delegate) ), value);
						global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, int, int?>> resourceReceivedChanged = this.resourceReceivedChanged;
						if (( resourceReceivedChanged != null )) {
							resourceReceivedChanged(this._resourceReceived);
						}
						
					}
					else {
						return this.resourceReceived.Dispatch(path, value);
					}
					
					break;
				}
				
				
				case "resourceSpent":
				{
					if ( ! (hasNext) ) {
						this._resourceSpent = new global::elravan.clientapi.DispatchingDictionary<string, int, int?>(((global::System.Func<string, string>) (new global::evtedor.slapi.stateTypes.PlayerAchievements_Dispatch_521__Fun_0().Delegate) ), ((global::System.Func<object, int>) (new global::evtedor.slapi.stateTypes.PlayerAchievements_Dispatch_521__Fun().Delegate) ), value);
						global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, int, int?>> resourceSpentChanged = this.resourceSpentChanged;
						if (( resourceSpentChanged != null )) {
							resourceSpentChanged(this._resourceSpent);
						}
						
					}
					else {
						return this.resourceSpent.Dispatch(path, value);
					}
					
					break;
				}
				
				
				case "totalDamage":
				{
					if ( ! (hasNext) ) {
						// Converted with Runtime.toInt. Unlike the constructor, this path does not
						// read the value as a floating-point number first.
						this._totalDamage = global::haxe.lang.Runtime.toInt(value);
						global::System.Action<int> totalDamageChanged = this.totalDamageChanged;
						if (( totalDamageChanged != null )) {
							totalDamageChanged(this._totalDamage);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: totalDamage");
					}
					
					break;
				}
				
				
				default:
				{
					// An unknown name goes back on the stack unchanged, and false tells the caller
					// this level did not handle it.
					path.Push(key);
					return false;
				}
				
			}
			
			// Returned after a whole-field replacement at this level, once the matching event has
			// been raised.
			return true;
		}
		
		
		/// <summary>
		/// Protected backing fields. Writing them directly from a subclass changes state without
		/// raising any Changed event.
		/// </summary>
		protected global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.AchievementState, global::evtedor.slapi.stateTypes.AchievementState> _achievedLevels;
		
		protected global::elravan.clientapi.DispatchingDictionary<string, int[], int[]> _missionCompletedByType;
		
		protected global::elravan.clientapi.DispatchingDictionary<string, int[], int[]> _monsterDeathsByType;
		
		protected bool _notifyAchievement;
		
		protected global::elravan.clientapi.DispatchingDictionary<string, int, int?> _resourceGift;
		
		protected global::elravan.clientapi.DispatchingDictionary<string, int, int?> _resourceReceived;
		
		protected global::elravan.clientapi.DispatchingDictionary<string, int, int?> _resourceSpent;
		
		protected int _totalDamage;
		
	}
}
