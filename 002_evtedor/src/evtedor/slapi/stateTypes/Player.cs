/*
 * Holds the player's profile as typed fields and keeps them current by replaying changes. The
 * constructor reads an untyped source object once, field by field. After that, Dispatch is the
 * only shown code that changes the fields. Dispatch takes a stack of field names with the
 * outermost name on top. If the top name is the last one, Dispatch replaces that field and raises
 * its matching Changed event. If more names remain, it hands the change to the field's own
 * dispatcher: the achievements, energy, offers, statsInfo objects or one of the three
 * dictionaries. Read-only properties expose the current fields through protected getters.
 */
namespace evtedor.slapi.stateTypes {
	/// <summary>
	/// The player's profile: experience, energy, currencies, weapons, consumables, offers and
	/// achievements.
	/// </summary>
	public class Player : global::elravan.clientapi.IDispatcher {
		/// <summary>
		/// Builds every field from the same source object. Nested objects and dictionaries are
		/// built from the source's sub-objects with no presence check. Seven fields are optional
		/// and are filled only when Reflect.hasField finds them. No Changed event fires here,
		/// because subscribers can only attach after construction.
		/// </summary>
		public Player(object value) {
			this._achievements = new global::evtedor.slapi.stateTypes.PlayerAchievements(global::haxe.lang.Runtime.getField(value, "achievements", 107716900, true));
			// The consumables dictionary gets two converters: toKey passes each key through
			// unchanged and toConsumableState wraps each raw entry. Dispatch uses the same pair
			// when it rebuilds this dictionary, so entries are converted the same way on both
			// paths.
			this._consumables = new global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.ConsumableState, global::evtedor.slapi.stateTypes.ConsumableState>(((global::System.Func<string, string>) (toKey) ), ((global::System.Func<object, global::evtedor.slapi.stateTypes.ConsumableState>) (toConsumableState) ), global::haxe.lang.Runtime.getField(value, "consumables", 1021241968, true));
			this._energy = new global::evtedor.slapi.stateTypes.Energy(global::haxe.lang.Runtime.getField(value, "energy", 2067310792, true));
			// Optional field: when "exp" is absent, _exp keeps its default null rather than
			// becoming 0, so a caller can tell "not sent" from zero. name, isAdmin,
			// primaryWeaponId, rating, region and secondaryWeaponId follow the same pattern.
			if (global::haxe.root.Reflect.hasField(value, "exp")) {
				this._exp = new int?(global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "exp", 5049501, true)));
			}
			
			// extraEnergy is required and read as a floating-point number, then cast to int. The
			// cast drops any fraction toward zero, so 3.7 becomes 3.
			this._extraEnergy = ((int) (global::haxe.lang.Runtime.getField_f(value, "extraEnergy", 2045903736, true)) );
			if (global::haxe.root.Reflect.hasField(value, "isAdmin")) {
				this._isAdmin = new bool?(global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "isAdmin", 953176133, true)));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "name")) {
				this._name = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "name", 1224700491, true));
			}
			
			this._offers = new global::evtedor.slapi.stateTypes.PlayerOffers(global::haxe.lang.Runtime.getField(value, "offers", 1614086999, true));
			this._ownedWeapons = new global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.OwnedWeapon, global::evtedor.slapi.stateTypes.OwnedWeapon>(((global::System.Func<string, string>) (toKey) ), ((global::System.Func<object, global::evtedor.slapi.stateTypes.OwnedWeapon>) (toOwnedWeapon) ), global::haxe.lang.Runtime.getField(value, "ownedWeapons", 1114142834, true));
			if (global::haxe.root.Reflect.hasField(value, "primaryWeaponId")) {
				this._primaryWeaponId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "primaryWeaponId", 177394617, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "rating")) {
				this._rating = new int?(global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "rating", 998913053, true)));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "region")) {
				this._region = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "region", 9224436, true));
			}
			
			// resources maps string keys to int values. Each raw value is converted through the
			// static toInt helper.
			this._resources = new global::elravan.clientapi.DispatchingDictionary<string, int, int?>(((global::System.Func<string, string>) (toKey) ), ((global::System.Func<object, int>) (toInt) ), global::haxe.lang.Runtime.getField(value, "resources", 967890917, true));
			if (global::haxe.root.Reflect.hasField(value, "secondaryWeaponId")) {
				this._secondaryWeaponId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "secondaryWeaponId", 676521323, true));
			}
			
			this._statsInfo = new global::evtedor.slapi.stateTypes.Player_statsInfo(global::haxe.lang.Runtime.getField(value, "statsInfo", 939447853, true));
		}
		
		
		/// <summary>
		/// Each event carries the new value of one field. Dispatch raises it only after the field
		/// has been assigned, so a handler that reads the matching property sees the same value it
		/// was passed. A change applied deeper down, inside a nested object or dictionary, does not
		/// raise these events.
		/// </summary>
		public event global::System.Action<global::evtedor.slapi.stateTypes.Player_statsInfo> statsInfoChanged;
		
		public event global::System.Action<string> secondaryWeaponIdChanged;
		
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, int, int?>> resourcesChanged;
		
		public event global::System.Action<string> regionChanged;
		
		public event global::System.Action<int?> ratingChanged;
		
		public event global::System.Action<string> primaryWeaponIdChanged;
		
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.OwnedWeapon, global::evtedor.slapi.stateTypes.OwnedWeapon>> ownedWeaponsChanged;
		
		public event global::System.Action<global::evtedor.slapi.stateTypes.PlayerOffers> offersChanged;
		
		public event global::System.Action<string> nameChanged;
		
		public event global::System.Action<bool?> isAdminChanged;
		
		public event global::System.Action<int> extraEnergyChanged;
		
		public event global::System.Action<int?> expChanged;
		
		public event global::System.Action<global::evtedor.slapi.stateTypes.Energy> energyChanged;
		
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.ConsumableState, global::evtedor.slapi.stateTypes.ConsumableState>> consumablesChanged;
		
		public event global::System.Action<global::evtedor.slapi.stateTypes.PlayerAchievements> achievementsChanged;
		
		
		/// <summary>
		/// The public properties are read-only and go through the protected _get_ methods. A
		/// subclass can read the fields the same way, but the only shown way to change them from
		/// outside is Dispatch.
		/// </summary>
		public global::evtedor.slapi.stateTypes.Player_statsInfo statsInfo {
			get {
				return this._get_statsInfo();
			}
		}
		
		
		public string secondaryWeaponId {
			get {
				return this._get_secondaryWeaponId();
			}
		}
		
		
		public global::elravan.clientapi.DispatchingDictionary<string, int, int?> resources {
			get {
				return this._get_resources();
			}
		}
		
		
		public string region {
			get {
				return this._get_region();
			}
		}
		
		
		public int? rating {
			get {
				return this._get_rating();
			}
		}
		
		
		public string primaryWeaponId {
			get {
				return this._get_primaryWeaponId();
			}
		}
		
		
		public global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.OwnedWeapon, global::evtedor.slapi.stateTypes.OwnedWeapon> ownedWeapons {
			get {
				return this._get_ownedWeapons();
			}
		}
		
		
		public global::evtedor.slapi.stateTypes.PlayerOffers offers {
			get {
				return this._get_offers();
			}
		}
		
		
		public string name {
			get {
				return this._get_name();
			}
		}
		
		
		public bool? isAdmin {
			get {
				return this._get_isAdmin();
			}
		}
		
		
		public int extraEnergy {
			get {
				return this._get_extraEnergy();
			}
		}
		
		
		public int? exp {
			get {
				return this._get_exp();
			}
		}
		
		
		public global::evtedor.slapi.stateTypes.Energy energy {
			get {
				return this._get_energy();
			}
		}
		
		
		public global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.ConsumableState, global::evtedor.slapi.stateTypes.ConsumableState> consumables {
			get {
				return this._get_consumables();
			}
		}
		
		
		public global::evtedor.slapi.stateTypes.PlayerAchievements achievements {
			get {
				return this._get_achievements();
			}
		}
		
		
		/// <summary>
		/// The protected getters return the backing fields directly, with no copying. A caller
		/// therefore gets the live nested object or dictionary that later deeper dispatches will
		/// mutate.
		/// </summary>
		protected global::evtedor.slapi.stateTypes.PlayerAchievements _get_achievements() {
			return this._achievements;
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.ConsumableState, global::evtedor.slapi.stateTypes.ConsumableState> _get_consumables() {
			return this._consumables;
		}
		
		
		protected global::evtedor.slapi.stateTypes.Energy _get_energy() {
			return this._energy;
		}
		
		
		protected int? _get_exp() {
			return this._exp;
		}
		
		
		protected int _get_extraEnergy() {
			return this._extraEnergy;
		}
		
		
		protected bool? _get_isAdmin() {
			return this._isAdmin;
		}
		
		
		protected string _get_name() {
			return this._name;
		}
		
		
		protected global::evtedor.slapi.stateTypes.PlayerOffers _get_offers() {
			return this._offers;
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.OwnedWeapon, global::evtedor.slapi.stateTypes.OwnedWeapon> _get_ownedWeapons() {
			return this._ownedWeapons;
		}
		
		
		protected string _get_primaryWeaponId() {
			return this._primaryWeaponId;
		}
		
		
		protected int? _get_rating() {
			return this._rating;
		}
		
		
		protected string _get_region() {
			return this._region;
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, int, int?> _get_resources() {
			return this._resources;
		}
		
		
		protected string _get_secondaryWeaponId() {
			return this._secondaryWeaponId;
		}
		
		
		protected global::evtedor.slapi.stateTypes.Player_statsInfo _get_statsInfo() {
			return this._statsInfo;
		}
		
		
		/// <summary>
		/// Applies one replayed change; the top of path is the field name at this level. A change
		/// with more segments goes on to the field's own dispatcher. An unknown name is pushed back
		/// and false returned, so that the caller's stack is as it was.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			// Takes the top segment as this level's field name. The call requires a non-empty
			// stack, since Pop on an empty Stack<string> throws InvalidOperationException.
			string key = path.Pop();
			// Checked after the Pop: true means the change is aimed inside the named field rather
			// than at the field as a whole.
			bool hasNext = path.Count > 0;
			switch (key) {
				case "achievements":
				{
					// Example: a stack of "achievements" over "totalDamage" with value 5. The Pop
					// leaves one segment, so hasNext is true and the else branch forwards the call
					// to the achievements object. That object pops "totalDamage", finds nothing
					// left, stores 5 and returns true, which is returned here unchanged.
					if ( ! (hasNext) ) {
						// A null value clears the nested object instead of building one. After
						// that, a deeper change to the same field would call Dispatch on null, so
						// it requires that a whole value has been set again first.
						this._achievements = ( value == null ) ? null : new global::evtedor.slapi.stateTypes.PlayerAchievements(value);
						// The event is copied into a local before the null check and the invoke.
						// An unsubscribe between the check and the call therefore cannot null out
						// the delegate being invoked.
						global::System.Action<global::evtedor.slapi.stateTypes.PlayerAchievements> achievementsChanged = this.achievementsChanged;
						if (( achievementsChanged != null )) {
							achievementsChanged(this._achievements);
						}
						
					}
					else {
						// Forwards the rest of the stack through the public property. Whatever the
						// child returns, including false for an unknown name, becomes this call's
						// result. In this case the parent's own event is not raised.
						return this.achievements.Dispatch(path, value);
					}
					
					break;
				}
				
				
				case "consumables":
				{
					if ( ! (hasNext) ) {
						// Replacing the whole dictionary always builds a new instance from value,
						// with no null check, unlike the object fields. Anyone still holding the
						// previous dictionary keeps the old one. Subscribers get the new instance
						// through consumablesChanged.
						this._consumables = new global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.ConsumableState, global::evtedor.slapi.stateTypes.ConsumableState>(((global::System.Func<string, string>) (toKey) ), ((global::System.Func<object, global::evtedor.slapi.stateTypes.ConsumableState>) (toConsumableState) ), value);
						global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.ConsumableState, global::evtedor.slapi.stateTypes.ConsumableState>> consumablesChanged = this.consumablesChanged;
						if (( consumablesChanged != null )) {
							consumablesChanged(this._consumables);
						}
						
					}
					else {
						return this.consumables.Dispatch(path, value);
					}
					
					break;
				}
				
				
				case "energy":
				{
					if ( ! (hasNext) ) {
						this._energy = ( value == null ) ? null : new global::evtedor.slapi.stateTypes.Energy(value);
						global::System.Action<global::evtedor.slapi.stateTypes.Energy> energyChanged = this.energyChanged;
						if (( energyChanged != null )) {
							energyChanged(this._energy);
						}
						
					}
					else {
						return this.energy.Dispatch(path, value);
					}
					
					break;
				}
				
				
				case "exp":
				{
					if ( ! (hasNext) ) {
						// Nullable scalar: a null value sets _exp back to null. Any other value is
						// converted with Runtime.toInt.
						this._exp = ( value == null ) ? default(int?) : new int?(global::haxe.lang.Runtime.toInt(value));
						global::System.Action<int?> expChanged = this.expChanged;
						if (( expChanged != null )) {
							expChanged(this._exp);
						}
						
					}
					else {
						// exp is a plain number with nothing inside it, so a path that goes deeper
						// than the field is rejected with an exception, not ignored. The same
						// holds for every scalar and string field below.
						throw new global::System.Exception("Invalid change dispatch: exp");
					}
					
					break;
				}
				
				
				case "extraEnergy":
				{
					if ( ! (hasNext) ) {
						// extraEnergy is a non-nullable int, so unlike exp there is no null
						// branch; the value always goes through Runtime.toInt.
						this._extraEnergy = global::haxe.lang.Runtime.toInt(value);
						global::System.Action<int> extraEnergyChanged = this.extraEnergyChanged;
						if (( extraEnergyChanged != null )) {
							extraEnergyChanged(this._extraEnergy);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: extraEnergy");
					}
					
					break;
				}
				
				
				case "isAdmin":
				{
					if ( ! (hasNext) ) {
						this._isAdmin = ( value == null ) ? default(bool?) : new bool?(global::haxe.lang.Runtime.toBool(value));
						global::System.Action<bool?> isAdminChanged = this.isAdminChanged;
						if (( isAdminChanged != null )) {
							isAdminChanged(this._isAdmin);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: isAdmin");
					}
					
					break;
				}
				
				
				case "name":
				{
					if ( ! (hasNext) ) {
						// String fields keep null as null and otherwise convert with
						// Runtime.toString, which matches how the constructor reads them.
						this._name = ( value == null ) ? null : global::haxe.lang.Runtime.toString(value);
						global::System.Action<string> nameChanged = this.nameChanged;
						if (( nameChanged != null )) {
							nameChanged(this._name);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: name");
					}
					
					break;
				}
				
				
				case "offers":
				{
					if ( ! (hasNext) ) {
						this._offers = ( value == null ) ? null : new global::evtedor.slapi.stateTypes.PlayerOffers(value);
						global::System.Action<global::evtedor.slapi.stateTypes.PlayerOffers> offersChanged = this.offersChanged;
						if (( offersChanged != null )) {
							offersChanged(this._offers);
						}
						
					}
					else {
						return this.offers.Dispatch(path, value);
					}
					
					break;
				}
				
				
				case "ownedWeapons":
				{
					if ( ! (hasNext) ) {
						this._ownedWeapons = new global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.OwnedWeapon, global::evtedor.slapi.stateTypes.OwnedWeapon>(((global::System.Func<string, string>) (toKey) ), ((global::System.Func<object, global::evtedor.slapi.stateTypes.OwnedWeapon>) (toOwnedWeapon) ), value);
						global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.OwnedWeapon, global::evtedor.slapi.stateTypes.OwnedWeapon>> ownedWeaponsChanged = this.ownedWeaponsChanged;
						if (( ownedWeaponsChanged != null )) {
							ownedWeaponsChanged(this._ownedWeapons);
						}
						
					}
					else {
						return this.ownedWeapons.Dispatch(path, value);
					}
					
					break;
				}
				
				
				case "primaryWeaponId":
				{
					if ( ! (hasNext) ) {
						this._primaryWeaponId = ( value == null ) ? null : global::haxe.lang.Runtime.toString(value);
						global::System.Action<string> primaryWeaponIdChanged = this.primaryWeaponIdChanged;
						if (( primaryWeaponIdChanged != null )) {
							primaryWeaponIdChanged(this._primaryWeaponId);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: primaryWeaponId");
					}
					
					break;
				}
				
				
				case "rating":
				{
					if ( ! (hasNext) ) {
						this._rating = ( value == null ) ? default(int?) : new int?(global::haxe.lang.Runtime.toInt(value));
						global::System.Action<int?> ratingChanged = this.ratingChanged;
						if (( ratingChanged != null )) {
							ratingChanged(this._rating);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: rating");
					}
					
					break;
				}
				
				
				case "region":
				{
					if ( ! (hasNext) ) {
						this._region = ( value == null ) ? null : global::haxe.lang.Runtime.toString(value);
						global::System.Action<string> regionChanged = this.regionChanged;
						if (( regionChanged != null )) {
							regionChanged(this._region);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: region");
					}
					
					break;
				}
				
				
				case "resources":
				{
					if ( ! (hasNext) ) {
						// Rebuilt with the same toKey and toInt converters the constructor uses
						// for resources.
						this._resources = new global::elravan.clientapi.DispatchingDictionary<string, int, int?>(((global::System.Func<string, string>) (toKey) ), ((global::System.Func<object, int>) (toInt) ), value);
						global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, int, int?>> resourcesChanged = this.resourcesChanged;
						if (( resourcesChanged != null )) {
							resourcesChanged(this._resources);
						}
						
					}
					else {
						return this.resources.Dispatch(path, value);
					}
					
					break;
				}
				
				
				case "secondaryWeaponId":
				{
					if ( ! (hasNext) ) {
						this._secondaryWeaponId = ( value == null ) ? null : global::haxe.lang.Runtime.toString(value);
						global::System.Action<string> secondaryWeaponIdChanged = this.secondaryWeaponIdChanged;
						if (( secondaryWeaponIdChanged != null )) {
							secondaryWeaponIdChanged(this._secondaryWeaponId);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: secondaryWeaponId");
					}
					
					break;
				}
				
				
				case "statsInfo":
				{
					if ( ! (hasNext) ) {
						this._statsInfo = ( value == null ) ? null : new global::evtedor.slapi.stateTypes.Player_statsInfo(value);
						global::System.Action<global::evtedor.slapi.stateTypes.Player_statsInfo> statsInfoChanged = this.statsInfoChanged;
						if (( statsInfoChanged != null )) {
							statsInfoChanged(this._statsInfo);
						}
						
					}
					else {
						return this.statsInfo.Dispatch(path, value);
					}
					
					break;
				}
				
				
				default:
				{
					// Unknown field: the name is put back on the stack and false is returned
					// instead of throwing.
					path.Push(key);
					return false;
				}
				
			}
			
			// Reached only when a whole field at this level was replaced and its event raised.
			return true;
		}
		
		
		/// <summary>
		/// Identity key converter, shared by all three dictionaries.
		/// </summary>
		private static string toKey(string k) {
			return k;
		}
		
		
		/// <summary>
		/// Value converter for resources: turns each raw entry into an int through Runtime.toInt.
		/// </summary>
		private static int toInt(object v) {
			return global::haxe.lang.Runtime.toInt(v);
		}
		
		
		/// <summary>
		/// Value converter for ownedWeapons: wraps each raw entry in a new OwnedWeapon.
		/// </summary>
		private static global::evtedor.slapi.stateTypes.OwnedWeapon toOwnedWeapon(object v) {
			return new global::evtedor.slapi.stateTypes.OwnedWeapon(v);
		}
		
		
		private static global::evtedor.slapi.stateTypes.ConsumableState toConsumableState(object v) {
			return new global::evtedor.slapi.stateTypes.ConsumableState(v);
		}
		
		

		/// <summary>
		/// Backing state for the properties. The fields are protected, so subclasses can read or
		/// set them directly. Doing that skips the Changed events that Dispatch raises.
		/// </summary>
		protected global::evtedor.slapi.stateTypes.PlayerAchievements _achievements;
		
		protected global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.ConsumableState, global::evtedor.slapi.stateTypes.ConsumableState> _consumables;
		
		protected global::evtedor.slapi.stateTypes.Energy _energy;
		
		protected int? _exp;
		
		protected int _extraEnergy;
		
		protected bool? _isAdmin;
		
		protected string _name;
		
		protected global::evtedor.slapi.stateTypes.PlayerOffers _offers;
		
		protected global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.OwnedWeapon, global::evtedor.slapi.stateTypes.OwnedWeapon> _ownedWeapons;
		
		protected string _primaryWeaponId;
		
		protected int? _rating;
		
		protected string _region;
		
		protected global::elravan.clientapi.DispatchingDictionary<string, int, int?> _resources;
		
		protected string _secondaryWeaponId;
		
		protected global::evtedor.slapi.stateTypes.Player_statsInfo _statsInfo;
		
	}
}
