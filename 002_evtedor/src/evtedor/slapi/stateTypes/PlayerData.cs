/*
 * Holds a player's saved state as typed fields built from a loosely typed Haxe object, and keeps
 * that state current by applying changes addressed by a path. The constructor reads all 38 fields
 * once: 19 are optional and read only when present, and 19 are read unconditionally. Ten keyed
 * maps and three nested records are wrapped in types that have their own Dispatch, so a change
 * deeper than one level is handed down to them. Dispatch replaces a field outright when the path
 * ends at it and raises that field's Changed event. Read-only properties expose the current values
 * through protected getters over protected backing fields.
 */
namespace evtedor.slapi.stateTypes {
	/// <summary>
	/// The player's whole saved state (the "self" branch). The maps are dispatching dictionaries
	/// keyed by id; fields the new player's state may lack are read only when present.
	/// </summary>
	public class PlayerData : global::elravan.clientapi.IDispatcher {
		/// <summary>
		/// Fields are read in alphabetical order, and each read uses only value, so no field
		/// depends on another and the order can change freely. A field guarded by Reflect.hasField
		/// stays at its default when absent: null for strings, the string array and the int? and
		/// double? numbers. The other fields are read without a presence check, so value is
		/// expected to carry them. The constructor raises no Changed event; handlers attached later
		/// see only changes applied through Dispatch.
		/// </summary>
		public PlayerData(object value) {
			// The first of the optional reads. When the field is missing, no conversion is
			// attempted and the string stays null, so a caller can tell "absent" apart from any
			// stored text.
			if (global::haxe.root.Reflect.hasField(value, "appsFlyerCampaign")) {
				this._appsFlyerCampaign = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "appsFlyerCampaign", 1993939646, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "appsFlyerSource")) {
				this._appsFlyerSource = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "appsFlyerSource", 955497737, true));
			}
			
			// Each map is built from the raw field plus two delegates: a string-to-string function
			// and an object-to-value function. The map instance itself is stored, so later
			// per-entry changes reach it through its own Dispatch instead of rebuilding this
			// field.
			this._boughtPacks = new global::elravan.clientapi.DispatchingDictionary<string, int, int?>(((global::System.Func<string, string>) (new global::evtedor.slapi.stateTypes.PlayerData_new_521__Fun_18().Delegate) ), ((global::System.Func<object, int>) (new global::evtedor.slapi.stateTypes.PlayerData_new_521__Fun_17().Delegate) ), global::haxe.lang.Runtime.getField(value, "boughtPacks", 933601615, true));
			// This map is typed string to string in all three type arguments, unlike the numeric
			// maps, which pair int entries with an int? third argument.
			this._collectiveMissionsFriends = new global::elravan.clientapi.DispatchingDictionary<string, string, string>(((global::System.Func<string, string>) (new global::evtedor.slapi.stateTypes.PlayerData_new_521__Fun_16().Delegate) ), ((global::System.Func<object, string>) (new global::evtedor.slapi.stateTypes.PlayerData_new_521__Fun_15().Delegate) ), global::haxe.lang.Runtime.getField(value, "collectiveMissionsFriends", 1331261344, true));
			// Optional counts are held as int?, so an absent field stays null and can be told
			// apart from a stored zero.
			if (global::haxe.root.Reflect.hasField(value, "counterIapPurchased")) {
				this._counterIapPurchased = new int?(global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "counterIapPurchased", 1033356775, true)));
			}
			
			// The current mission id, type and region id are read with no presence check, as are
			// the mission state object and the maps around them. Only the optional fields above
			// and below are guarded.
			this._currentMissionId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "currentMissionId", 564076494, true));
			// The mission state is wrapped in a MissionState rather than kept raw, so paths that
			// go below currentMissionState can be forwarded to that object's Dispatch.
			this._currentMissionState = new global::evtedor.slapi.stateTypes.MissionState(global::haxe.lang.Runtime.getField(value, "currentMissionState", 1046965246, true));
			this._currentMissionType = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "currentMissionType", 651614573, true));
			this._currentRegionId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "currentRegionId", 575135560, true));
			this._friendExchanges = new global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.FriendExchangeInfo, global::evtedor.slapi.stateTypes.FriendExchangeInfo>(((global::System.Func<string, string>) (new global::evtedor.slapi.stateTypes.PlayerData_new_521__Fun_14().Delegate) ), ((global::System.Func<object, global::evtedor.slapi.stateTypes.FriendExchangeInfo>) (new global::evtedor.slapi.stateTypes.PlayerData_new_521__Fun_13().Delegate) ), global::haxe.lang.Runtime.getField(value, "friendExchanges", 236381874, true));
			// getField_f yields a double and the C# cast truncates toward zero. For example, a
			// stored 3.9 becomes 3 and -3.9 becomes -3. missionStats and randomSeed are read the
			// same way, so these three are plain int and never null.
			this._giftCount = ((int) (global::haxe.lang.Runtime.getField_f(value, "giftCount", 626388671, true)) );
			// The entry type here is an IncomingInfo array, used for both the second and third
			// type arguments. A single key therefore maps to a whole array rather than to one
			// record.
			this._incomings = new global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.IncomingInfo[], global::evtedor.slapi.stateTypes.IncomingInfo[]>(((global::System.Func<string, string>) (new global::evtedor.slapi.stateTypes.PlayerData_new_521__Fun_12().Delegate) ), ((global::System.Func<object, global::evtedor.slapi.stateTypes.IncomingInfo[]>) (new global::evtedor.slapi.stateTypes.PlayerData_new_521__Fun_11().Delegate) ), global::haxe.lang.Runtime.getField(value, "incomings", 394496205, true));
			if (global::haxe.root.Reflect.hasField(value, "lastMissionId")) {
				this._lastMissionId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "lastMissionId", 749176337, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "lastPaymentTime")) {
				this._lastPaymentTime = new double?(global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "lastPaymentTime", 1407385469, true)));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "lastPlayMissionId")) {
				this._lastPlayMissionId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "lastPlayMissionId", 1817380477, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "mellanoDistinctId")) {
				this._mellanoDistinctId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "mellanoDistinctId", 389837281, true));
			}
			
			// The value is read straight from value with no presence check and paired with int
			// entries, the same shape as boughtPacks and paymentStatistic.
			this._missionPassCount = new global::elravan.clientapi.DispatchingDictionary<string, int, int?>(((global::System.Func<string, string>) (new global::evtedor.slapi.stateTypes.PlayerData_new_521__Fun_10().Delegate) ), ((global::System.Func<object, int>) (new global::evtedor.slapi.stateTypes.PlayerData_new_521__Fun_9().Delegate) ), global::haxe.lang.Runtime.getField(value, "missionPassCount", 1246523474, true));
			// Truncated by the cast like giftCount: a stored 12.0 becomes 12, and any fractional
			// part is dropped.
			this._missionStats = ((int) (global::haxe.lang.Runtime.getField_f(value, "missionStats", 228299315, true)) );
			if (global::haxe.root.Reflect.hasField(value, "moneySpentIapPurchased")) {
				this._moneySpentIapPurchased = new int?(global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "moneySpentIapPurchased", 1884821241, true)));
			}
			
			// A string id is read only if present; the matching time field follows separately, so
			// either one can be present without the other.
			if (global::haxe.root.Reflect.hasField(value, "nextDailyBonusId")) {
				this._nextDailyBonusId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "nextDailyBonusId", 682738452, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "nextDailyBonusTime")) {
				this._nextDailyBonusTime = new double?(global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "nextDailyBonusTime", 306262918, true)));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "nextResetGiftTime")) {
				this._nextResetGiftTime = new double?(global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "nextResetGiftTime", 1008864281, true)));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "nextResetWishTime")) {
				this._nextResetWishTime = new double?(global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "nextResetWishTime", 421390544, true)));
			}
			
			// options is wrapped in its own type, like MissionState and Player. These three are
			// the only non-map fields that take nested changes in Dispatch.
			this._options = new global::evtedor.slapi.stateTypes.PlayerData_options(global::haxe.lang.Runtime.getField(value, "options", 1610494814, true));
			this._paymentStatistic = new global::elravan.clientapi.DispatchingDictionary<string, int, int?>(((global::System.Func<string, string>) (new global::evtedor.slapi.stateTypes.PlayerData_new_521__Fun_8().Delegate) ), ((global::System.Func<object, int>) (new global::evtedor.slapi.stateTypes.PlayerData_new_521__Fun_7().Delegate) ), global::haxe.lang.Runtime.getField(value, "paymentStatistic", 1958310762, true));
			this._periodCounters = new global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.PeriodCounterState, global::evtedor.slapi.stateTypes.PeriodCounterState>(((global::System.Func<string, string>) (new global::evtedor.slapi.stateTypes.PlayerData_new_521__Fun_6().Delegate) ), ((global::System.Func<object, global::evtedor.slapi.stateTypes.PeriodCounterState>) (new global::evtedor.slapi.stateTypes.PlayerData_new_521__Fun_5().Delegate) ), global::haxe.lang.Runtime.getField(value, "periodCounters", 78050328, true));
			// The player record is read without a presence check and wrapped in Player, whose
			// Dispatch receives any path that continues below "player".
			this._player = new global::evtedor.slapi.stateTypes.Player(global::haxe.lang.Runtime.getField(value, "player", 934865761, true));
			// Same truncating cast as giftCount, so randomSeed is an int that the constructor
			// always assigns.
			this._randomSeed = ((int) (global::haxe.lang.Runtime.getField_f(value, "randomSeed", 1009094932, true)) );
			// The region map is required here and is later one of the targets for per-entry
			// forwarding in Dispatch.
			this._regions = new global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.RegionState, global::evtedor.slapi.stateTypes.RegionState>(((global::System.Func<string, string>) (new global::evtedor.slapi.stateTypes.PlayerData_new_521__Fun_4().Delegate) ), ((global::System.Func<object, global::evtedor.slapi.stateTypes.RegionState>) (new global::evtedor.slapi.stateTypes.PlayerData_new_521__Fun_3().Delegate) ), global::haxe.lang.Runtime.getField(value, "regions", 2057049343, true));
			if (global::haxe.root.Reflect.hasField(value, "registerDate")) {
				this._registerDate = new double?(global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "registerDate", 1045599793, true)));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "selectedMission")) {
				this._selectedMission = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "selectedMission", 581996337, true));
			}
			
			this._services = new global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.ServiceData, global::evtedor.slapi.stateTypes.ServiceData>(((global::System.Func<string, string>) (new global::evtedor.slapi.stateTypes.PlayerData_new_521__Fun_2().Delegate) ), ((global::System.Func<object, global::evtedor.slapi.stateTypes.ServiceData>) (new global::evtedor.slapi.stateTypes.PlayerData_new_521__Fun_1().Delegate) ), global::haxe.lang.Runtime.getField(value, "services", 1699451550, true));
			if (global::haxe.root.Reflect.hasField(value, "sessionNumber")) {
				this._sessionNumber = new int?(global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "sessionNumber", 294139583, true)));
			}
			
			// sessionTutorials is a required map of TutorialState, while tutorials, read next, is
			// an optional flat list of strings. The two are held in different shapes and change
			// through different paths.
			this._sessionTutorials = new global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.TutorialState, global::evtedor.slapi.stateTypes.TutorialState>(((global::System.Func<string, string>) (new global::evtedor.slapi.stateTypes.PlayerData_new_521__Fun_0().Delegate) ), ((global::System.Func<object, global::evtedor.slapi.stateTypes.TutorialState>) (new global::evtedor.slapi.stateTypes.PlayerData_new_521__Fun().Delegate) ), global::haxe.lang.Runtime.getField(value, "sessionTutorials", 19679455, true));
			if (global::haxe.root.Reflect.hasField(value, "tutorials")) {
				// The raw Haxe Array is copied by toStringArray into a new string[], so later
				// changes to the source array do not reach this field.
				this._tutorials = toStringArray(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(value, "tutorials", 1546132245, true)) ));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "tzOffset")) {
				this._tzOffset = new int?(global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "tzOffset", 1357535673, true)));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "userId")) {
				this._userId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "userId", 1106197254, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "wishCount")) {
				// The last guarded read. Any of these optional fields can stay null for the whole
				// life of the object if no later change sets it.
				this._wishCount = new int?(global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "wishCount", 616247848, true)));
			}
			
		}
		
		
		/// <summary>
		/// Changed events are raised only from Dispatch, after the backing field has been written,
		/// and they carry the newly stored value. Nullable parameters let a handler receive null
		/// when a change clears a field.
		/// </summary>
		public event global::System.Action<int?> wishCountChanged;
		
		public event global::System.Action<string> userIdChanged;
		
		public event global::System.Action<int?> tzOffsetChanged;
		
		/// <summary>
		/// The handler receives the same array instance that the tutorials property later returns.
		/// Writing into that array changes the stored state without raising any event.
		/// </summary>
		public event global::System.Action<string[]> tutorialsChanged;
		
		/// <summary>
		/// Map events fire only when the whole map is replaced. A change routed into the existing
		/// map goes to that map's Dispatch, and none of this class's events are raised for it.
		/// </summary>
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.TutorialState, global::evtedor.slapi.stateTypes.TutorialState>> sessionTutorialsChanged;
		
		public event global::System.Action<int?> sessionNumberChanged;
		
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.ServiceData, global::evtedor.slapi.stateTypes.ServiceData>> servicesChanged;
		
		public event global::System.Action<string> selectedMissionChanged;
		
		public event global::System.Action<double?> registerDateChanged;
		
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.RegionState, global::evtedor.slapi.stateTypes.RegionState>> regionsChanged;
		
		/// <summary>
		/// int rather than int?: giftCount, missionStats and randomSeed are never null in this
		/// class, so handlers always get a number.
		/// </summary>
		public event global::System.Action<int> randomSeedChanged;
		
		/// <summary>
		/// Raised when the whole player object is replaced, possibly with null. Changes applied
		/// inside the existing Player go through Player.Dispatch and do not raise this event.
		/// </summary>
		public event global::System.Action<global::evtedor.slapi.stateTypes.Player> playerChanged;
		
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.PeriodCounterState, global::evtedor.slapi.stateTypes.PeriodCounterState>> periodCountersChanged;
		
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, int, int?>> paymentStatisticChanged;
		
		/// <summary>
		/// Raised only on a whole replace of options; nested option changes are handled by
		/// PlayerData_options.Dispatch and do not pass through this event.
		/// </summary>
		public event global::System.Action<global::evtedor.slapi.stateTypes.PlayerData_options> optionsChanged;
		
		public event global::System.Action<double?> nextResetWishTimeChanged;
		
		public event global::System.Action<double?> nextResetGiftTimeChanged;
		
		public event global::System.Action<double?> nextDailyBonusTimeChanged;
		
		public event global::System.Action<string> nextDailyBonusIdChanged;
		
		public event global::System.Action<int?> moneySpentIapPurchasedChanged;
		
		public event global::System.Action<int> missionStatsChanged;
		
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, int, int?>> missionPassCountChanged;
		
		public event global::System.Action<string> mellanoDistinctIdChanged;
		
		public event global::System.Action<string> lastPlayMissionIdChanged;
		
		public event global::System.Action<double?> lastPaymentTimeChanged;
		
		public event global::System.Action<string> lastMissionIdChanged;
		
		/// <summary>
		/// Fires with the new map after a whole replace. A handler that keeps the old map keeps a
		/// separate instance that no later change will reach.
		/// </summary>
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.IncomingInfo[], global::evtedor.slapi.stateTypes.IncomingInfo[]>> incomingsChanged;
		
		public event global::System.Action<int> giftCountChanged;
		
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.FriendExchangeInfo, global::evtedor.slapi.stateTypes.FriendExchangeInfo>> friendExchangesChanged;
		
		public event global::System.Action<string> currentRegionIdChanged;
		
		public event global::System.Action<string> currentMissionTypeChanged;
		
		public event global::System.Action<global::evtedor.slapi.stateTypes.MissionState> currentMissionStateChanged;
		
		public event global::System.Action<string> currentMissionIdChanged;
		
		public event global::System.Action<int?> counterIapPurchasedChanged;
		
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, string, string>> collectiveMissionsFriendsChanged;
		
		public event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, int, int?>> boughtPacksChanged;
		
		public event global::System.Action<string> appsFlyerSourceChanged;
		
		public event global::System.Action<string> appsFlyerCampaignChanged;
		
		
		/// <summary>
		/// Each property forwards to a protected _get_ method instead of reading the field
		/// directly. The result reflects the latest Dispatch, or null when the field was absent at
		/// construction and has not been set since.
		/// </summary>
		public int? wishCount {
			get {
				return this._get_wishCount();
			}
		}
		
		
		public string userId {
			get {
				return this._get_userId();
			}
		}
		
		
		public int? tzOffset {
			get {
				return this._get_tzOffset();
			}
		}
		
		
		/// <summary>
		/// Returns the stored array itself, with no copy made. Callers that change elements change
		/// this object's state silently.
		/// </summary>
		public string[] tutorials {
			get {
				return this._get_tutorials();
			}
		}
		
		
		/// <summary>
		/// Returns the live map. After a whole-map replace, any reference taken earlier still
		/// points to the discarded instance, so callers that cache it should re-read the property
		/// or listen to sessionTutorialsChanged.
		/// </summary>
		public global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.TutorialState, global::evtedor.slapi.stateTypes.TutorialState> sessionTutorials {
			get {
				return this._get_sessionTutorials();
			}
		}
		
		
		public int? sessionNumber {
			get {
				return this._get_sessionNumber();
			}
		}
		
		
		public global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.ServiceData, global::evtedor.slapi.stateTypes.ServiceData> services {
			get {
				return this._get_services();
			}
		}
		
		
		public string selectedMission {
			get {
				return this._get_selectedMission();
			}
		}
		
		
		public double? registerDate {
			get {
				return this._get_registerDate();
			}
		}
		
		
		public global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.RegionState, global::evtedor.slapi.stateTypes.RegionState> regions {
			get {
				return this._get_regions();
			}
		}
		
		
		/// <summary>
		/// Never null: the value is the truncated number from construction or the toInt result of
		/// the last change to randomSeed.
		/// </summary>
		public int randomSeed {
			get {
				return this._get_randomSeed();
			}
		}
		
		
		/// <summary>
		/// A reference taken before a whole-object replace keeps pointing to the old Player, while
		/// later nested changes are forwarded to the new one.
		/// </summary>
		public global::evtedor.slapi.stateTypes.Player player {
			get {
				return this._get_player();
			}
		}
		
		
		public global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.PeriodCounterState, global::evtedor.slapi.stateTypes.PeriodCounterState> periodCounters {
			get {
				return this._get_periodCounters();
			}
		}
		
		
		public global::elravan.clientapi.DispatchingDictionary<string, int, int?> paymentStatistic {
			get {
				return this._get_paymentStatistic();
			}
		}
		
		
		/// <summary>
		/// Same instance that Dispatch forwards nested option paths to. It is null only after a
		/// change that set options to null.
		/// </summary>
		public global::evtedor.slapi.stateTypes.PlayerData_options options {
			get {
				return this._get_options();
			}
		}
		
		
		public double? nextResetWishTime {
			get {
				return this._get_nextResetWishTime();
			}
		}
		
		
		public double? nextResetGiftTime {
			get {
				return this._get_nextResetGiftTime();
			}
		}
		
		
		public double? nextDailyBonusTime {
			get {
				return this._get_nextDailyBonusTime();
			}
		}
		
		
		public string nextDailyBonusId {
			get {
				return this._get_nextDailyBonusId();
			}
		}
		
		
		public int? moneySpentIapPurchased {
			get {
				return this._get_moneySpentIapPurchased();
			}
		}
		
		
		/// <summary>
		/// Not nullable, so an unset count cannot be told apart from zero here, unlike the int?
		/// counts such as counterIapPurchased.
		/// </summary>
		public int missionStats {
			get {
				return this._get_missionStats();
			}
		}
		
		
		public global::elravan.clientapi.DispatchingDictionary<string, int, int?> missionPassCount {
			get {
				return this._get_missionPassCount();
			}
		}
		
		
		public string mellanoDistinctId {
			get {
				return this._get_mellanoDistinctId();
			}
		}
		
		
		public string lastPlayMissionId {
			get {
				return this._get_lastPlayMissionId();
			}
		}
		
		
		public double? lastPaymentTime {
			get {
				return this._get_lastPaymentTime();
			}
		}
		
		
		public string lastMissionId {
			get {
				return this._get_lastMissionId();
			}
		}
		
		
		public global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.IncomingInfo[], global::evtedor.slapi.stateTypes.IncomingInfo[]> incomings {
			get {
				return this._get_incomings();
			}
		}
		
		
		/// <summary>
		/// Holds either the truncated constructor value or the toInt result of the last change to
		/// giftCount; there is no null state.
		/// </summary>
		public int giftCount {
			get {
				return this._get_giftCount();
			}
		}
		
		
		public global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.FriendExchangeInfo, global::evtedor.slapi.stateTypes.FriendExchangeInfo> friendExchanges {
			get {
				return this._get_friendExchanges();
			}
		}
		
		
		public string currentRegionId {
			get {
				return this._get_currentRegionId();
			}
		}
		
		
		public string currentMissionType {
			get {
				return this._get_currentMissionType();
			}
		}
		
		
		/// <summary>
		/// Dispatch forwards nested mission-state paths through this property, so it returns the
		/// same object those changes are applied to.
		/// </summary>
		public global::evtedor.slapi.stateTypes.MissionState currentMissionState {
			get {
				return this._get_currentMissionState();
			}
		}
		
		
		public string currentMissionId {
			get {
				return this._get_currentMissionId();
			}
		}
		
		
		public int? counterIapPurchased {
			get {
				return this._get_counterIapPurchased();
			}
		}
		
		
		public global::elravan.clientapi.DispatchingDictionary<string, string, string> collectiveMissionsFriends {
			get {
				return this._get_collectiveMissionsFriends();
			}
		}
		
		
		public global::elravan.clientapi.DispatchingDictionary<string, int, int?> boughtPacks {
			get {
				return this._get_boughtPacks();
			}
		}
		
		
		public string appsFlyerSource {
			get {
				return this._get_appsFlyerSource();
			}
		}
		
		
		public string appsFlyerCampaign {
			get {
				return this._get_appsFlyerCampaign();
			}
		}
		
		
		/// <summary>
		/// Each getter is a plain field read. The properties call these protected methods, so a
		/// subclass can call them too, but because they are not virtual a subclass cannot override
		/// them to change what the properties return.
		/// </summary>
		protected string _get_appsFlyerCampaign() {
			return this._appsFlyerCampaign;
		}
		
		
		protected string _get_appsFlyerSource() {
			return this._appsFlyerSource;
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, int, int?> _get_boughtPacks() {
			return this._boughtPacks;
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, string, string> _get_collectiveMissionsFriends() {
			return this._collectiveMissionsFriends;
		}
		
		
		protected int? _get_counterIapPurchased() {
			return this._counterIapPurchased;
		}
		
		
		protected string _get_currentMissionId() {
			return this._currentMissionId;
		}
		
		
		protected global::evtedor.slapi.stateTypes.MissionState _get_currentMissionState() {
			return this._currentMissionState;
		}
		
		
		protected string _get_currentMissionType() {
			return this._currentMissionType;
		}
		
		
		protected string _get_currentRegionId() {
			return this._currentRegionId;
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.FriendExchangeInfo, global::evtedor.slapi.stateTypes.FriendExchangeInfo> _get_friendExchanges() {
			return this._friendExchanges;
		}
		
		
		/// <summary>
		/// Returns the int directly; no nullable wrapper is involved because the constructor always
		/// assigns this field.
		/// </summary>
		protected int _get_giftCount() {
			return this._giftCount;
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.IncomingInfo[], global::evtedor.slapi.stateTypes.IncomingInfo[]> _get_incomings() {
			return this._incomings;
		}
		
		
		protected string _get_lastMissionId() {
			return this._lastMissionId;
		}
		
		
		protected double? _get_lastPaymentTime() {
			return this._lastPaymentTime;
		}
		
		
		protected string _get_lastPlayMissionId() {
			return this._lastPlayMissionId;
		}
		
		
		protected string _get_mellanoDistinctId() {
			return this._mellanoDistinctId;
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, int, int?> _get_missionPassCount() {
			return this._missionPassCount;
		}
		
		
		protected int _get_missionStats() {
			return this._missionStats;
		}
		
		
		protected int? _get_moneySpentIapPurchased() {
			return this._moneySpentIapPurchased;
		}
		
		
		protected string _get_nextDailyBonusId() {
			return this._nextDailyBonusId;
		}
		
		
		protected double? _get_nextDailyBonusTime() {
			return this._nextDailyBonusTime;
		}
		
		
		protected double? _get_nextResetGiftTime() {
			return this._nextResetGiftTime;
		}
		
		
		protected double? _get_nextResetWishTime() {
			return this._nextResetWishTime;
		}
		
		
		/// <summary>
		/// Returns the stored options object, which Dispatch reads through the options property
		/// when forwarding nested paths.
		/// </summary>
		protected global::evtedor.slapi.stateTypes.PlayerData_options _get_options() {
			return this._options;
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, int, int?> _get_paymentStatistic() {
			return this._paymentStatistic;
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.PeriodCounterState, global::evtedor.slapi.stateTypes.PeriodCounterState> _get_periodCounters() {
			return this._periodCounters;
		}
		
		
		protected global::evtedor.slapi.stateTypes.Player _get_player() {
			return this._player;
		}
		
		
		protected int _get_randomSeed() {
			return this._randomSeed;
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.RegionState, global::evtedor.slapi.stateTypes.RegionState> _get_regions() {
			return this._regions;
		}
		
		
		protected double? _get_registerDate() {
			return this._registerDate;
		}
		
		
		protected string _get_selectedMission() {
			return this._selectedMission;
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.ServiceData, global::evtedor.slapi.stateTypes.ServiceData> _get_services() {
			return this._services;
		}
		
		
		protected int? _get_sessionNumber() {
			return this._sessionNumber;
		}
		
		
		protected global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.TutorialState, global::evtedor.slapi.stateTypes.TutorialState> _get_sessionTutorials() {
			return this._sessionTutorials;
		}
		
		
		/// <summary>
		/// Returns null when tutorials was absent at construction and no change has set it since.
		/// </summary>
		protected string[] _get_tutorials() {
			return this._tutorials;
		}
		
		
		protected int? _get_tzOffset() {
			return this._tzOffset;
		}
		
		
		protected string _get_userId() {
			return this._userId;
		}
		
		
		protected int? _get_wishCount() {
			return this._wishCount;
		}
		
		
		/// <summary>
		/// Applies one replayed change; the top of path is the field name at this level. A change
		/// with more segments goes on to the field's own dispatcher. An unknown name is pushed back
		/// and false returned, so that the caller's stack is as it was.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			// The key is popped before matching, so this level consumes exactly one segment. For a
			// nested field, what remains on the stack is the path the child sees.
			string key = path.Pop();
			// hasNext chooses between replacing this field (the last segment) and forwarding
			// deeper. For example, a stack with "regions" on top and "r1" below pops "regions",
			// leaves one segment, and hands ["r1"] and the value to regions.Dispatch.
			bool hasNext = path.Count > 0;
			// The C# switch on string matches exact, case-sensitive names, so a key that differs
			// only in case falls through to default.
			switch (key) {
				case "appsFlyerCampaign":
				{
					if ( ! (hasNext) ) {
						// A null value is stored as null without conversion; any other value is
						// turned into its string form by Runtime.toString.
						this._appsFlyerCampaign = ( value == null ) ? null : global::haxe.lang.Runtime.toString(value);
						// Copying the event to a local before the null test means a handler
						// removed between the test and the call cannot cause a
						// NullReferenceException. The same pattern is used in every case below.
						global::System.Action<string> appsFlyerCampaignChanged = this.appsFlyerCampaignChanged;
						if (( appsFlyerCampaignChanged != null )) {
							appsFlyerCampaignChanged(this._appsFlyerCampaign);
						}
						
					}
					else {
						// Plain fields have no children, so a longer path throws. The key has
						// already been popped and is not pushed back, so the caller's stack is
						// left one segment shorter.
						throw new global::System.Exception("Invalid change dispatch: appsFlyerCampaign");
					}
					
					break;
				}
				
				
				case "appsFlyerSource":
				{
					if ( ! (hasNext) ) {
						this._appsFlyerSource = ( value == null ) ? null : global::haxe.lang.Runtime.toString(value);
						global::System.Action<string> appsFlyerSourceChanged = this.appsFlyerSourceChanged;
						if (( appsFlyerSourceChanged != null )) {
							appsFlyerSourceChanged(this._appsFlyerSource);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: appsFlyerSource");
					}
					
					break;
				}
				
				
				case "boughtPacks":
				{
					if ( ! (hasNext) ) {
						// A whole-map replace builds a new map from value using a new pair of
						// delegate objects. The old map is dropped, and the event carries the new
						// instance.
						this._boughtPacks = new global::elravan.clientapi.DispatchingDictionary<string, int, int?>(((global::System.Func<string, string>) (new global::evtedor.slapi.stateTypes.PlayerData_Dispatch_521__Fun_18().Delegate) ), ((global::System.Func<object, int>) (new global::evtedor.slapi.stateTypes.PlayerData_Dispatch_521__Fun_17().Delegate) ), value);
						global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, int, int?>> boughtPacksChanged = this.boughtPacksChanged;
						if (( boughtPacksChanged != null )) {
							boughtPacksChanged(this._boughtPacks);
						}
						
					}
					else {
						// For a per-entry change, the map's own Dispatch result is returned
						// unchanged: a key it rejects shows up here as false, and this class
						// raises no event.
						return this.boughtPacks.Dispatch(path, value);
					}
					
					break;
				}
				
				
				case "collectiveMissionsFriends":
				{
					if ( ! (hasNext) ) {
						this._collectiveMissionsFriends = new global::elravan.clientapi.DispatchingDictionary<string, string, string>(((global::System.Func<string, string>) (new global::evtedor.slapi.stateTypes.PlayerData_Dispatch_521__Fun_16().Delegate) ), ((global::System.Func<object, string>) (new global::evtedor.slapi.stateTypes.PlayerData_Dispatch_521__Fun_15().Delegate) ), value);
						global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, string, string>> collectiveMissionsFriendsChanged = this.collectiveMissionsFriendsChanged;
						if (( collectiveMissionsFriendsChanged != null )) {
							collectiveMissionsFriendsChanged(this._collectiveMissionsFriends);
						}
						
					}
					else {
						return this.collectiveMissionsFriends.Dispatch(path, value);
					}
					
					break;
				}
				
				
				case "counterIapPurchased":
				{
					if ( ! (hasNext) ) {
						// null clears the count to an empty int?; any other value goes through
						// toInt. For example, value 7 stores 7 and the handler receives 7.
						this._counterIapPurchased = ( value == null ) ? default(int?) : new int?(global::haxe.lang.Runtime.toInt(value));
						global::System.Action<int?> counterIapPurchasedChanged = this.counterIapPurchasedChanged;
						if (( counterIapPurchasedChanged != null )) {
							counterIapPurchasedChanged(this._counterIapPurchased);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: counterIapPurchased");
					}
					
					break;
				}
				
				
				case "currentMissionId":
				{
					if ( ! (hasNext) ) {
						this._currentMissionId = ( value == null ) ? null : global::haxe.lang.Runtime.toString(value);
						global::System.Action<string> currentMissionIdChanged = this.currentMissionIdChanged;
						if (( currentMissionIdChanged != null )) {
							currentMissionIdChanged(this._currentMissionId);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: currentMissionId");
					}
					
					break;
				}
				
				
				case "currentMissionState":
				{
					if ( ! (hasNext) ) {
						// A record is rebuilt from value on replace, and null stores null without
						// constructing anything. A later path that continues below
						// currentMissionState calls Dispatch on whatever object is stored at that
						// point.
						this._currentMissionState = ( value == null ) ? null : new global::evtedor.slapi.stateTypes.MissionState(value);
						global::System.Action<global::evtedor.slapi.stateTypes.MissionState> currentMissionStateChanged = this.currentMissionStateChanged;
						if (( currentMissionStateChanged != null )) {
							currentMissionStateChanged(this._currentMissionState);
						}
						
					}
					else {
						// Forwards through the property, which returns the same field via
						// _get_currentMissionState, and passes the child's result back up.
						return this.currentMissionState.Dispatch(path, value);
					}
					
					break;
				}
				
				
				case "currentMissionType":
				{
					if ( ! (hasNext) ) {
						this._currentMissionType = ( value == null ) ? null : global::haxe.lang.Runtime.toString(value);
						global::System.Action<string> currentMissionTypeChanged = this.currentMissionTypeChanged;
						if (( currentMissionTypeChanged != null )) {
							currentMissionTypeChanged(this._currentMissionType);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: currentMissionType");
					}
					
					break;
				}
				
				
				case "currentRegionId":
				{
					if ( ! (hasNext) ) {
						this._currentRegionId = ( value == null ) ? null : global::haxe.lang.Runtime.toString(value);
						global::System.Action<string> currentRegionIdChanged = this.currentRegionIdChanged;
						if (( currentRegionIdChanged != null )) {
							currentRegionIdChanged(this._currentRegionId);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: currentRegionId");
					}
					
					break;
				}
				
				
				case "friendExchanges":
				{
					if ( ! (hasNext) ) {
						this._friendExchanges = new global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.FriendExchangeInfo, global::evtedor.slapi.stateTypes.FriendExchangeInfo>(((global::System.Func<string, string>) (new global::evtedor.slapi.stateTypes.PlayerData_Dispatch_521__Fun_14().Delegate) ), ((global::System.Func<object, global::evtedor.slapi.stateTypes.FriendExchangeInfo>) (new global::evtedor.slapi.stateTypes.PlayerData_Dispatch_521__Fun_13().Delegate) ), value);
						global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.FriendExchangeInfo, global::evtedor.slapi.stateTypes.FriendExchangeInfo>> friendExchangesChanged = this.friendExchangesChanged;
						if (( friendExchangesChanged != null )) {
							friendExchangesChanged(this._friendExchanges);
						}
						
					}
					else {
						return this.friendExchanges.Dispatch(path, value);
					}
					
					break;
				}
				
				
				case "giftCount":
				{
					if ( ! (hasNext) ) {
						// Unlike the int? fields, there is no null test here: the toInt result is
						// stored directly in a non-nullable int, and the handler always receives a
						// number.
						this._giftCount = global::haxe.lang.Runtime.toInt(value);
						global::System.Action<int> giftCountChanged = this.giftCountChanged;
						if (( giftCountChanged != null )) {
							giftCountChanged(this._giftCount);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: giftCount");
					}
					
					break;
				}
				
				
				case "incomings":
				{
					if ( ! (hasNext) ) {
						this._incomings = new global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.IncomingInfo[], global::evtedor.slapi.stateTypes.IncomingInfo[]>(((global::System.Func<string, string>) (new global::evtedor.slapi.stateTypes.PlayerData_Dispatch_521__Fun_12().Delegate) ), ((global::System.Func<object, global::evtedor.slapi.stateTypes.IncomingInfo[]>) (new global::evtedor.slapi.stateTypes.PlayerData_Dispatch_521__Fun_11().Delegate) ), value);
						global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.IncomingInfo[], global::evtedor.slapi.stateTypes.IncomingInfo[]>> incomingsChanged = this.incomingsChanged;
						if (( incomingsChanged != null )) {
							incomingsChanged(this._incomings);
						}
						
					}
					else {
						return this.incomings.Dispatch(path, value);
					}
					
					break;
				}
				
				
				case "lastMissionId":
				{
					if ( ! (hasNext) ) {
						this._lastMissionId = ( value == null ) ? null : global::haxe.lang.Runtime.toString(value);
						global::System.Action<string> lastMissionIdChanged = this.lastMissionIdChanged;
						if (( lastMissionIdChanged != null )) {
							lastMissionIdChanged(this._lastMissionId);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: lastMissionId");
					}
					
					break;
				}
				
				
				case "lastPaymentTime":
				{
					if ( ! (hasNext) ) {
						this._lastPaymentTime = ( value == null ) ? default(double?) : new double?(global::haxe.lang.Runtime.toDouble(value));
						global::System.Action<double?> lastPaymentTimeChanged = this.lastPaymentTimeChanged;
						if (( lastPaymentTimeChanged != null )) {
							lastPaymentTimeChanged(this._lastPaymentTime);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: lastPaymentTime");
					}
					
					break;
				}
				
				
				case "lastPlayMissionId":
				{
					if ( ! (hasNext) ) {
						this._lastPlayMissionId = ( value == null ) ? null : global::haxe.lang.Runtime.toString(value);
						global::System.Action<string> lastPlayMissionIdChanged = this.lastPlayMissionIdChanged;
						if (( lastPlayMissionIdChanged != null )) {
							lastPlayMissionIdChanged(this._lastPlayMissionId);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: lastPlayMissionId");
					}
					
					break;
				}
				
				
				case "mellanoDistinctId":
				{
					if ( ! (hasNext) ) {
						this._mellanoDistinctId = ( value == null ) ? null : global::haxe.lang.Runtime.toString(value);
						global::System.Action<string> mellanoDistinctIdChanged = this.mellanoDistinctIdChanged;
						if (( mellanoDistinctIdChanged != null )) {
							mellanoDistinctIdChanged(this._mellanoDistinctId);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: mellanoDistinctId");
					}
					
					break;
				}
				
				
				case "missionPassCount":
				{
					if ( ! (hasNext) ) {
						this._missionPassCount = new global::elravan.clientapi.DispatchingDictionary<string, int, int?>(((global::System.Func<string, string>) (new global::evtedor.slapi.stateTypes.PlayerData_Dispatch_521__Fun_10().Delegate) ), ((global::System.Func<object, int>) (new global::evtedor.slapi.stateTypes.PlayerData_Dispatch_521__Fun_9().Delegate) ), value);
						global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, int, int?>> missionPassCountChanged = this.missionPassCountChanged;
						if (( missionPassCountChanged != null )) {
							missionPassCountChanged(this._missionPassCount);
						}
						
					}
					else {
						return this.missionPassCount.Dispatch(path, value);
					}
					
					break;
				}
				
				
				case "missionStats":
				{
					if ( ! (hasNext) ) {
						this._missionStats = global::haxe.lang.Runtime.toInt(value);
						global::System.Action<int> missionStatsChanged = this.missionStatsChanged;
						if (( missionStatsChanged != null )) {
							missionStatsChanged(this._missionStats);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: missionStats");
					}
					
					break;
				}
				
				
				case "moneySpentIapPurchased":
				{
					if ( ! (hasNext) ) {
						this._moneySpentIapPurchased = ( value == null ) ? default(int?) : new int?(global::haxe.lang.Runtime.toInt(value));
						global::System.Action<int?> moneySpentIapPurchasedChanged = this.moneySpentIapPurchasedChanged;
						if (( moneySpentIapPurchasedChanged != null )) {
							moneySpentIapPurchasedChanged(this._moneySpentIapPurchased);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: moneySpentIapPurchased");
					}
					
					break;
				}
				
				
				case "nextDailyBonusId":
				{
					if ( ! (hasNext) ) {
						this._nextDailyBonusId = ( value == null ) ? null : global::haxe.lang.Runtime.toString(value);
						global::System.Action<string> nextDailyBonusIdChanged = this.nextDailyBonusIdChanged;
						if (( nextDailyBonusIdChanged != null )) {
							nextDailyBonusIdChanged(this._nextDailyBonusId);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: nextDailyBonusId");
					}
					
					break;
				}
				
				
				case "nextDailyBonusTime":
				{
					if ( ! (hasNext) ) {
						this._nextDailyBonusTime = ( value == null ) ? default(double?) : new double?(global::haxe.lang.Runtime.toDouble(value));
						global::System.Action<double?> nextDailyBonusTimeChanged = this.nextDailyBonusTimeChanged;
						if (( nextDailyBonusTimeChanged != null )) {
							nextDailyBonusTimeChanged(this._nextDailyBonusTime);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: nextDailyBonusTime");
					}
					
					break;
				}
				
				
				case "nextResetGiftTime":
				{
					if ( ! (hasNext) ) {
						this._nextResetGiftTime = ( value == null ) ? default(double?) : new double?(global::haxe.lang.Runtime.toDouble(value));
						global::System.Action<double?> nextResetGiftTimeChanged = this.nextResetGiftTimeChanged;
						if (( nextResetGiftTimeChanged != null )) {
							nextResetGiftTimeChanged(this._nextResetGiftTime);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: nextResetGiftTime");
					}
					
					break;
				}
				
				
				case "nextResetWishTime":
				{
					if ( ! (hasNext) ) {
						this._nextResetWishTime = ( value == null ) ? default(double?) : new double?(global::haxe.lang.Runtime.toDouble(value));
						global::System.Action<double?> nextResetWishTimeChanged = this.nextResetWishTimeChanged;
						if (( nextResetWishTimeChanged != null )) {
							nextResetWishTimeChanged(this._nextResetWishTime);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: nextResetWishTime");
					}
					
					break;
				}
				
				
				case "options":
				{
					if ( ! (hasNext) ) {
						// Same replace-or-null rule as currentMissionState and player, the two
						// other record fields.
						this._options = ( value == null ) ? null : new global::evtedor.slapi.stateTypes.PlayerData_options(value);
						global::System.Action<global::evtedor.slapi.stateTypes.PlayerData_options> optionsChanged = this.optionsChanged;
						if (( optionsChanged != null )) {
							optionsChanged(this._options);
						}
						
					}
					else {
						// Any path below options is handed to the stored options object, and its
						// boolean result is returned without raising optionsChanged.
						return this.options.Dispatch(path, value);
					}
					
					break;
				}
				
				
				case "paymentStatistic":
				{
					if ( ! (hasNext) ) {
						this._paymentStatistic = new global::elravan.clientapi.DispatchingDictionary<string, int, int?>(((global::System.Func<string, string>) (new global::evtedor.slapi.stateTypes.PlayerData_Dispatch_521__Fun_8().Delegate) ), ((global::System.Func<object, int>) (new global::evtedor.slapi.stateTypes.PlayerData_Dispatch_521__Fun_7().Delegate) ), value);
						global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, int, int?>> paymentStatisticChanged = this.paymentStatisticChanged;
						if (( paymentStatisticChanged != null )) {
							paymentStatisticChanged(this._paymentStatistic);
						}
						
					}
					else {
						return this.paymentStatistic.Dispatch(path, value);
					}
					
					break;
				}
				
				
				case "periodCounters":
				{
					if ( ! (hasNext) ) {
						this._periodCounters = new global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.PeriodCounterState, global::evtedor.slapi.stateTypes.PeriodCounterState>(((global::System.Func<string, string>) (new global::evtedor.slapi.stateTypes.PlayerData_Dispatch_521__Fun_6().Delegate) ), ((global::System.Func<object, global::evtedor.slapi.stateTypes.PeriodCounterState>) (new global::evtedor.slapi.stateTypes.PlayerData_Dispatch_521__Fun_5().Delegate) ), value);
						global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.PeriodCounterState, global::evtedor.slapi.stateTypes.PeriodCounterState>> periodCountersChanged = this.periodCountersChanged;
						if (( periodCountersChanged != null )) {
							periodCountersChanged(this._periodCounters);
						}
						
					}
					else {
						return this.periodCounters.Dispatch(path, value);
					}
					
					break;
				}
				
				
				case "player":
				{
					if ( ! (hasNext) ) {
						this._player = ( value == null ) ? null : new global::evtedor.slapi.stateTypes.Player(value);
						global::System.Action<global::evtedor.slapi.stateTypes.Player> playerChanged = this.playerChanged;
						if (( playerChanged != null )) {
							playerChanged(this._player);
						}
						
					}
					else {
						// Nested player changes go to Player.Dispatch. The return value tells the
						// caller whether the rest of the path was recognised there.
						return this.player.Dispatch(path, value);
					}
					
					break;
				}
				
				
				case "randomSeed":
				{
					if ( ! (hasNext) ) {
						// Same as giftCount: no null test, and the toInt result is stored in a
						// plain int.
						this._randomSeed = global::haxe.lang.Runtime.toInt(value);
						global::System.Action<int> randomSeedChanged = this.randomSeedChanged;
						if (( randomSeedChanged != null )) {
							randomSeedChanged(this._randomSeed);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: randomSeed");
					}
					
					break;
				}
				
				
				case "regions":
				{
					if ( ! (hasNext) ) {
						this._regions = new global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.RegionState, global::evtedor.slapi.stateTypes.RegionState>(((global::System.Func<string, string>) (new global::evtedor.slapi.stateTypes.PlayerData_Dispatch_521__Fun_4().Delegate) ), ((global::System.Func<object, global::evtedor.slapi.stateTypes.RegionState>) (new global::evtedor.slapi.stateTypes.PlayerData_Dispatch_521__Fun_3().Delegate) ), value);
						global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.RegionState, global::evtedor.slapi.stateTypes.RegionState>> regionsChanged = this.regionsChanged;
						if (( regionsChanged != null )) {
							regionsChanged(this._regions);
						}
						
					}
					else {
						return this.regions.Dispatch(path, value);
					}
					
					break;
				}
				
				
				case "registerDate":
				{
					if ( ! (hasNext) ) {
						this._registerDate = ( value == null ) ? default(double?) : new double?(global::haxe.lang.Runtime.toDouble(value));
						global::System.Action<double?> registerDateChanged = this.registerDateChanged;
						if (( registerDateChanged != null )) {
							registerDateChanged(this._registerDate);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: registerDate");
					}
					
					break;
				}
				
				
				case "selectedMission":
				{
					if ( ! (hasNext) ) {
						this._selectedMission = ( value == null ) ? null : global::haxe.lang.Runtime.toString(value);
						global::System.Action<string> selectedMissionChanged = this.selectedMissionChanged;
						if (( selectedMissionChanged != null )) {
							selectedMissionChanged(this._selectedMission);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: selectedMission");
					}
					
					break;
				}
				
				
				case "services":
				{
					if ( ! (hasNext) ) {
						this._services = new global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.ServiceData, global::evtedor.slapi.stateTypes.ServiceData>(((global::System.Func<string, string>) (new global::evtedor.slapi.stateTypes.PlayerData_Dispatch_521__Fun_2().Delegate) ), ((global::System.Func<object, global::evtedor.slapi.stateTypes.ServiceData>) (new global::evtedor.slapi.stateTypes.PlayerData_Dispatch_521__Fun_1().Delegate) ), value);
						global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.ServiceData, global::evtedor.slapi.stateTypes.ServiceData>> servicesChanged = this.servicesChanged;
						if (( servicesChanged != null )) {
							servicesChanged(this._services);
						}
						
					}
					else {
						return this.services.Dispatch(path, value);
					}
					
					break;
				}
				
				
				case "sessionNumber":
				{
					if ( ! (hasNext) ) {
						this._sessionNumber = ( value == null ) ? default(int?) : new int?(global::haxe.lang.Runtime.toInt(value));
						global::System.Action<int?> sessionNumberChanged = this.sessionNumberChanged;
						if (( sessionNumberChanged != null )) {
							sessionNumberChanged(this._sessionNumber);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: sessionNumber");
					}
					
					break;
				}
				
				
				case "sessionTutorials":
				{
					if ( ! (hasNext) ) {
						this._sessionTutorials = new global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.TutorialState, global::evtedor.slapi.stateTypes.TutorialState>(((global::System.Func<string, string>) (new global::evtedor.slapi.stateTypes.PlayerData_Dispatch_521__Fun_0().Delegate) ), ((global::System.Func<object, global::evtedor.slapi.stateTypes.TutorialState>) (new global::evtedor.slapi.stateTypes.PlayerData_Dispatch_521__Fun().Delegate) ), value);
						global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.TutorialState, global::evtedor.slapi.stateTypes.TutorialState>> sessionTutorialsChanged = this.sessionTutorialsChanged;
						if (( sessionTutorialsChanged != null )) {
							sessionTutorialsChanged(this._sessionTutorials);
						}
						
					}
					else {
						return this.sessionTutorials.Dispatch(path, value);
					}
					
					break;
				}
				
				
				case "tutorials":
				{
					if ( ! (hasNext) ) {
						// value must be a non-null Haxe Array; any other type fails the cast with
						// an InvalidCastException. Its elements are copied into a new string[],
						// and that new array is what the event and the property hand out.
						this._tutorials = toStringArray(((global::haxe.root.Array) (value) ));
						global::System.Action<string[]> tutorialsChanged = this.tutorialsChanged;
						if (( tutorialsChanged != null )) {
							tutorialsChanged(this._tutorials);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: tutorials");
					}
					
					break;
				}
				
				
				case "tzOffset":
				{
					if ( ! (hasNext) ) {
						this._tzOffset = ( value == null ) ? default(int?) : new int?(global::haxe.lang.Runtime.toInt(value));
						global::System.Action<int?> tzOffsetChanged = this.tzOffsetChanged;
						if (( tzOffsetChanged != null )) {
							tzOffsetChanged(this._tzOffset);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: tzOffset");
					}
					
					break;
				}
				
				
				case "userId":
				{
					if ( ! (hasNext) ) {
						this._userId = ( value == null ) ? null : global::haxe.lang.Runtime.toString(value);
						global::System.Action<string> userIdChanged = this.userIdChanged;
						if (( userIdChanged != null )) {
							userIdChanged(this._userId);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: userId");
					}
					
					break;
				}
				
				
				case "wishCount":
				{
					if ( ! (hasNext) ) {
						this._wishCount = ( value == null ) ? default(int?) : new int?(global::haxe.lang.Runtime.toInt(value));
						global::System.Action<int?> wishCountChanged = this.wishCountChanged;
						if (( wishCountChanged != null )) {
							wishCountChanged(this._wishCount);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: wishCount");
					}
					
					break;
				}
				
				
				default:
				{
					// Putting the key back leaves the stack as it was on entry, which lets a
					// caller try another dispatcher with the same stack.
					path.Push(key);
					return false;
				}
				
			}
			
			// Reached after any successful replace in this class. Nested cases return their
			// child's result earlier and never reach this line.
			return true;
		}
		
		
		/// <summary>
		/// Builds a new string[] with the same length as the Haxe Array and converts each element
		/// with Runtime.toString. An empty Array gives an empty string[], and a null array fails at
		/// array.length with a NullReferenceException. For example, a three-element Array gives a
		/// string[3] filled in index order 0, 1, 2.
		/// </summary>
		private static string[] toStringArray(global::haxe.root.Array array) {
			string[] result = new string[array.length];
			// The loop bound is result.Length, which equals array.length read once when the result
			// was allocated.
			for (int i = 0; i < result.Length; i++) {
				result[i] = global::haxe.lang.Runtime.toString(array.__get(i));
			}
			
			return result;
		}
		
		
		/// <summary>
		/// Backing fields are protected. Within this class they are written only by the constructor
		/// and by Dispatch, and optional fields keep their null default until a value arrives.
		/// </summary>
		protected string _appsFlyerCampaign;
		
		protected string _appsFlyerSource;
		
		/// <summary>
		/// Map fields are reassigned as a whole on replace, so their identity changes. Entry-level
		/// changes go through the current instance's Dispatch.
		/// </summary>
		protected global::elravan.clientapi.DispatchingDictionary<string, int, int?> _boughtPacks;
		
		protected global::elravan.clientapi.DispatchingDictionary<string, string, string> _collectiveMissionsFriends;
		
		protected int? _counterIapPurchased;
		
		protected string _currentMissionId;
		
		protected global::evtedor.slapi.stateTypes.MissionState _currentMissionState;
		
		protected string _currentMissionType;
		
		protected string _currentRegionId;
		
		protected global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.FriendExchangeInfo, global::evtedor.slapi.stateTypes.FriendExchangeInfo> _friendExchanges;
		
		/// <summary>
		/// The constructor always assigns this field, so the 0 default is visible only while
		/// construction is still running.
		/// </summary>
		protected int _giftCount;
		
		protected global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.IncomingInfo[], global::evtedor.slapi.stateTypes.IncomingInfo[]> _incomings;
		
		protected string _lastMissionId;
		
		protected double? _lastPaymentTime;
		
		protected string _lastPlayMissionId;
		
		protected string _mellanoDistinctId;
		
		protected global::elravan.clientapi.DispatchingDictionary<string, int, int?> _missionPassCount;
		
		protected int _missionStats;
		
		protected int? _moneySpentIapPurchased;
		
		protected string _nextDailyBonusId;
		
		protected double? _nextDailyBonusTime;
		
		protected double? _nextResetGiftTime;
		
		protected double? _nextResetWishTime;
		
		protected global::evtedor.slapi.stateTypes.PlayerData_options _options;
		
		protected global::elravan.clientapi.DispatchingDictionary<string, int, int?> _paymentStatistic;
		
		protected global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.PeriodCounterState, global::evtedor.slapi.stateTypes.PeriodCounterState> _periodCounters;
		
		/// <summary>
		/// Target of nested player dispatches. A whole replace swaps in a new Player built from the
		/// change value, or null.
		/// </summary>
		protected global::evtedor.slapi.stateTypes.Player _player;
		
		protected int _randomSeed;
		
		protected global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.RegionState, global::evtedor.slapi.stateTypes.RegionState> _regions;
		
		protected double? _registerDate;
		
		protected string _selectedMission;
		
		protected global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.ServiceData, global::evtedor.slapi.stateTypes.ServiceData> _services;
		
		protected int? _sessionNumber;
		
		protected global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.stateTypes.TutorialState, global::evtedor.slapi.stateTypes.TutorialState> _sessionTutorials;
		
		/// <summary>
		/// null when absent; otherwise a fresh array built by toStringArray that is shared out
		/// unchanged through the tutorials property and the tutorialsChanged event.
		/// </summary>
		protected string[] _tutorials;
		
		protected int? _tzOffset;
		
		protected string _userId;
		
		protected int? _wishCount;
		
	}
}
