/*
 * Turns one mission entry, given as a dynamic object, into a typed read-only record. The
 * constructor reads every field in one pass. Required keys are read directly, and optional keys
 * are read only after Reflect.hasField finds them. Three nested objects are flattened into
 * dictionaries by the two static helpers at the end. After construction the public properties only
 * hand back the stored fields through protected getters, and nothing in this class writes a field
 * outside the constructor.
 */
namespace evtedor.slapi.defTypes {
	/// <summary>
	/// A mission: where and how it is played, what it costs and pays, its monsters by spawn point,
	/// the weapon it asks for and its scene. Optional fields stay null when absent.
	/// </summary>
	public class MissionPresetDef {
		/// <summary>
		/// A missing optional key leaves its field at the default: null for strings and
		/// RewardValue, and an empty nullable for bool? and int?. Callers can therefore tell an
		/// absent key apart from false or 0.
		/// </summary>
		public MissionPresetDef(object value) {
			this._bodyPart = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "bodyPart", 1232438197, true));
			if (global::haxe.root.Reflect.hasField(value, "bossDescription")) {
				this._bossDescription = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "bossDescription", 322997839, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "bossIcon")) {
				this._bossIcon = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "bossIcon", 1338602950, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "bossName")) {
				this._bossName = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "bossName", 1393950872, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "connectionMission")) {
				// For example, an entry without connectionMission yields null here, while an entry
				// with false yields false.
				this._connectionMission = new bool?(global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "connectionMission", 1832953806, true)));
			}
			
			// description is read without a presence check, like name, mode, region, type and the
			// two scene names.
			this._description = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "description", 1595738364, true));
			// duration keeps its double value, whereas the int fields below are cast instead.
			this._duration = global::haxe.lang.Runtime.getField_f(value, "duration", 344854356, true);
			// Cast from double, so a fractional cost is truncated toward zero: 2.5 becomes 2.
			this._energyCost = ((int) (global::haxe.lang.Runtime.getField_f(value, "energyCost", 493786933, true)) );
			if (global::haxe.root.Reflect.hasField(value, "failReward")) {
				// failReward is optional and stays null when absent, whereas reward is built
				// unconditionally further down.
				this._failReward = new global::evtedor.slapi.defTypes.RewardValue(global::haxe.lang.Runtime.getField(value, "failReward", 1267860461, true));
			}
			
			// globalMapIndex is truncated to int in the same way as the other integer fields.
			this._globalMapIndex = ((int) (global::haxe.lang.Runtime.getField_f(value, "globalMapIndex", 19895129, true)) );
			// Both view limits are required, and each is wrapped in a Vector2 built from the
			// nested value.
			this._horizontalViewLimit = new global::evtedor.slapi.defTypes.Vector2(global::haxe.lang.Runtime.getField(value, "horizontalViewLimit", 26719506, true));
			if (global::haxe.root.Reflect.hasField(value, "hostageBundleName")) {
				this._hostageBundleName = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "hostageBundleName", 1168779300, true));
			}
			
			// initialAggro and killsToComplete are required, and both are truncated to int the
			// same way as energyCost.
			this._initialAggro = ((int) (global::haxe.lang.Runtime.getField_f(value, "initialAggro", 1649527706, true)) );
			this._killsToComplete = ((int) (global::haxe.lang.Runtime.getField_f(value, "killsToComplete", 347730121, true)) );
			if (global::haxe.root.Reflect.hasField(value, "maxMonsters")) {
				// Unlike the required int fields, this optional one goes through getField and
				// toInt instead of getField_f and a cast. It ends up as an int? that is null when
				// the mission does not set it.
				this._maxMonsters = new int?(global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "maxMonsters", 1465863645, true)));
			}
			
			// Both weapon-parameter maps are required. Each field of the nested object becomes one
			// entry, so {"p": 3} gives a dictionary with key p and value 3.0.
			this._maxWeaponParams = toDoubleDictionary(global::haxe.lang.Runtime.getField(value, "maxWeaponParams", 131485702, true));
			// minWeaponParams is built the same way. Nothing here checks that each minimum is at
			// most its matching maximum.
			this._minWeaponParams = toDoubleDictionary(global::haxe.lang.Runtime.getField(value, "minWeaponParams", 1673266164, true));
			if (global::haxe.root.Reflect.hasField(value, "missionIntroId")) {
				this._missionIntroId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "missionIntroId", 1117243003, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "missionOutroId")) {
				this._missionOutroId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "missionOutroId", 144184730, true));
			}
			
			// mode is kept as a plain string, and this class does not check it against any set of
			// values.
			this._mode = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "mode", 1214305123, true));
			if (global::haxe.root.Reflect.hasField(value, "monsterHitBundlePattern")) {
				this._monsterHitBundlePattern = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "monsterHitBundlePattern", 804480213, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "monsterHitSequence")) {
				this._monsterHitSequence = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "monsterHitSequence", 399839674, true));
			}
			
			// The monsters map keeps each value as a string, keyed by the nested object's field
			// names.
			this._monsters = toStringDictionary(global::haxe.lang.Runtime.getField(value, "monsters", 1637434137, true));
			this._name = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "name", 1224700491, true));
			if (global::haxe.root.Reflect.hasField(value, "progressCurrent")) {
				// progressCurrent is optional and becomes null when absent, which is distinct from
				// a stored 0.
				this._progressCurrent = new int?(global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "progressCurrent", 1602079756, true)));
			}
			
			this._region = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "region", 9224436, true));
			// requiredWeapon and requiredWeaponGroup are read independently, so a mission may set
			// one, both or neither; each is left null when absent.
			if (global::haxe.root.Reflect.hasField(value, "requiredWeapon")) {
				this._requiredWeapon = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "requiredWeapon", 1871998363, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "requiredWeaponGroup")) {
				this._requiredWeaponGroup = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "requiredWeaponGroup", 615744420, true));
			}
			
			// reward has no hasField guard, unlike failReward, and is always constructed.
			this._reward = new global::evtedor.slapi.defTypes.RewardValue(global::haxe.lang.Runtime.getField(value, "reward", 186260335, true));
			// scenePresetName and unitySceneName are separate required strings, and both are taken
			// as given.
			this._scenePresetName = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "scenePresetName", 2033443254, true));
			this._type = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "type", 1292432058, true));
			this._unitySceneName = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "unitySceneName", 1925066114, true));
			// This is the last read of the constructor. The order of reads has no effect, since
			// each read writes only its own field.
			this._verticalViewLimit = new global::evtedor.slapi.defTypes.Vector2(global::haxe.lang.Runtime.getField(value, "verticalViewLimit", 1427010368, true));
		}
		
		
		/// <summary>
		/// The public properties are read-only: each has only a getter, which forwards to the
		/// matching protected _get_ method.
		/// </summary>
		public global::evtedor.slapi.defTypes.Vector2 verticalViewLimit {
			get {
				return this._get_verticalViewLimit();
			}
		}
		
		
		public string unitySceneName {
			get {
				return this._get_unitySceneName();
			}
		}
		
		
		public string type {
			get {
				return this._get_type();
			}
		}
		
		
		public string scenePresetName {
			get {
				return this._get_scenePresetName();
			}
		}
		
		
		public global::evtedor.slapi.defTypes.RewardValue reward {
			get {
				return this._get_reward();
			}
		}
		
		
		public string requiredWeaponGroup {
			get {
				return this._get_requiredWeaponGroup();
			}
		}
		
		
		public string requiredWeapon {
			get {
				return this._get_requiredWeapon();
			}
		}
		
		
		public string region {
			get {
				return this._get_region();
			}
		}
		
		
		public int? progressCurrent {
			get {
				return this._get_progressCurrent();
			}
		}
		
		
		public string name {
			get {
				return this._get_name();
			}
		}
		
		
		/// <summary>
		/// Returns the stored Dictionary itself, not a copy. A caller that adds or removes entries
		/// therefore changes what every later reader of this def sees.
		/// </summary>
		public global::System.Collections.Generic.Dictionary<string, string> monsters {
			get {
				return this._get_monsters();
			}
		}
		
		
		public string monsterHitSequence {
			get {
				return this._get_monsterHitSequence();
			}
		}
		
		
		public string monsterHitBundlePattern {
			get {
				return this._get_monsterHitBundlePattern();
			}
		}
		
		
		public string mode {
			get {
				return this._get_mode();
			}
		}
		
		
		public string missionOutroId {
			get {
				return this._get_missionOutroId();
			}
		}
		
		
		public string missionIntroId {
			get {
				return this._get_missionIntroId();
			}
		}
		
		
		/// <summary>
		/// Shares its dictionary in the same way as monsters: the returned instance is the one
		/// built in the constructor.
		/// </summary>
		public global::System.Collections.Generic.Dictionary<string, double> minWeaponParams {
			get {
				return this._get_minWeaponParams();
			}
		}
		
		
		public global::System.Collections.Generic.Dictionary<string, double> maxWeaponParams {
			get {
				return this._get_maxWeaponParams();
			}
		}
		
		
		/// <summary>
		/// Null when the mission entry had no maxMonsters key.
		/// </summary>
		public int? maxMonsters {
			get {
				return this._get_maxMonsters();
			}
		}
		
		
		public int killsToComplete {
			get {
				return this._get_killsToComplete();
			}
		}
		
		
		public int initialAggro {
			get {
				return this._get_initialAggro();
			}
		}
		
		
		public string hostageBundleName {
			get {
				return this._get_hostageBundleName();
			}
		}
		
		
		public global::evtedor.slapi.defTypes.Vector2 horizontalViewLimit {
			get {
				return this._get_horizontalViewLimit();
			}
		}
		
		
		public int globalMapIndex {
			get {
				return this._get_globalMapIndex();
			}
		}
		
		
		/// <summary>
		/// Null when the mission entry had no failReward key.
		/// </summary>
		public global::evtedor.slapi.defTypes.RewardValue failReward {
			get {
				return this._get_failReward();
			}
		}
		
		
		public int energyCost {
			get {
				return this._get_energyCost();
			}
		}
		
		
		public double duration {
			get {
				return this._get_duration();
			}
		}
		
		
		public string description {
			get {
				return this._get_description();
			}
		}
		
		
		/// <summary>
		/// Null when the key is absent; otherwise false or true.
		/// </summary>
		public bool? connectionMission {
			get {
				return this._get_connectionMission();
			}
		}
		
		
		public string bossName {
			get {
				return this._get_bossName();
			}
		}
		
		
		public string bossIcon {
			get {
				return this._get_bossIcon();
			}
		}
		
		
		public string bossDescription {
			get {
				return this._get_bossDescription();
			}
		}
		
		
		public string bodyPart {
			get {
				return this._get_bodyPart();
			}
		}
		
		
		/// <summary>
		/// The protected getters are not virtual. A subclass that declares its own method of the
		/// same name therefore does not change what the public property returns.
		/// </summary>
		protected string _get_bodyPart() {
			return this._bodyPart;
		}
		
		
		protected string _get_bossDescription() {
			return this._bossDescription;
		}
		
		
		protected string _get_bossIcon() {
			return this._bossIcon;
		}
		
		
		protected string _get_bossName() {
			return this._bossName;
		}
		
		
		protected bool? _get_connectionMission() {
			return this._connectionMission;
		}
		
		
		protected string _get_description() {
			return this._description;
		}
		
		
		protected double _get_duration() {
			return this._duration;
		}
		
		
		protected int _get_energyCost() {
			return this._energyCost;
		}
		
		
		protected global::evtedor.slapi.defTypes.RewardValue _get_failReward() {
			return this._failReward;
		}
		
		
		protected int _get_globalMapIndex() {
			return this._globalMapIndex;
		}
		
		
		protected global::evtedor.slapi.defTypes.Vector2 _get_horizontalViewLimit() {
			return this._horizontalViewLimit;
		}
		
		
		protected string _get_hostageBundleName() {
			return this._hostageBundleName;
		}
		
		
		protected int _get_initialAggro() {
			return this._initialAggro;
		}
		
		
		protected int _get_killsToComplete() {
			return this._killsToComplete;
		}
		
		
		protected int? _get_maxMonsters() {
			return this._maxMonsters;
		}
		
		
		/// <summary>
		/// Returns the same dictionary instance on every call.
		/// </summary>
		protected global::System.Collections.Generic.Dictionary<string, double> _get_maxWeaponParams() {
			return this._maxWeaponParams;
		}
		
		
		protected global::System.Collections.Generic.Dictionary<string, double> _get_minWeaponParams() {
			return this._minWeaponParams;
		}
		
		
		protected string _get_missionIntroId() {
			return this._missionIntroId;
		}
		
		
		protected string _get_missionOutroId() {
			return this._missionOutroId;
		}
		
		
		protected string _get_mode() {
			return this._mode;
		}
		
		
		protected string _get_monsterHitBundlePattern() {
			return this._monsterHitBundlePattern;
		}
		
		
		protected string _get_monsterHitSequence() {
			return this._monsterHitSequence;
		}
		
		
		protected global::System.Collections.Generic.Dictionary<string, string> _get_monsters() {
			return this._monsters;
		}
		
		
		protected string _get_name() {
			return this._name;
		}
		
		
		protected int? _get_progressCurrent() {
			return this._progressCurrent;
		}
		
		
		protected string _get_region() {
			return this._region;
		}
		
		
		protected string _get_requiredWeapon() {
			return this._requiredWeapon;
		}
		
		
		protected string _get_requiredWeaponGroup() {
			return this._requiredWeaponGroup;
		}
		
		
		protected global::evtedor.slapi.defTypes.RewardValue _get_reward() {
			return this._reward;
		}
		
		
		protected string _get_scenePresetName() {
			return this._scenePresetName;
		}
		
		
		protected string _get_type() {
			return this._type;
		}
		
		
		protected string _get_unitySceneName() {
			return this._unitySceneName;
		}
		
		
		protected global::evtedor.slapi.defTypes.Vector2 _get_verticalViewLimit() {
			return this._verticalViewLimit;
		}
		
		
		/// <summary>
		/// Builds a new Dictionary with one entry per field name that Reflect.fields reports,
		/// converting each value with toString. For {"a": "x", "b": "y"} the result maps a to x and
		/// b to y, and an object with no fields gives an empty dictionary.
		/// </summary>
		private static global::System.Collections.Generic.Dictionary<string, string> toStringDictionary(object value) {
			global::System.Collections.Generic.Dictionary<string, string> result = new global::System.Collections.Generic.Dictionary<string, string>();
			global::haxe.root.Array fields = global::haxe.root.Reflect.fields(value);
			for (int i = 0; i < fields.length; i++) {
				string key = global::haxe.lang.Runtime.toString(fields.__get(i));
				// Dictionary.Add throws on a key that is already present, so the loop relies on
				// each field name appearing only once in the list.
				result.Add(key, global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.field(value, key)));
			}
			
			return result;
		}
		
		
		private static global::System.Collections.Generic.Dictionary<string, double> toDoubleDictionary(object value) {
			global::System.Collections.Generic.Dictionary<string, double> result = new global::System.Collections.Generic.Dictionary<string, double>();
			global::haxe.root.Array fields = global::haxe.root.Reflect.fields(value);
			for (int i = 0; i < fields.length; i++) {
				string key = global::haxe.lang.Runtime.toString(fields.__get(i));
				result.Add(key, global::haxe.lang.Runtime.toDouble(global::haxe.root.Reflect.field(value, key)));
			}
			
			return result;
		}
		
		
		/// <summary>
		/// The backing fields are protected, and within this class they are assigned only in the
		/// constructor.
		/// </summary>
		protected string _bodyPart;
		
		protected string _bossDescription;
		
		protected string _bossIcon;
		
		protected string _bossName;
		
		/// <summary>
		/// Nullable so that the absence of the key can be recorded, as with _maxMonsters and
		/// _progressCurrent.
		/// </summary>
		protected bool? _connectionMission;
		
		protected string _description;
		
		protected double _duration;
		
		protected int _energyCost;
		
		protected global::evtedor.slapi.defTypes.RewardValue _failReward;
		
		protected int _globalMapIndex;
		
		protected global::evtedor.slapi.defTypes.Vector2 _horizontalViewLimit;
		
		protected string _hostageBundleName;
		
		protected int _initialAggro;
		
		protected int _killsToComplete;
		
		protected int? _maxMonsters;
		
		protected global::System.Collections.Generic.Dictionary<string, double> _maxWeaponParams;
		
		protected global::System.Collections.Generic.Dictionary<string, double> _minWeaponParams;
		
		protected string _missionIntroId;
		
		protected string _missionOutroId;
		
		protected string _mode;
		
		protected string _monsterHitBundlePattern;
		
		protected string _monsterHitSequence;
		
		protected global::System.Collections.Generic.Dictionary<string, string> _monsters;
		
		protected string _name;
		
		protected int? _progressCurrent;
		
		protected string _region;
		
		protected string _requiredWeapon;
		
		protected string _requiredWeaponGroup;
		
		protected global::evtedor.slapi.defTypes.RewardValue _reward;
		
		protected string _scenePresetName;
		
		protected string _type;
		
		protected string _unitySceneName;
		
		protected global::evtedor.slapi.defTypes.Vector2 _verticalViewLimit;
		
	}
}
