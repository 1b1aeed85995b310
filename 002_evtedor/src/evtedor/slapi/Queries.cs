namespace evtedor.slapi {
	/// <summary>
	/// Read-only questions about the state and defs, answered without running a command. QueryAPI
	/// locks the storage for writing around each call.
	/// </summary>
	public class Queries {
		
		public Queries(global::evtedor.Context context) {
			this.context = context;
		}
		
		
		public global::evtedor.Context context;
		
		global::evtedor.modules.Modules modules {
			get { return this.context.modules; }
		}
		
		public virtual int getLevel(int exp) {
			return this.modules.player.getLevel(exp);
		}
		
		
		public virtual string getTimeZone() {
			return this.context.getTimeZone();
		}
		
		
		public virtual int getLevelUpPrize() {
			return this.modules.player.getLevelUpPrize();
		}
		
		
		public virtual object getOwnedWeapons() {
			return this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "player", "ownedWeapons"}));
		}
		
		
		public virtual global::haxe.root.Array getEquippedWeaponsIds() {
			return this.modules.weapons.getEquippedWeaponsIds();
		}
		
		
		public virtual double getWeaponParameter(string weaponId, string parameterId) {
			return this.modules.weapons.getWeaponParameter(weaponId, parameterId);
		}
		
		
		public virtual object getWeaponAllParameters(string weaponId) {
			return this.modules.weapons.getWeaponAllParameters(weaponId);
		}
		
		
		public virtual object getMaxUpgradedWeapon(string weaponId) {
			return this.modules.weapons.getMaxUpgradedWeapon(weaponId);
		}
		
		
		public virtual bool isConsumableAlreadyUsed(string consumableId) {
			return this.modules.missions.isConsumableUsed(consumableId);
		}
		
		
		public virtual int getKillsCount() {
			return this.modules.missions.getKillsCount();
		}
		
		
		public virtual int getEarnedReward() {
			return this.modules.missions.getEarnedReward();
		}
		
		
		public virtual string getCurrentMissionStateCode() {
			return global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "currentMissionState", "state"})));
		}
		
		
		/// <summary>
		/// 0 for a resource the player never had.
		/// </summary>
		public virtual int getResourceAmount(string resourceCode) {
			object amount = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "player", "resources", resourceCode}));
			return ( ( amount == null ) ? (0) : (global::haxe.lang.Runtime.toInt(amount)) );
		}
		
		
		/// <summary>
		/// The energy stored at the last spend; the refill since then is left to the caller.
		/// </summary>
		public virtual int getEnergyAmountOnLastSpent(double time) {
			return global::haxe.lang.Runtime.toInt(this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "player", "energy", "amount"})));
		}
		
		
		/// <summary>
		/// The hard-currency price of finishing at time a delivery that ends at deliveryTime.
		/// </summary>
		public virtual int getSpeedUpDeliveryPrice(double time, double deliveryTime) {
			return this.modules.resourceExchange.getSpeedUpHardCost(((int) (( deliveryTime - time )) ));
		}
		
		
		public virtual object getSpeedUpDeliveryPriceList(global::haxe.root.Array deliveryTimeList) {
			return this.modules.resourceExchange.getSpeedUpDeliveryPriceList(deliveryTimeList);
		}
		
		
		public virtual bool isAvaliableUniqueItem(string itemId) {
			return this.modules.offers.checkUniqueItem(itemId);
		}
		
		
		/// <summary>
		/// Checked at the time of the last command, since a query is given no time of its own.
		/// </summary>
		public virtual bool checkTutorialCondition(string tutorialId, bool hasTriggered) {
			object lastCommandTime = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "options", "lastCommandTime"}));
			double time = ( ( lastCommandTime == null ) ? (0.0) : (global::haxe.lang.Runtime.toDouble(lastCommandTime)) );
			return this.modules.tutorial.checkTutorialCondition(time, tutorialId, hasTriggered);
		}
		
		
		public virtual bool isConsumableLocked(string consumableId) {
			return this.modules.consumables.isLocked(consumableId);
		}
		
		
		public virtual bool isOffersLocked() {
			return this.modules.offers.isOffersLocked();
		}
	}
}
