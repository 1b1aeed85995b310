/*
 * Manages a player's weapons: buying and gifting weapons, installing their upgrades, timed
 * delivery of both, equipping primary and secondary weapons, and computing weapon parameters with
 * upgrade bonuses. Static definitions are read from `context.defs` under "weapons" and
 * "weaponUpgrades". Mutable player state is read from and written to `context.storage` under
 * self.player, mainly the `ownedWeapons` map, where each weapon holds a `state` and an `upgrades`
 * map keyed by upgrade type. Purchases charge resources through the player module and push a stat
 * change onto `storage.changes`. Item states are "Ready" or "Delivering" with an `endTime`, and
 * several methods finish due deliveries on the way.
 */
namespace evtedor.modules {
    /// <summary>
    /// Keeps no state of its own beyond the shared `context`; every read and write goes through
    /// that context's defs, storage and modules. Failed checks throw HaxeException with a message
    /// rather than returning error codes.
    /// </summary>
    public class WeaponsModule : haxe.lang.HxObject {
        /// <summary>
        /// Builds an instance whose `context` stays unset. `__hx_createEmpty` uses it, so `context`
        /// must be assigned, for example through `__hx_setField`, before any weapon method runs.
        /// </summary>
        public WeaponsModule(haxe.lang.EmptyObject empty) {
        }
        /// <summary>
        /// Normal constructor: it hands off to the static constructor body below, which stores the
        /// given context.
        /// </summary>
        public WeaponsModule(Context context) {
            global::evtedor.modules.WeaponsModule.__hx_ctor_evtedor_modules_WeaponsModule(this, context);
        }
        /// <summary>
        /// Shared constructor body: it only assigns `context`, so nothing is validated or read from
        /// storage at construction time.
        /// </summary>
        public static void __hx_ctor_evtedor_modules_WeaponsModule(global::evtedor.modules.WeaponsModule __temp_me60, Context context) {
            unchecked {
                __temp_me60.context = context;
            }
        }
        /// <summary>
        /// Creates an instance without running the constructor body; `context` is null until it is
        /// set.
        /// </summary>
        public static object __hx_createEmpty() {
            unchecked {
                return new global::evtedor.modules.WeaponsModule(((global::haxe.lang.EmptyObject) (global::haxe.lang.EmptyObject.EMPTY) ));
            }
        }
        /// <summary>
        /// Creates an instance from an argument array whose element 0 must be the Context; any
        /// other entries are ignored.
        /// </summary>
        public static object __hx_create(global::haxe.root.Array arr) {
            unchecked {
                return new global::evtedor.modules.WeaponsModule(((Context) (arr.__get(0)) ));
            }
        }
        /// <summary>
        /// Buys weapon `id` by paying its `shopPrice` in `resourceName`. The order of checks is:
        /// definition exists, not already owned, unique-offer rule, price exists. Only after these
        /// does it charge, then write the owned entry with a fresh state and empty upgrades. If the
        /// definition has a positive `deliveryTime`, the weapon starts in "Delivering" and must
        /// later be finished by `finishDeliveringWeapon` or by `isWeaponReady`. Premium purchases
        /// are counted here only when the weapon is ready at once; delivered ones are counted when
        /// their delivery finishes.
        /// </summary>
        public virtual void buyWeapon(double time, string id, string resourceName) {
            unchecked {
                // `s` is the value `isUnique` is compared against below, so only an `isUnique`
                // equal to true triggers the offer check.
                bool s = true;
                // Logs the call through haxe.Log.trace with the method, class and file as position
                // info.
                global::haxe.Log.trace.__hx_invoke2_o(((double) (0.0) ), global::haxe.lang.Runtime.concat("buyWeapon executed with ", id), ((double) (0.0) ), new global::haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"buyWeapon", "evtedor.modules.WeaponsModule", "WeaponsModule.hx"}, new int[]{1981972957}, new double[]{((double) (15) )}));
                object def = null;
                // A missing weapon definition throws here, before ownership or resources are
                // touched.
                object _hx_tmp = this.context.defs._get(new global::haxe.root.Array(new object[]{"weapons", id}));
                if (_hx_tmp != null) {
                    def = _hx_tmp;
                } else {
                    throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/WeaponsModule.hx:16: characters 18-54)");
                }
                object _this = def;
                if (_this == null) {
                    throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Error: cant find ", id), " weapon def"));
                }
                // Buying a weapon that is already owned is not an error. It logs and returns
                // without charging, so a repeated request leaves resources and the existing state,
                // including upgrades, unchanged.
                if (this.isWeaponOwned(id)) {
                    global::haxe.Log.trace.__hx_invoke2_o(((double) (0.0) ), global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Weapon ", id), " is already owned"), ((double) (0.0) ), new global::haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"buyWeapon", "evtedor.modules.WeaponsModule", "WeaponsModule.hx"}, new int[]{1981972957}, new double[]{((double) (21) )}));
                    return;
                }
                bool _hx_tmp1 = false;
                // A definition without an `isUnique` field is treated as not unique, so the offer
                // check below is skipped.
                if (global::haxe.root.Reflect.hasField(_this, "isUnique")) {
                    bool ret;
                    if (global::haxe.root.Reflect.hasField(_this, "isUnique")) {
                        ret = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(_this, "isUnique", 1006382747, true));
                    } else {
                        throw global::haxe.lang.HaxeException.wrap("Field \"isUnique\" is missing");
                    }
                    _hx_tmp1 = ret == s;
                } else {
                    _hx_tmp1 = false;
                }
                // Unique weapons need a matching offer from the offers module. If
                // `checkUniqueItem` returns false the purchase throws before any resource is
                // removed.
                if (_hx_tmp1 && !this.context.modules.offers.checkUniqueItem(id)) {
                    throw global::haxe.lang.HaxeException.wrap("Error: try to buy unique item without offer");
                }
                // `shopPrice` maps resource names to amounts. The weapon can only be bought with a
                // resource that appears there, so for example a price of {soft: 500} rejects a
                // purchase in "hard".
                if (!global::haxe.root.Reflect.hasField(global::haxe.lang.Runtime.getField(_this, "shopPrice", 711994803, true), resourceName)) {
                    throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Error: weapon ", id), " has no price in "), resourceName));
                }
                // The stat record describes this spend with a WeaponBuy reason. It is passed to
                // `removeResource` and then queued as a change only if the context returned a
                // non-null record.
                object _hx_tmp2 = this.context.createResourceChangeStat(ResourceChangeType.Spend, ResourceChangeReason.WeaponBuy(id));
                // The price is read from `shopPrice[resourceName]` and cast to int before removal.
                // What happens when the balance is too low is decided inside the player module.
                this.context.modules.player.removeResource(resourceName, ((int) (global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(_this, "shopPrice", 711994803, true), resourceName))) ), _hx_tmp2);
                // The stat is pushed after `removeResource`, so the queued change follows the
                // resource removal it describes.
                if (_hx_tmp2 != null) {
                    this.context.storage.changes.push(global::elravan.core.Change.Stat(_hx_tmp2));
                }
                // A missing or null `deliveryTime` leaves this at 0, which makes `createItemState`
                // return a "Ready" state.
                int deliveringTime = 0;
                if (global::haxe.lang.Runtime.getField(_this, "deliveryTime", 1747944993, true) != null) {
                    int idx;
                    if (global::haxe.root.Reflect.hasField(_this, "deliveryTime")) {
                        idx = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(_this, "deliveryTime", 1747944993, true));
                    } else {
                        throw global::haxe.lang.HaxeException.wrap("Field \"deliveryTime\" is missing");
                    }
                    deliveringTime = idx;
                }
                object ownedWeapon = null;
                // With time 1000 and deliveryTime 300 the state is "Delivering" with endTime 1300;
                // with deliveryTime 0 it is "Ready" with endTime 0.
                object state = this.createItemState(time, deliveringTime);
                object upgrades = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
                ownedWeapon = new global::haxe.lang.DynamicObject(new int[]{67859985, 1749832791}, new object[]{state, upgrades}, new int[]{}, new double[]{});
                // Writing under `ownedWeapons[id]` is what makes `isWeaponOwned` true. From now on
                // the weapon appears in every owned-weapon check.
                this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "player", "ownedWeapons", id}), ownedWeapon);
                // Counts a premium weapon only when it is usable now. A premium weapon still in
                // delivery is counted later by `finishDeliveringWeapon`, so each premium purchase
                // is counted once in either path.
                if (this.isWeaponPremium(id) && object.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(ownedWeapon, "state", 67859985, true), "stateId", 912399436, true)), "Ready")) {
                    int numBoughtWeapon = 0;
                    // The `premiumWeaponBought` counter must already exist in storage; if it is
                    // null this throws after the weapon has already been paid for and stored.
                    object _hx_tmp3 = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "player", "statsInfo", "premiumWeaponBought"}));
                    if (_hx_tmp3 != null) {
                        numBoughtWeapon = global::haxe.lang.Runtime.toInt(_hx_tmp3);
                    } else {
                        throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/WeaponsModule.hx:46: characters 42-111)");
                    }
                    int numBoughtWeapon1 = numBoughtWeapon;
                    // Increments the premium counter by one and records this weapon as the most
                    // recent premium purchase.
                    this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "player", "statsInfo", "premiumWeaponBought"}), ((object) (((int) ((numBoughtWeapon1 + 1)) )) ));
                    this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "player", "statsInfo", "lastPremiumWeaponBought"}), ((object) (id) ));
                }
            }
        }
        
        /// <summary>
        /// Grants weapon `weaponId` for free and ready at once: no definition lookup, no price, no
        /// delivery time and no premium counting. An already owned weapon is left untouched, so its
        /// state and upgrades are kept.
        /// </summary>
        public virtual void getWeaponPresent(string weaponId) {
            unchecked {
                object def = null;
                object _hx_tmp = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "player", "ownedWeapons"}));
                if (_hx_tmp != null) {
                    def = _hx_tmp;
                } else {
                    throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/WeaponsModule.hx:54: characters 27-79)");
                }
                object _this = def;
                // Returning early when the weapon is already owned keeps its existing upgrades
                // from being replaced by the empty map below.
                if (global::haxe.root.Reflect.hasField(_this, weaponId)) {
                    return;
                }
                object ownedWeapon = null;
                // A "Ready" state whose two numeric fields, including endTime, are 0, unlike
                // `createItemState`, which stores the current time.
                object state = new global::haxe.lang.DynamicObject(new int[]{912399436}, new object[]{"Ready"}, new int[]{99632527, 790726024}, new double[]{((double) (0) ), ((double) (0) )});
                object upgrades = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
                ownedWeapon = new global::haxe.lang.DynamicObject(new int[]{67859985, 1749832791}, new object[]{state, upgrades}, new int[]{}, new double[]{});
                // Stores the gifted weapon with an empty upgrades map, the same shape `buyWeapon`
                // writes.
                this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "player", "ownedWeapons", weaponId}), ownedWeapon);
            }
        }
        
        /// <summary>
        /// Grants upgrade `upgradeId` for free and ready at once, after checking that its weapon is
        /// owned and delivered. The upgrade must be exactly one level above the one already in its
        /// type slot. It charges nothing and starts no delivery, so the slot is immediately
        /// "Ready".
        /// </summary>
        public virtual void getUpgradePresent(string upgradeId) {
            unchecked {
                object def = null;
                object value = this.context.defs._get(new global::haxe.root.Array(new object[]{"weaponUpgrades"}));
                def = global::haxe.root.Reflect.field(value, upgradeId);
                object _this = def;
                object def1 = null;
                object _hx_tmp = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "player", "ownedWeapons"}));
                if (_hx_tmp != null) {
                    def1 = _hx_tmp;
                } else {
                    throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/WeaponsModule.hx:72: characters 27-79)");
                }
                object _this1 = def1;
                // The upgrade definition's `weaponId` picks the weapon; that weapon must already
                // be in `ownedWeapons`, otherwise this throws.
                if (!global::haxe.root.Reflect.hasField(_this1, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(_this, "weaponId", 228345303, true)))) {
                    throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat("Error: doesn't exists weapon for upgrade ", upgradeId));
                }
                object ownedWeapon = global::haxe.root.Reflect.field(_this1, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(_this, "weaponId", 228345303, true)));
                // Upgrades can only be granted on a weapon in state "Ready"; a weapon still in
                // delivery is rejected, not finished here.
                if (!object.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(ownedWeapon, "state", 67859985, true), "stateId", 912399436, true)), "Ready")) {
                    throw global::haxe.lang.HaxeException.wrap("Error: weapon isn't delivered");
                }
                int previousLevel = 0;
                // Each weapon holds at most one entry per upgrade `type`. The level of the entry
                // already in that slot, taken from its own definition, becomes `previousLevel`; an
                // empty slot counts as level 0.
                if (global::haxe.root.Reflect.hasField(global::haxe.lang.Runtime.getField(ownedWeapon, "upgrades", 1749832791, true), global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(_this, "type", 1292432058, true)))) {
                    string previousUpgradeId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(ownedWeapon, "upgrades", 1749832791, true), global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(_this, "type", 1292432058, true))), "upgradeId", 1518162839, true));
                    object previousDef = null;
                    object value1 = this.context.defs._get(new global::haxe.root.Array(new object[]{"weaponUpgrades"}));
                    previousDef = global::haxe.root.Reflect.field(value1, previousUpgradeId);
                    object previousDef1 = previousDef;
                    previousLevel = ((int) (global::haxe.lang.Runtime.getField_f(previousDef1, "level", 1919096196, true)) );
                }
                // Despite its name, `levelDiff` holds the new upgrade's absolute level, not a
                // difference.
                int levelDiff = ((int) (global::haxe.lang.Runtime.getField_f(_this, "level", 1919096196, true)) );
                // Accepts only the next level: with previousLevel 2, level 3 passes; levels 1, 2
                // (not higher) and 4 (skips one) all throw. An empty slot accepts only level 1.
                if (((int) (previousLevel) ) >= ((int) (levelDiff) ) || ((int) (levelDiff - previousLevel) ) > ((int) (1) )) {
                    throw global::haxe.lang.HaxeException.wrap("Error: wrong upgrade level");
                }
                object ownedWeaponUpgrade = null;
                object state = new global::haxe.lang.DynamicObject(new int[]{912399436}, new object[]{"Ready"}, new int[]{99632527, 790726024}, new double[]{((double) (0) ), ((double) (0) )});
                // The new slot entry keeps a "Ready" state with zero times plus the upgrade id, so
                // later lookups can find its definition and level.
                ownedWeaponUpgrade = new global::haxe.lang.DynamicObject(new int[]{67859985, 1518162839}, new object[]{state, upgradeId}, new int[]{}, new double[]{});
                // Writes to ownedWeapons[weaponId].upgrades[type], replacing whatever entry the
                // slot held before.
                this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "player", "ownedWeapons", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(_this, "weaponId", 228345303, true)), "upgrades", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(_this, "type", 1292432058, true))}), ownedWeaponUpgrade);
            }
        }
        
        /// <summary>
        /// Moves an owned weapon from "Delivering" to "Ready". With `speedUp` it charges a cost for
        /// the remaining time; without it, `endTime` must not be after `time`. It is also called by
        /// `isWeaponReady` with speedUp false once a delivery is due. A premium weapon finishing
        /// here increments the premium counters, since `buyWeapon` skipped counting it.
        /// </summary>
        public virtual void finishDeliveringWeapon(double time, string weaponId, bool speedUp) {
            unchecked {
                object def = null;
                object _hx_tmp = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "player", "ownedWeapons"}));
                if (_hx_tmp != null) {
                    def = _hx_tmp;
                } else {
                    throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/WeaponsModule.hx:101: characters 28-80)");
                }
                object _this = def;
                // A weapon that is not owned throws here; the per-weapon read below would also
                // throw on null.
                if (!global::haxe.root.Reflect.hasField(_this, weaponId)) {
                    throw global::haxe.lang.HaxeException.wrap("Trying to finish delivery weapon, but the weapon is not in storage");
                }
                object def1 = null;
                object _hx_tmp1 = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "player", "ownedWeapons", weaponId}));
                if (_hx_tmp1 != null) {
                    def1 = _hx_tmp1;
                } else {
                    throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/WeaponsModule.hx:105: characters 21-83)");
                }
                object _this1 = def1;
                // Only a weapon in "Delivering" can be finished; calling this for a ready weapon
                // throws, so a second call for the same weapon fails.
                if (!object.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(_this1, "state", 67859985, true), "stateId", 912399436, true)), "Delivering")) {
                    throw global::haxe.lang.HaxeException.wrap("not in delivering state");
                }
                // Speed-up pays for the remaining seconds, endTime minus time, truncated to int.
                // For example endTime 1300 at time 1000 asks `getSpeedUpCost` for 300.
                if (speedUp) {
                    // The cost object comes from the resource exchange module and is spent in full
                    // through `spendResources`, with a WeaponSpeedUp reason and true as the third
                    // argument.
                    object cost = this.context.modules.resourceExchange.getSpeedUpCost(((int) ((((double) (global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(_this1, "state", 67859985, true), "endTime", 790726024, true)) )) - time) ));
                    this.context.modules.player.spendResources(cost, ResourceChangeReason.WeaponSpeedUp(weaponId), ((object) (true) ));
                } else if (global::haxe.lang.Runtime.compare(((object) (global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(_this1, "state", 67859985, true), "endTime", 790726024, true)) ), ((object) (time) )) > 0) {
                    throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat("wrong time to delivery ", global::haxe.lang.Runtime.toString(((object) (((int) ((((double) (global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(_this1, "state", 67859985, true), "endTime", 790726024, true)) )) - time)) )) )));
                }
                // The new "Ready" state stores `time` in its first numeric field and 0 as endTime,
                // replacing the whole stored state object.
                object state = new global::haxe.lang.DynamicObject(new int[]{912399436}, new object[]{"Ready"}, new int[]{99632527, 790726024}, new double[]{((double) (time) ), ((double) (0) )});
                this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "player", "ownedWeapons", weaponId, "state"}), state);
                // Premium weapons bought with a delivery time are counted at this point. The
                // counter must exist in storage or this throws after the state has already been
                // set to "Ready".
                if (this.isWeaponPremium(weaponId)) {
                    int _hx_tmp2 = 0;
                    object _hx_tmp3 = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "player", "statsInfo", "premiumWeaponBought"}));
                    if (_hx_tmp3 != null) {
                        _hx_tmp2 = global::haxe.lang.Runtime.toInt(_hx_tmp3);
                    } else {
                        throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/WeaponsModule.hx:128: characters 42-111)");
                    }
                    int numBoughtWeapon = _hx_tmp2;
                    int numBoughtWeapon1 = numBoughtWeapon;
                    this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "player", "statsInfo", "premiumWeaponBought"}), ((object) (((int) ((numBoughtWeapon1 + 1)) )) ));
                    this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "player", "statsInfo", "lastPremiumWeaponBought"}), ((object) (weaponId) ));
                }
            }
        }
        
        /// <summary>
        /// Buys upgrade `upgradeId` for an owned weapon and pays `buyPrice[resourceName]`. The
        /// weapon must be ready (a due weapon delivery is finished on the way) and the upgrade must
        /// belong to it. Its type slot is handled in one of three ways: an empty slot accepts only
        /// level 1; an occupied slot first finishes a due delivery or throws if the previous one is
        /// still pending; the level may not rise by more than one. Paying in "hard" for an upgrade
        /// with a delivery time finishes it at once through a paid speed-up.
        /// </summary>
        public virtual void buyUpgrade(double time, string weaponId, string upgradeId, string resourceName) {
            unchecked {
                object def = null;
                object _hx_tmp = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "player", "ownedWeapons"}));
                if (_hx_tmp != null) {
                    def = _hx_tmp;
                } else {
                    throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/WeaponsModule.hx:135: characters 25-77)");
                }
                object _this = def;
                // A weapon that is not owned throws before the upgrade definition is even read.
                if (!global::haxe.root.Reflect.hasField(_this, weaponId)) {
                    throw global::haxe.lang.HaxeException.wrap("Trying to buy upgrade, but the weapon is not in storage");
                }
                object def1 = null;
                object _hx_tmp1 = this.context.defs._get(new global::haxe.root.Array(new object[]{"weaponUpgrades", upgradeId}));
                if (_hx_tmp1 != null) {
                    def1 = _hx_tmp1;
                } else {
                    throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/WeaponsModule.hx:140: characters 15-65)");
                }
                object _this1 = def1;
                if (_this1 == null) {
                    throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Error: cant find ", upgradeId), " upgrade def"));
                }
                // An upgrade definition belongs to exactly one weapon through its `weaponId`;
                // buying it for a different weapon throws.
                if (!object.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(_this1, "weaponId", 228345303, true)), weaponId)) {
                    throw global::haxe.lang.HaxeException.wrap("Error: the weapon is invalid for this upgrade");
                }
                // `isWeaponReady` may itself finish a due weapon delivery and write storage. Only
                // a weapon whose delivery is still pending throws here.
                if (!this.isWeaponReady(time, weaponId)) {
                    throw global::haxe.lang.HaxeException.wrap("Error: the weapon in delivering state");
                }
                // `weaponUpgrades` is the weapon's current upgrades map. A null map is replaced by
                // an empty local object so the slot lookups below work, but that empty object is
                // not written back.
                object weaponUpgrades = global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(_this, weaponId), "upgrades", 1749832791, true);
                if (weaponUpgrades == null) {
                    weaponUpgrades = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
                }
                // Same rule as in `buyWeapon`: a missing or null `deliveryTime` means 0, so the
                // upgrade is "Ready" as soon as it is bought.
                int deliveringTime = 0;
                if (global::haxe.lang.Runtime.getField(_this1, "deliveryTime", 1747944993, true) != null) {
                    int idx;
                    if (global::haxe.root.Reflect.hasField(_this1, "deliveryTime")) {
                        idx = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(_this1, "deliveryTime", 1747944993, true));
                    } else {
                        throw global::haxe.lang.HaxeException.wrap("Field \"deliveryTime\" is missing");
                    }
                    deliveringTime = idx;
                }
                object newOwnedWeaponUpgrade = null;
                // The new state is built before any slot checks, with `time` as its start, so
                // endTime is time plus the upgrade's deliveryTime.
                object state = this.createItemState(time, deliveringTime);
                newOwnedWeaponUpgrade = new global::haxe.lang.DynamicObject(new int[]{67859985, 1518162839}, new object[]{state, upgradeId}, new int[]{}, new double[]{});
                // An occupied type slot means this purchase replaces an earlier upgrade of the
                // same type, for example level 1 being raised to level 2.
                if (global::haxe.root.Reflect.hasField(weaponUpgrades, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(_this1, "type", 1292432058, true)))) {
                    // A previous upgrade of this type that is still delivering must be settled
                    // first: it is finished for free if due, otherwise the purchase throws.
                    if (object.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(weaponUpgrades, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(_this1, "type", 1292432058, true))), "state", 67859985, true), "stateId", 912399436, true)), "Delivering")) {
                        // endTime at or before `time` counts as due, matching the check in
                        // `finishDeliveringUpgrade`. That call runs its own checks with
                        // `upgradeId`, the upgrade being bought now, not the one stored in the
                        // slot.
                        if (global::haxe.lang.Runtime.compare(((object) (global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(weaponUpgrades, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(_this1, "type", 1292432058, true))), "state", 67859985, true), "endTime", 790726024, true)) ), ((object) (time) )) <= 0) {
                            this.finishDeliveringUpgrade(time, weaponId, upgradeId, false);
                        } else {
                            throw global::haxe.lang.HaxeException.wrap("Error: previos weapon upgrade doesnt delivered");
                        }
                    }
                    // The slot's stored `upgradeId` identifies the upgrade currently installed;
                    // its definition supplies the level the new one is compared against.
                    string previousUpgradeId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(weaponUpgrades, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(_this1, "type", 1292432058, true))), "upgradeId", 1518162839, true));
                    object previousDef = null;
                    object _hx_tmp2 = this.context.defs._get(new global::haxe.root.Array(new object[]{"weaponUpgrades", previousUpgradeId}));
                    if (_hx_tmp2 != null) {
                        previousDef = _hx_tmp2;
                    } else {
                        throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/WeaponsModule.hx:170: characters 19-65)");
                    }
                    object previousDef1 = previousDef;
                    if (previousDef1 == null) {
                        throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Error: cant find ", previousUpgradeId), " upgrade def"));
                    }
                    // Raising a level by more than one throws. With the slot at level 1, buying
                    // level 3 fails, while level 2 or another level 1 upgrade passes.
                    if (((int) (((int) (global::haxe.lang.Runtime.getField_f(_this1, "level", 1919096196, true)) )) - ((int) (global::haxe.lang.Runtime.getField_f(previousDef1, "level", 1919096196, true)) )) > ((int) (1) )) {
                        throw global::haxe.lang.HaxeException.wrap("Trying to skip upgrade level");
                    }
                    if (global::haxe.lang.Runtime.compare(((object) (((int) (global::haxe.lang.Runtime.getField_f(previousDef1, "level", 1919096196, true)) )) ), ((object) (((int) (global::haxe.lang.Runtime.getField_f(_this1, "level", 1919096196, true)) )) )) > 0) {
                        this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "player", "ownedWeapons", weaponId, "upgrades", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(_this1, "type", 1292432058, true))}), newOwnedWeaponUpgrade);
                        return;
                    }
                } else if (global::haxe.lang.Runtime.compare(((object) (((int) (global::haxe.lang.Runtime.getField_f(_this1, "level", 1919096196, true)) )) ), ((object) (1) )) > 0) {
                    throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat("trying to install first upgrade with level ", global::haxe.lang.Runtime.toString(((object) (((int) (global::haxe.lang.Runtime.getField_f(_this1, "level", 1919096196, true)) )) ))));
                }
                // `buyPrice` maps resource names to amounts; an upgrade can only be bought with a
                // resource listed there.
                if (!global::haxe.root.Reflect.hasField(global::haxe.lang.Runtime.getField(_this1, "buyPrice", 596008291, true), resourceName)) {
                    throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Error: upgrade ", upgradeId), " has no price in "), resourceName));
                }
                // Charging works as in `buyWeapon`: the spend is recorded with an UpgradeBuy
                // reason, the price is cast to int, and the stat is queued only if non-null.
                object _hx_tmp3 = this.context.createResourceChangeStat(ResourceChangeType.Spend, ResourceChangeReason.UpgradeBuy(upgradeId));
                this.context.modules.player.removeResource(resourceName, ((int) (global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(_this1, "buyPrice", 596008291, true), resourceName))) ), _hx_tmp3);
                if (_hx_tmp3 != null) {
                    this.context.storage.changes.push(global::elravan.core.Change.Stat(_hx_tmp3));
                }
                // The new entry overwrites the whole type slot, so the earlier upgrade of this
                // type is no longer recorded on the weapon.
                this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "player", "ownedWeapons", weaponId, "upgrades", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(_this1, "type", 1292432058, true))}), newOwnedWeaponUpgrade);
                // Paying in "hard" for an upgrade that started in "Delivering" finishes it at once
                // with a paid speed-up. The entry must already be in storage from the write above,
                // because `finishDeliveringUpgrade` reads it back and checks it is delivering.
                if (object.Equals(resourceName, "hard") && object.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(newOwnedWeaponUpgrade, "state", 67859985, true), "stateId", 912399436, true)), "Delivering")) {
                    this.finishDeliveringUpgrade(time, weaponId, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(newOwnedWeaponUpgrade, "upgradeId", 1518162839, true)), true);
                }
                global::haxe.Log.trace.__hx_invoke2_o(((double) (0.0) ), global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Upgrade ", upgradeId), " of level "), global::haxe.lang.Runtime.toString(((object) (((int) (global::haxe.lang.Runtime.getField_f(_this1, "level", 1919096196, true)) )) ))), " installed on "), weaponId), ((double) (0.0) ), new global::haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"buyUpgrade", "evtedor.modules.WeaponsModule", "WeaponsModule.hx"}, new int[]{1981972957}, new double[]{((double) (199) )}));
            }
        }
        
        /// <summary>
        /// Finishes an upgrade delivery immediately, with no time check and no resource cost, when
        /// the "UpgradeVideoAd" period counter can be decreased. `checkDeliveringUpgrade` runs
        /// first, so an invalid request throws before the counter is touched. If `decrease` returns
        /// false, nothing changes and no error is raised.
        /// </summary>
        public virtual void finishDeliveringUpgradeByAd(double time, string weaponId, string upgradeId) {
            unchecked {
                this.checkDeliveringUpgrade(weaponId, upgradeId);
                // The counter is decreased before delivery, so a delivery that succeeds always
                // consumes one use.
                if (this.context.modules.periodCounters.decrease(time, "UpgradeVideoAd")) {
                    this.deliveryUpgrade(time, weaponId, upgradeId);
                }
            }
        }
        
        /// <summary>
        /// Sets an upgrade slot to "Ready" with no validation of its own; callers are expected to
        /// run `checkDeliveringUpgrade` first. It throws only when the upgrade definition is
        /// missing.
        /// </summary>
        public virtual void deliveryUpgrade(double time, string weaponId, string upgradeId) {
            unchecked {
                object state = new global::haxe.lang.DynamicObject(new int[]{912399436}, new object[]{"Ready"}, new int[]{99632527, 790726024}, new double[]{((double) (time) ), ((double) (0) )});
                object def = null;
                object value = this.context.defs._get(new global::haxe.root.Array(new object[]{"weaponUpgrades", upgradeId}));
                if (value != null) {
                    def = value;
                } else {
                    throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/WeaponsModule.hx:216: characters 19-69)");
                }
                object _this = def;
                // The slot to update is chosen by the definition's `type`, not by `upgradeId`.
                // Only the slot's `state` is replaced; its stored `upgradeId` is kept.
                this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "player", "ownedWeapons", weaponId, "upgrades", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(_this, "type", 1292432058, true)), "state"}), state);
            }
        }
        
        /// <summary>
        /// Validates that `upgradeId` is currently delivering on `weaponId` and returns that slot
        /// entry. In order, the checks are: weapon owned, definition found, definition belongs to
        /// the weapon, weapon "Ready", slot of the definition's type present, slot in "Delivering".
        /// Each failure throws with its own message. It does not check that the slot's stored
        /// `upgradeId` equals `upgradeId`, only the slot's type.
        /// </summary>
        public virtual object checkDeliveringUpgrade(string weaponId, string upgradeId) {
            unchecked {
                object ownedWeapon = null;
                object _hx_tmp = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "player", "ownedWeapons"}));
                if (_hx_tmp != null) {
                    ownedWeapon = _hx_tmp;
                } else {
                    throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/WeaponsModule.hx:222: characters 29-81)");
                }
                object _this = ownedWeapon;
                if (!global::haxe.root.Reflect.hasField(_this, weaponId)) {
                    throw global::haxe.lang.HaxeException.wrap("Error: Trying to finish delivery weapon, but the weapon is not in the storage");
                }
                object def = null;
                object _hx_tmp1 = this.context.defs._get(new global::haxe.root.Array(new object[]{"weaponUpgrades", upgradeId}));
                if (_hx_tmp1 != null) {
                    def = _hx_tmp1;
                } else {
                    throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/WeaponsModule.hx:226: characters 18-68)");
                }
                object _this1 = def;
                if (_this1 == null) {
                    throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Error: cant find ", upgradeId), " upgrade def"));
                }
                if (!object.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(_this1, "weaponId", 228345303, true)), weaponId)) {
                    throw global::haxe.lang.HaxeException.wrap("Error: the weapon is invalid for this upgrade");
                }
                // Unlike `buyUpgrade`, this does not finish a due weapon delivery. A weapon that
                // is still "Delivering" throws even if its endTime has passed.
                if (!object.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(_this, weaponId), "state", 67859985, true), "stateId", 912399436, true)), "Ready")) {
                    throw global::haxe.lang.HaxeException.wrap("Error: the weapon in delivering state");
                }
                object weaponUpgrades = global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(_this, weaponId), "upgrades", 1749832791, true);
                // The slot is looked up by the upgrade type; a weapon with no upgrade of that type
                // throws.
                if (!global::haxe.root.Reflect.hasField(weaponUpgrades, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(_this1, "type", 1292432058, true)))) {
                    throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Error: cant find ", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(_this1, "type", 1292432058, true))), " upgrade in "), weaponId), " weapon"));
                }
                object ownedWeaponUpgrade = global::haxe.root.Reflect.field(weaponUpgrades, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(_this1, "type", 1292432058, true)));
                // Only a delivering slot can be finished, so calling this for an upgrade that is
                // already ready throws.
                if (!object.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(ownedWeaponUpgrade, "state", 67859985, true), "stateId", 912399436, true)), "Delivering")) {
                    throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Error: upgrade ", upgradeId), " is not in delivering state"));
                }
                // The returned entry is what callers read `state.endTime` from to work out the
                // speed-up cost or check the due time.
                return ownedWeaponUpgrade;
            }
        }
        
        /// <summary>
        /// Finishes a delivering upgrade after `checkDeliveringUpgrade` succeeds, either by paying
        /// to speed it up or once `endTime` has been reached. The state itself is written by
        /// `deliveryUpgrade`.
        /// </summary>
        public virtual void finishDeliveringUpgrade(double time, string weaponId, string upgradeId, bool speedUp) {
            unchecked {
                object ownedWeaponUpgrade = this.checkDeliveringUpgrade(weaponId, upgradeId);
                // The speed-up cost is computed from the seconds left, as for weapons; for example
                // endTime 500 at time 380 asks for the cost of 120. It is spent with an
                // UpdradeSpeedUp reason.
                if (speedUp) {
                    object cost = this.context.modules.resourceExchange.getSpeedUpCost(((int) ((((double) (global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(ownedWeaponUpgrade, "state", 67859985, true), "endTime", 790726024, true)) )) - time) ));
                    this.context.modules.player.spendResources(cost, ResourceChangeReason.UpdradeSpeedUp(upgradeId), default(object));
                } else if (global::haxe.lang.Runtime.compare(((object) (global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(ownedWeaponUpgrade, "state", 67859985, true), "endTime", 790726024, true)) ), ((object) (time) )) > 0) {
                    throw global::haxe.lang.HaxeException.wrap("wrong time to delivery");
                }
                // Both branches end here, so after a speed-up or a due delivery the slot becomes
                // "Ready" with `time` as its start.
                this.deliveryUpgrade(time, weaponId, upgradeId);
            }
        }
        
        /// <summary>
        /// Builds a fresh item state starting at `time`. A positive `deliveringTime` gives
        /// "Delivering" with endTime = time + deliveringTime; zero or negative gives "Ready" with
        /// endTime 0.
        /// </summary>
        public virtual object createItemState(double time, int deliveringTime) {
            unchecked {
                object state = null;
                // A negative delivery time is treated like 0, so a bad definition value never
                // creates a delivery that ended in the past.
                if (((int) (deliveringTime) ) <= ((int) (0) )) {
                    state = new global::haxe.lang.DynamicObject(new int[]{912399436}, new object[]{"Ready"}, new int[]{99632527, 790726024}, new double[]{((double) (time) ), ((double) (0) )});
                } else {
                    // Example: time 1000 and deliveringTime 600 give endTime 1600; `isWeaponReady`
                    // and the finish methods compare against that value.
                    state = new global::haxe.lang.DynamicObject(new int[]{912399436}, new object[]{"Delivering"}, new int[]{99632527, 790726024}, new double[]{((double) (time) ), ((double) ((time + deliveringTime)) )});
                }
                return state;
            }
        }
        
        /// <summary>
        /// Returns a two-element array with the primary id first and the secondary id second. The
        /// secondary entry can be null or an empty string, and the call throws if no primary id is
        /// stored.
        /// </summary>
        public virtual global::haxe.root.Array getEquippedWeaponsIds() {
            unchecked {
                global::haxe.root.Array array = new global::haxe.root.Array();
                array.push(this.getPrimaryWeaponId());
                array.push(this.getSecondaryWeaponId());
                return array;
            }
        }
        
        /// <summary>
        /// Reads the primary weapon id. A null value throws, while the empty string left by
        /// `setWeaponUnequipped` is returned as is.
        /// </summary>
        public virtual string getPrimaryWeaponId() {
            unchecked {
                string id = null;
                string _hx_tmp = global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "player", "primaryWeaponId"})));
                if ((_hx_tmp) != null) {
                    id = _hx_tmp;
                } else {
                    throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/WeaponsModule.hx:291: characters 12-67)");
                }
                return id;
            }
        }
        
        /// <summary>
        /// Reads the secondary weapon id and returns null when none is stored, so a missing
        /// secondary slot is not an error, unlike the primary one.
        /// </summary>
        public virtual string getSecondaryWeaponId() {
            unchecked {
                string _hx_tmp;
                string id = null;
                if ((_hx_tmp = global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "player", "secondaryWeaponId"})))) != null) {
                    id = _hx_tmp;
                } else {
                    id = null;
                }
                return id;
            }
        }
        
        /// <summary>
        /// Equips an owned weapon as primary. If it is currently the secondary weapon it is
        /// unequipped from that slot first, so one id does not sit in both slots. The weapon must
        /// be ready at `time`; a due delivery is finished on the way. The unequip happens before
        /// the readiness check, so it is already written when this throws for an undelivered
        /// weapon.
        /// </summary>
        public virtual void setWeaponPrimary(double time, string id) {
            unchecked {
                if (!this.isWeaponOwned(id)) {
                    throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Error: weapon ", id), " is trying to equip, when not owned"));
                }
                // `setWeaponUnequipped` checks the primary slot first, so if the same id were
                // stored in both slots this would clear primary instead.
                if (object.Equals(id, this.getSecondaryWeaponId())) {
                    this.setWeaponUnequipped(id);
                }
                // `isWeaponReady` can finish a due delivery, and with it update the premium
                // counters, as a side effect of equipping.
                if (this.isWeaponReady(time, id)) {
                    this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "player", "primaryWeaponId"}), ((object) (id) ));
                } else {
                    throw global::haxe.lang.HaxeException.wrap("Error: weapon doesnt delivered");
                }
            }
        }
        
        /// <summary>
        /// Returns whether an owned weapon can be used at `time`. A "Ready" weapon returns true; a
        /// delivering weapon whose endTime has passed is finished through `finishDeliveringWeapon`
        /// and then returns true; otherwise it returns false. A weapon that is not owned throws
        /// instead of returning false.
        /// </summary>
        public virtual bool isWeaponReady(double time, string weaponId) {
            unchecked {
                object def = null;
                object _hx_tmp = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "player", "ownedWeapons", weaponId}));
                if (_hx_tmp != null) {
                    def = _hx_tmp;
                } else {
                    throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/WeaponsModule.hx:316: characters 21-83)");
                }
                object _this = def;
                if (object.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(_this, "state", 67859985, true), "stateId", 912399436, true)), "Delivering")) {
                    // endTime equal to time counts as ready, as finishDeliveringWeapon accepts it.
                    if (global::haxe.lang.Runtime.compare(((object) (global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(_this, "state", 67859985, true), "endTime", 790726024, true)) ), ((object) (time) )) <= 0) {
                        this.finishDeliveringWeapon(time, weaponId, false);
                    } else {
                        return false;
                    }
                }
                // Any state other than "Delivering" is reported as ready, with no further checks.
                return true;
            }
        }
        
        /// <summary>
        /// Mirror of `setWeaponPrimary` for the secondary slot: the weapon must be owned, it is
        /// taken out of the primary slot first if it is there, and it must be ready at `time`.
        /// </summary>
        public virtual void setWeaponSecondary(double time, string id) {
            unchecked {
                if (!this.isWeaponOwned(id)) {
                    throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Error: weapon ", id), " is trying to equip, when not owned"));
                }
                if (object.Equals(id, this.getPrimaryWeaponId())) {
                    this.setWeaponUnequipped(id);
                }
                if (this.isWeaponReady(time, id)) {
                    this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "player", "secondaryWeaponId"}), ((object) (id) ));
                } else {
                    throw global::haxe.lang.HaxeException.wrap("Error: weapon doesnt delivered");
                }
            }
        }
        
        /// <summary>
        /// Clears whichever slot holds `id` by writing an empty string instead of null. The primary
        /// slot is checked first and at most one slot is cleared. An id that is not equipped is
        /// only logged.
        /// </summary>
        public virtual void setWeaponUnequipped(string id) {
            unchecked {
                // After this write, `getPrimaryWeaponId` returns "" rather than throwing, because
                // only null counts as missing there.
                if (object.Equals(global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "player", "primaryWeaponId"}))), id)) {
                    this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "player", "primaryWeaponId"}), ((object) (string.Empty) ));
                } else if (object.Equals(global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "player", "secondaryWeaponId"}))), id)) {
                    this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "player", "secondaryWeaponId"}), ((object) (string.Empty) ));
                } else {
                    // Unequipping a weapon that is not equipped is not an error; nothing in
                    // storage changes.
                    global::haxe.Log.trace.__hx_invoke2_o(((double) (0) ), global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Weapon ", id), " is not equipped"), ((double) (0) ), new global::haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"setWeaponUnequipped", "evtedor.modules.WeaponsModule", "WeaponsModule.hx"}, new int[]{1981972957}, new double[]{((double) (348) )}));
                }
            }
        }
        
        /// <summary>
        /// Ownership means only that `ownedWeapons` has a field named `id`; delivery state is not
        /// considered. It throws if the `ownedWeapons` map itself is missing from storage.
        /// </summary>
        public virtual bool isWeaponOwned(string id) {
            unchecked {
                object def = null;
                object _hx_tmp = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "player", "ownedWeapons"}));
                if (_hx_tmp != null) {
                    def = _hx_tmp;
                } else {
                    throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/WeaponsModule.hx:352: characters 25-77)");
                }
                object _this = def;
                return global::haxe.root.Reflect.hasField(_this, id);
            }
        }
        
        /// <summary>
        /// Returns the weapon's base parameter plus bonuses from its installed upgrades. For each
        /// occupied upgrade slot it works out an effective level: the installed level, or one less
        /// while that upgrade is still delivering. It then adds the parameter from every upgrade
        /// definition of the same weapon and type at or below that level, so bonuses add up across
        /// levels. Example: base 10, slot at level 3 ready, with levels 1, 2 and 3 giving 2, 3 and
        /// 5: the result is 20; if level 3 is delivering, it is 15.
        /// </summary>
        public virtual double getWeaponParameter(string weaponId, string parameter) {
            unchecked {
                object def = null;
                object _hx_tmp = this.context.defs._get(new global::haxe.root.Array(new object[]{"weapons", weaponId}));
                if (_hx_tmp != null) {
                    def = _hx_tmp;
                } else {
                    throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/WeaponsModule.hx:359: characters 24-66)");
                }
                object _this = def;
                // The base value comes from the weapon definition's `parameters`; a weapon without
                // a definition throws before any upgrade is read.
                double defaultValue = global::haxe.lang.Runtime.toDouble(global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(_this, "parameters", 1367260842, true), parameter));
                // A weapon that is not owned, or has no upgrades map, gets the plain base value
                // without bonuses.
                object upgradesStorage = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "player", "ownedWeapons", weaponId, "upgrades"}));
                if (upgradesStorage == null) {
                    return defaultValue;
                }
                object upgradesConfig = this.context.defs._get(new global::haxe.root.Array(new object[]{"weaponUpgrades"}));
                double totalBonus = ((double) (0.0) );
                object upgrades = null;
                if (upgradesStorage != null) {
                    upgrades = upgradesStorage;
                } else {
                    throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/WeaponsModule.hx:371: characters 34-49)");
                }
                // The loop runs over a copy of the stored upgrades map made by
                // `copyObjectDynamic`, not over the storage object directly.
                object upgrades1 = elravan.core.CopyObject.copyObjectDynamic(upgrades);
                int _g = 0;
                global::haxe.root.Array _g1 = global::haxe.root.Reflect.fields(upgrades1);
                // Each field of the upgrades map is one type slot, holding the `upgradeId` and
                // `state` of the upgrade installed there.
                while (_g < _g1.length) {
                    string upgradeKey = global::haxe.lang.Runtime.toString(_g1.__get(_g));
                    _g++;
                    string upgradeId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(upgrades1, upgradeKey), "upgradeId", 1518162839, true));
                    object upgradeConfig = global::haxe.root.Reflect.field(upgradesConfig, upgradeId);
                    // The installed level comes from the definition named by the slot's
                    // `upgradeId`, not from anything stored on the slot.
                    int upgradeLevel = ((int) (global::haxe.lang.Runtime.getField_f(upgradeConfig, "level", 1919096196, true)) );
                    // A slot that is not "Ready" gives only the levels below it; for example a
                    // level 1 upgrade still delivering gives effective level 0.
                    if (!object.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(upgrades1, upgradeKey), "state", 67859985, true), "stateId", 912399436, true)), "Ready")) {
                        upgradeLevel = ((int) ((upgradeLevel - 1)) );
                    }
                    // An effective level of 0 or less adds no bonus at all for that slot.
                    if (upgradeLevel <= 0) {
                        continue;
                    }
                    int _g2 = 0;
                    global::haxe.root.Array _g3 = global::haxe.root.Reflect.fields(upgradesConfig);
                    // Scans all upgrade definitions to collect every level up to the effective
                    // level, so a level-3 slot also gets the bonuses defined for levels 1 and 2 of
                    // the same type.
                    while (_g2 < _g3.length) {
                        string configUpgradeKey = global::haxe.lang.Runtime.toString(_g3.__get(_g2));
                        _g2++;
                        object configUpgrade = global::haxe.root.Reflect.field(upgradesConfig, configUpgradeKey);
                        // A definition counts only if all of these hold: level at or below the
                        // effective level, same type, same weapon, and the requested parameter
                        // present. Definitions that do not mention the parameter add nothing.
                        if ((((((int) (global::haxe.lang.Runtime.getField_f(configUpgrade, "level", 1919096196, true)) ) <= ((int) (upgradeLevel) )) && object.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(configUpgrade, "type", 1292432058, true)), global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(upgradeConfig, "type", 1292432058, true)))) && object.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(configUpgrade, "weaponId", 228345303, true)), global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(upgradeConfig, "weaponId", 228345303, true)))) && global::haxe.root.Reflect.hasField(global::haxe.lang.Runtime.getField(configUpgrade, "parameters", 1367260842, true), parameter)) {
                            totalBonus += global::haxe.lang.Runtime.toDouble(global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(configUpgrade, "parameters", 1367260842, true), parameter));
                        }
                    }
                }
                // Bonuses are added, never multiplied, so the result is always the base value plus
                // the sum of the matching definition values.
                return defaultValue + totalBonus;
            }
        }
        
        /// <summary>
        /// Returns an object with one field per base parameter of the weapon, each filled with
        /// `getWeaponParameter`. Parameters that appear only in upgrade definitions and not in the
        /// weapon's base `parameters` are not included.
        /// </summary>
        public virtual object getWeaponAllParameters(string weaponId) {
            unchecked {
                object def = null;
                object _hx_tmp = this.context.defs._get(new global::haxe.root.Array(new object[]{"weapons", weaponId}));
                if (_hx_tmp != null) {
                    def = _hx_tmp;
                } else {
                    throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/WeaponsModule.hx:400: characters 24-66)");
                }
                object _this = def;
                object defaultParameters = global::haxe.lang.Runtime.getField(_this, "parameters", 1367260842, true);
                object result = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
                int _g = 0;
                // The parameter names come from the weapon definition, so the result always has
                // the same set of fields as the base parameters.
                global::haxe.root.Array _g1 = global::haxe.root.Reflect.fields(defaultParameters);
                while (_g < _g1.length) {
                    string parameter = global::haxe.lang.Runtime.toString(_g1.__get(_g));
                    _g++;
                    // Each call re-reads the stored upgrades and scans every upgrade definition,
                    // so the work grows with parameters times upgrades.
                    double val = this.getWeaponParameter(weaponId, parameter);
                    global::haxe.root.Reflect.setField(result, parameter, ((object) (val) ));
                }
                return result;
            }
        }
        
        /// <summary>
        /// Returns the weapon's parameters as they would be with every one of its upgrade
        /// definitions applied, whatever the player owns. Each definition with this `weaponId` adds
        /// its values on top of a copy of the base parameters. Example: base 10 with upgrade levels
        /// giving 2, 3 and 5 results in 20.
        /// </summary>
        public virtual object getMaxUpgradedWeapon(string weaponId) {
            unchecked {
                object def = null;
                object _hx_tmp = this.context.defs._get(new global::haxe.root.Array(new object[]{"weapons", weaponId}));
                if (_hx_tmp != null) {
                    def = _hx_tmp;
                } else {
                    throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/WeaponsModule.hx:414: characters 24-66)");
                }
                object _this = def;
                // Works on a copy made by `copyObjectDynamic` so that the sums below do not write
                // into the definition's own `parameters` object.
                object parameters = elravan.core.CopyObject.copyObjectDynamic(global::haxe.lang.Runtime.getField(_this, "parameters", 1367260842, true));
                object upgradesConfig = this.context.defs._get(new global::haxe.root.Array(new object[]{"weaponUpgrades"}));
                int _g = 0;
                global::haxe.root.Array _g1 = global::haxe.root.Reflect.fields(upgradesConfig);
                while (_g < _g1.length) {
                    string configUpgradeKey = global::haxe.lang.Runtime.toString(_g1.__get(_g));
                    _g++;
                    object configUpgrade = global::haxe.root.Reflect.field(upgradesConfig, configUpgradeKey);
                    // Only definitions whose `weaponId` matches are applied; all levels and types
                    // of this weapon add up, not just the highest level.
                    if (object.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(configUpgrade, "weaponId", 228345303, true)), weaponId)) {
                        int _g2 = 0;
                        global::haxe.root.Array _g3 = global::haxe.root.Reflect.fields(parameters);
                        while (_g2 < _g3.length) {
                            string parameter = global::haxe.lang.Runtime.toString(_g3.__get(_g2));
                            _g2++;
                            // Adds the definition's value for each base parameter name; parameters
                            // that exist only in the upgrade definition are never added to the
                            // result.
                            double parameterValue = global::haxe.lang.Runtime.toDouble(global::haxe.root.Reflect.field(parameters, parameter)) + global::haxe.lang.Runtime.toDouble(global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(configUpgrade, "parameters", 1367260842, true), parameter));
                            global::haxe.root.Reflect.setField(parameters, parameter, ((object) (parameterValue) ));
                        }
                    }
                }
                return parameters;
            }
        }
        
        /// <summary>
        /// Returns whether an owned weapon has, for every upgrade definition of this weapon, an
        /// upgrade of that type installed at that level or higher. In effect each type must have
        /// reached its top defined level. Delivery state is ignored, so an upgrade that is still
        /// delivering counts. A weapon that is not owned returns false, and an owned weapon with no
        /// upgrade definitions returns true.
        /// </summary>
        public virtual bool isMaximumUpgraded(string weaponId) {
            unchecked {
                object upgradesConfig = this.context.defs._get(new global::haxe.root.Array(new object[]{"weaponUpgrades"}));
                object def = null;
                object _hx_tmp = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "player", "ownedWeapons"}));
                if (_hx_tmp != null) {
                    def = _hx_tmp;
                } else {
                    throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/WeaponsModule.hx:434: characters 27-79)");
                }
                object _this = def;
                // Unlike most methods here, a weapon that is not owned returns false instead of
                // throwing.
                if (!global::haxe.root.Reflect.hasField(_this, weaponId)) {
                    return false;
                }
                object weaponElements = global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(_this, weaponId), "upgrades", 1749832791, true);
                // Walks the definitions in the order given by `orderedKeys`; the order only
                // decides which failing check returns false first, not the result.
                global::haxe.root.Array _g = _DynamicObject.DynamicObject_Impl_.orderedKeys(upgradesConfig);
                int _g1 = 0;
                while (_g1 < _g.length) {
                    int upgradeIdx = _g1++;
                    object value = _g.__get(upgradeIdx);
                    string configElementKey = global::haxe.lang.Runtime.toString(value);
                    object configElement = global::haxe.root.Reflect.field(upgradesConfig, configElementKey);
                    if (object.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(configElement, "weaponId", 228345303, true)), weaponId)) {
                        // A type that has definitions for this weapon but no installed upgrade
                        // makes the weapon not fully upgraded.
                        if (!global::haxe.root.Reflect.hasField(weaponElements, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(configElement, "type", 1292432058, true)))) {
                            return false;
                        }
                        string weaponElementKey = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(weaponElements, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(configElement, "type", 1292432058, true))), "upgradeId", 1518162839, true));
                        // Compares the installed upgrade's level with this definition's level. For
                        // a type with levels 1 to 3, an installed level 2 fails against the level
                        // 3 definition.
                        if (global::haxe.lang.Runtime.compare(((object) (((int) (global::haxe.lang.Runtime.getField_f(global::haxe.root.Reflect.field(upgradesConfig, weaponElementKey), "level", 1919096196, true)) )) ), ((object) (((int) (global::haxe.lang.Runtime.getField_f(configElement, "level", 1919096196, true)) )) )) < 0) {
                            return false;
                        }
                    }
                }
                // Reached only when no definition of this weapon found a missing type or a lower
                // installed level.
                return true;
            }
        }
        
        /// <summary>
        /// A weapon is premium when its `shopPrice` lists exactly one resource and that resource is
        /// "hard". A price of {hard: 50} is premium; {hard: 50, soft: 900} or {soft: 900} is not.
        /// It throws if the weapon has no definition.
        /// </summary>
        public virtual bool isWeaponPremium(string weaponId) {
            unchecked {
                object def = null;
                object _hx_tmp = this.context.defs._get(new global::haxe.root.Array(new object[]{"weapons", weaponId}));
                if (_hx_tmp != null) {
                    def = _hx_tmp;
                } else {
                    throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/WeaponsModule.hx:460: characters 24-66)");
                }
                object _this = def;
                // The field count is checked first, so a price listing "hard" next to another
                // resource is not premium.
                return global::haxe.root.Reflect.fields(global::haxe.lang.Runtime.getField(_this, "shopPrice", 711994803, true)).length == 1 && global::haxe.root.Reflect.hasField(global::haxe.lang.Runtime.getField(_this, "shopPrice", 711994803, true), "hard");
            }
        }
        
        /// <summary>
        /// Removes every upgrade from an owned weapon by replacing its upgrades map with an empty
        /// object. Resources spent on those upgrades are not refunded here, and the weapon's own
        /// state is left as it is. A weapon that is not owned throws.
        /// </summary>
        public virtual void resetAllUpgrades(string weaponId) {
            unchecked {
                object def = null;
                object _hx_tmp = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "player", "ownedWeapons"}));
                if (_hx_tmp != null) {
                    def = _hx_tmp;
                } else {
                    throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/WeaponsModule.hx:468: characters 28-80)");
                }
                object _this = def;
                if (!global::haxe.root.Reflect.hasField(_this, weaponId)) {
                    throw global::haxe.lang.HaxeException.wrap("Trying to buy upgrade, but the weapon is not in storage");
                }
                // After this, every type slot is empty, so the next `buyUpgrade` of any type must
                // start again at level 1.
                object weaponOwnedState = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
                this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "player", "ownedWeapons", weaponId, "upgrades"}), weaponOwnedState);
            }
        }

        /// <summary>
        /// Dynamic field write used by the haxe runtime: only the hash it handles itself assigns
        /// `context`; every other field goes to the base HxObject implementation.
        /// </summary>
        public override object __hx_setField(string @field, int hash, object value, bool handleProperties) {
            unchecked {
                int _hx_local_44 = ((int) (hash) );
                if ((_hx_local_44) != (427267567)) {
                    return base.__hx_setField(@field, hash, value, handleProperties);
                } else {
                    this.context = ((Context) (value) );
                    return value;
                }
            }
        }

        
        /// <summary>
        /// Dynamic field read: each method name's hash returns a Closure bound to this instance,
        /// the context hash returns the `context` field, and anything else goes to the base
        /// implementation.
        /// </summary>
        public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
            unchecked {
                switch (hash) {
                    // Every case in this switch except the context one returns a new Closure
                    // object, so reading the same method twice gives two distinct closures.
                    case 1442718985:
                    {
                        return new global::haxe.lang.Closure(this, "resetAllUpgrades", 1442718985);
                    }
                    
                    
                    case 913289361:
                    {
                        return new global::haxe.lang.Closure(this, "isWeaponPremium", 913289361);
                    }
                    
                    
                    case 1094861694:
                    {
                        return new global::haxe.lang.Closure(this, "isMaximumUpgraded", 1094861694);
                    }
                    
                    
                    case 2048029074:
                    {
                        return new global::haxe.lang.Closure(this, "getMaxUpgradedWeapon", 2048029074);
                    }
                    
                    
                    case 239655865:
                    {
                        return new global::haxe.lang.Closure(this, "getWeaponAllParameters", 239655865);
                    }
                    
                    
                    case 1589732151:
                    {
                        return new global::haxe.lang.Closure(this, "getWeaponParameter", 1589732151);
                    }
                    
                    
                    case 271082463:
                    {
                        return new global::haxe.lang.Closure(this, "isWeaponOwned", 271082463);
                    }
                    
                    
                    case 1852396854:
                    {
                        return new global::haxe.lang.Closure(this, "setWeaponUnequipped", 1852396854);
                    }
                    
                    
                    case 1425715062:
                    {
                        return new global::haxe.lang.Closure(this, "setWeaponSecondary", 1425715062);
                    }
                    
                    
                    case 1047292957:
                    {
                        return new global::haxe.lang.Closure(this, "isWeaponReady", 1047292957);
                    }
                    
                    
                    case 1835350852:
                    {
                        return new global::haxe.lang.Closure(this, "setWeaponPrimary", 1835350852);
                    }
                    
                    
                    case 1338514421:
                    {
                        return new global::haxe.lang.Closure(this, "getSecondaryWeaponId", 1338514421);
                    }
                    
                    
                    case 1029206979:
                    {
                        return new global::haxe.lang.Closure(this, "getPrimaryWeaponId", 1029206979);
                    }
                    
                    
                    case 2110572950:
                    {
                        return new global::haxe.lang.Closure(this, "getEquippedWeaponsIds", 2110572950);
                    }
                    
                    
                    case 619418978:
                    {
                        return new global::haxe.lang.Closure(this, "createItemState", 619418978);
                    }
                    
                    
                    case 1864546092:
                    {
                        return new global::haxe.lang.Closure(this, "finishDeliveringUpgrade", 1864546092);
                    }
                    
                    
                    case 1674873623:
                    {
                        return new global::haxe.lang.Closure(this, "checkDeliveringUpgrade", 1674873623);
                    }
                    
                    
                    case 1378320136:
                    {
                        return new global::haxe.lang.Closure(this, "deliveryUpgrade", 1378320136);
                    }
                    
                    
                    case 2112347110:
                    {
                        return new global::haxe.lang.Closure(this, "finishDeliveringUpgradeByAd", 2112347110);
                    }
                    
                    
                    case 1043443190:
                    {
                        return new global::haxe.lang.Closure(this, "buyUpgrade", 1043443190);
                    }
                    
                    
                    case 1461851724:
                    {
                        return new global::haxe.lang.Closure(this, "finishDeliveringWeapon", 1461851724);
                    }
                    
                    
                    case 562784501:
                    {
                        return new global::haxe.lang.Closure(this, "getUpgradePresent", 562784501);
                    }
                    
                    
                    case 1300449545:
                    {
                        return new global::haxe.lang.Closure(this, "getWeaponPresent", 1300449545);
                    }
                    
                    
                    case 1024820930:
                    {
                        return new global::haxe.lang.Closure(this, "buyWeapon", 1024820930);
                    }
                    
                    
                    // This is the one data field served here; it returns the current Context
                    // reference, which may be null on an instance built through
                    // `__hx_createEmpty`.
                    case 427267567:
                    {
                        return this.context;
                    }
                    
                    
                    // Unknown hashes go to HxObject, which decides whether to throw or return null
                    // based on `throwErrors` and `isCheck`.
                    default:
                    {
                        return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
                    }
                    
                }
            }
        }

        
        public override object __hx_invokeField(string @field, int hash, global::haxe.root.Array dynargs) {
            unchecked {
                switch (hash) {
                    case 1442718985:
                    {
                        this.resetAllUpgrades(global::haxe.lang.Runtime.toString(dynargs.__get(0)));
                        break;
                    }
                    
                    
                    case 913289361:
                    {
                        return this.isWeaponPremium(global::haxe.lang.Runtime.toString(dynargs.__get(0)));
                    }
                    
                    
                    case 1094861694:
                    {
                        return this.isMaximumUpgraded(global::haxe.lang.Runtime.toString(dynargs.__get(0)));
                    }
                    
                    
                    case 2048029074:
                    {
                        return this.getMaxUpgradedWeapon(global::haxe.lang.Runtime.toString(dynargs.__get(0)));
                    }
                    
                    
                    case 239655865:
                    {
                        return this.getWeaponAllParameters(global::haxe.lang.Runtime.toString(dynargs.__get(0)));
                    }
                    
                    
                    case 1589732151:
                    {
                        return this.getWeaponParameter(global::haxe.lang.Runtime.toString(dynargs.__get(0)), global::haxe.lang.Runtime.toString(dynargs.__get(1)));
                    }
                    
                    
                    case 271082463:
                    {
                        return this.isWeaponOwned(global::haxe.lang.Runtime.toString(dynargs.__get(0)));
                    }
                    
                    
                    case 1852396854:
                    {
                        this.setWeaponUnequipped(global::haxe.lang.Runtime.toString(dynargs.__get(0)));
                        break;
                    }
                    
                    
                    case 1425715062:
                    {
                        this.setWeaponSecondary(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)), global::haxe.lang.Runtime.toString(dynargs.__get(1)));
                        break;
                    }
                    
                    
                    case 1047292957:
                    {
                        return this.isWeaponReady(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)), global::haxe.lang.Runtime.toString(dynargs.__get(1)));
                    }
                    
                    
                    case 1835350852:
                    {
                        this.setWeaponPrimary(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)), global::haxe.lang.Runtime.toString(dynargs.__get(1)));
                        break;
                    }
                    
                    
                    case 1338514421:
                    {
                        return this.getSecondaryWeaponId();
                    }
                    
                    
                    case 1029206979:
                    {
                        return this.getPrimaryWeaponId();
                    }
                    
                    
                    case 2110572950:
                    {
                        return this.getEquippedWeaponsIds();
                    }
                    
                    
                    case 619418978:
                    {
                        return this.createItemState(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)), global::haxe.lang.Runtime.toInt(dynargs.__get(1)));
                    }
                    
                    
                    case 1864546092:
                    {
                        this.finishDeliveringUpgrade(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)), global::haxe.lang.Runtime.toString(dynargs.__get(1)), global::haxe.lang.Runtime.toString(dynargs.__get(2)), global::haxe.lang.Runtime.toBool(dynargs.__get(3)));
                        break;
                    }
                    
                    
                    case 1674873623:
                    {
                        return this.checkDeliveringUpgrade(global::haxe.lang.Runtime.toString(dynargs.__get(0)), global::haxe.lang.Runtime.toString(dynargs.__get(1)));
                    }
                    
                    
                    case 1378320136:
                    {
                        this.deliveryUpgrade(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)), global::haxe.lang.Runtime.toString(dynargs.__get(1)), global::haxe.lang.Runtime.toString(dynargs.__get(2)));
                        break;
                    }
                    
                    
                    case 2112347110:
                    {
                        this.finishDeliveringUpgradeByAd(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)), global::haxe.lang.Runtime.toString(dynargs.__get(1)), global::haxe.lang.Runtime.toString(dynargs.__get(2)));
                        break;
                    }
                    
                    
                    case 1043443190:
                    {
                        this.buyUpgrade(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)), global::haxe.lang.Runtime.toString(dynargs.__get(1)), global::haxe.lang.Runtime.toString(dynargs.__get(2)), global::haxe.lang.Runtime.toString(dynargs.__get(3)));
                        break;
                    }
                    
                    
                    case 1461851724:
                    {
                        this.finishDeliveringWeapon(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)), global::haxe.lang.Runtime.toString(dynargs.__get(1)), global::haxe.lang.Runtime.toBool(dynargs.__get(2)));
                        break;
                    }
                    
                    
                    case 562784501:
                    {
                        this.getUpgradePresent(global::haxe.lang.Runtime.toString(dynargs.__get(0)));
                        break;
                    }
                    
                    
                    case 1300449545:
                    {
                        this.getWeaponPresent(global::haxe.lang.Runtime.toString(dynargs.__get(0)));
                        break;
                    }
                    
                    
                    case 1024820930:
                    {
                        this.buyWeapon(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)), global::haxe.lang.Runtime.toString(dynargs.__get(1)), global::haxe.lang.Runtime.toString(dynargs.__get(2)));
                        break;
                    }
                    
                    
                    // Unknown hashes go to the base implementation instead of being handled here.
                    default:
                    {
                        return base.__hx_invokeField(@field, hash, dynargs);
                    }
                    
                }
                // Void methods break out of the switch and return null here, so dynamic callers
                // get null for them and the real value for all other methods.
                return default(object);
            }
        }

        
        /// <summary>
        /// Adds "context" to the field-name list before the base class adds its own; methods are
        /// not listed, only the stored field.
        /// </summary>
        public override void __hx_getFields(global::haxe.root.Array baseArr) {
            unchecked {
                baseArr.push("context");
                {
                    base.__hx_getFields(baseArr);
                }
            }
        }

        
        /// <summary>
        /// The shared Context that every method depends on: `defs` for weapon and upgrade
        /// definitions, `storage` for player state and queued changes, and `modules` for player
        /// resources, offers, resource exchange and period counters. All methods read it directly,
        /// so it must be set before any of them is called.
        /// </summary>
        public Context context;
    }
}
