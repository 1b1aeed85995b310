/*
 * Exposes game commands as typed methods over one executor delegate. Each method packs its
 * arguments, in parameter order, into a positional array and calls executor with a fixed command
 * name, so the executor alone decides what a command does. Most methods ignore the executor's
 * return value. CanCompleteMission, MatchPattern and IsMissionAvailable convert it to bool, and
 * TriggerOfferEvent converts it to a string array. BeginMission and RestartMission first turn a
 * Dictionary into a dynamic object. The delegate is the only state.
 */
namespace evtedor.slapi {
	using haxe.lang;
	using System;
	using System.Collections.Generic;
	/// <summary>
	/// Calls are plain delegate invocations, so a command runs before its method returns and any
	/// exception the executor throws reaches the caller unchanged.
	/// </summary>
	public class CommandAPI {
		
		
		/// <summary>
		/// A null executor is accepted here, but then every command method throws
		/// NullReferenceException when it invokes it.
		/// </summary>
		public CommandAPI(System.Func<string, global::haxe.root.Array, object> executor){
			unchecked {
				#line 24 "src/evtedor/slapi/CommandAPI.hx"
				this.executor = executor;
			}
			#line 24 "src/evtedor/slapi/CommandAPI.hx"
		}
		
		
		public virtual  void UseServiceResult(string id){
			#line 27 "src/evtedor/slapi/CommandAPI.hx"
			this.executor("useServiceResult", new haxe.root.Array<object>(new object[]{id}));
		}
		
		
		/// <summary>
		/// Commands without parameters still pass an empty array rather than null, so the executor
		/// can always count or index its arguments.
		/// </summary>
		public virtual  void StoreServices(){
			#line 33 "src/evtedor/slapi/CommandAPI.hx"
			this.executor("storeServices", new haxe.root.Array<object>(new object[]{}));
		}
		
		
		/// <summary>
		/// The int is boxed into the object array; the receiving side gets it as an object.
		/// </summary>
		public virtual  void PrintPlayerStats(int exp){
			#line 36 "src/evtedor/slapi/CommandAPI.hx"
			this.executor("printPlayerStats", new haxe.root.Array<object>(new object[]{exp}));
		}
		
		
		/// <summary>
		/// Order is id, then resourceName. Both are strings, so swapping them still compiles but
		/// sends the wrong values.
		/// </summary>
		public virtual  void BuyWeapon(string id, string resourceName){
			#line 39 "src/evtedor/slapi/CommandAPI.hx"
			this.executor("buyWeapon", new haxe.root.Array<object>(new object[]{id, resourceName}));
		}
		
		
		/// <summary>
		/// Three strings read by position: weaponId, upgradeId, resourceName.
		/// </summary>
		public virtual  void BuyWeaponUpgrade(string weaponId, string upgradeId, string resourceName){
			#line 42 "src/evtedor/slapi/CommandAPI.hx"
			this.executor("buyWeaponUpgrade", new haxe.root.Array<object>(new object[]{weaponId, upgradeId, resourceName}));
		}
		
		
		/// <summary>
		/// SetWeaponPrimary, SetWeaponSecondary and SetWeaponUnequipped differ only in command
		/// name; each sends the weapon id alone.
		/// </summary>
		public virtual  void SetWeaponPrimary(string id){
			#line 45 "src/evtedor/slapi/CommandAPI.hx"
			this.executor("setWeaponPrimary", new haxe.root.Array<object>(new object[]{id}));
		}
		
		
		public virtual  void SetWeaponSecondary(string id){
			#line 48 "src/evtedor/slapi/CommandAPI.hx"
			this.executor("setWeaponSecondary", new haxe.root.Array<object>(new object[]{id}));
		}
		
		
		public virtual  void SetWeaponUnequipped(string id){
			#line 51 "src/evtedor/slapi/CommandAPI.hx"
			this.executor("setWeaponUnequipped", new haxe.root.Array<object>(new object[]{id}));
		}
		
		
		/// <summary>
		/// stats travels as a boxed int, the only argument.
		/// </summary>
		public virtual  void NextMission(int stats){
			#line 54 "src/evtedor/slapi/CommandAPI.hx"
			this.executor("nextMission", new haxe.root.Array<object>(new object[]{stats}));
		}
		
		
		/// <summary>
		/// Debug-named commands use the same executor as every other command; nothing in this class
		/// limits when they can be called.
		/// </summary>
		public virtual  void DebugSetMission(string mission){
			#line 57 "src/evtedor/slapi/CommandAPI.hx"
			this.executor("debugSetMission", new haxe.root.Array<object>(new object[]{mission}));
		}
		
		
		public virtual  void DebugSpendEnergy(){
			#line 60 "src/evtedor/slapi/CommandAPI.hx"
			this.executor("debugSpendEnergy", new haxe.root.Array<object>(new object[]{}));
		}
		
		
		/// <summary>
		/// Copies each monster entry into a dynamic object with one string field per key, because
		/// the executor receives a dynamic value rather than a Dictionary. An empty dictionary
		/// gives an object with no fields. A null dictionary throws NullReferenceException at
		/// GetEnumerator, before any command is sent.
		/// </summary>
		public virtual  void BeginMission(string missionType, string regionId, global::System.Collections.Generic.Dictionary<string, string> monsters){
			object bags = null;
			{
				#line 65 "src/evtedor/slapi/CommandAPI.hx"
				global::haxe.lang.DynamicObject obj = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
				System.Collections.Generic.Dictionary<string, string>.Enumerator monsterEnumerator = monsters.GetEnumerator();
				while (monsterEnumerator.MoveNext()) {
					string key = monsterEnumerator.Current.Key;
					string data = monsterEnumerator.Current.Value;
					#line 66 "src/evtedor/slapi/CommandAPI.hx"
					// Keys become field names as written and values stay strings. Example: {"a":
					// "x"} gives an object whose field a is "x".
					global::haxe.root.Reflect.setField(obj, key, data);
				}
				
				#line 65 "src/evtedor/slapi/CommandAPI.hx"
				bags = obj;
			}
			#line 69 "src/evtedor/slapi/CommandAPI.hx"
			this.executor("beginMission", new haxe.root.Array<object>(new object[]{missionType, regionId, bags}));
		}
		
		
		/// <summary>
		/// Builds the monsters object exactly as BeginMission does, so both commands receive the
		/// same argument shape.
		/// </summary>
		public virtual  void RestartMission(string missionType, string regionId, System.Collections.Generic.Dictionary<string, string> monsters){
			object bags = null;
			{
				#line 72 "src/evtedor/slapi/CommandAPI.hx"
				global::haxe.lang.DynamicObject obj = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
				System.Collections.Generic.Dictionary<string, string>.Enumerator monsterEnumerator = monsters.GetEnumerator();
				while (monsterEnumerator.MoveNext()) {
					string key = monsterEnumerator.Current.Key;
					string data = monsterEnumerator.Current.Value;
					#line 73 "src/evtedor/slapi/CommandAPI.hx"
					global::haxe.root.Reflect.setField(obj, key, data);
				}
				
				#line 72 "src/evtedor/slapi/CommandAPI.hx"
				bags = obj;
			}
			#line 76 "src/evtedor/slapi/CommandAPI.hx"
			this.executor("restartMission", new haxe.root.Array<object>(new object[]{missionType, regionId, bags}));
		}
		
		
		public virtual  void ContinueMission(){
			#line 80 "src/evtedor/slapi/CommandAPI.hx"
			this.executor("continueMission", new haxe.root.Array<object>(new object[]{}));
		}
		
		
		/// <summary>
		/// Five positional arguments; deathStatsBitmask and damage are boxed ints after the three
		/// strings.
		/// </summary>
		public virtual  void OnMonsterDeath(string monsterId, string bundleName, string bodyPart, int deathStatsBitmask, int damage){
			#line 83 "src/evtedor/slapi/CommandAPI.hx"
			this.executor("onMonsterDeath", new haxe.root.Array<object>(new object[]{monsterId, bundleName, bodyPart, deathStatsBitmask, damage}));
		}
		
		
		public virtual  void OnMonsterEscape(string monsterId){
			#line 86 "src/evtedor/slapi/CommandAPI.hx"
			this.executor("onMonsterEscape", new haxe.root.Array<object>(new object[]{monsterId}));
		}
		
		
		/// <summary>
		/// The returned bool is whatever Runtime.toBool makes of the executor's result for
		/// canCompleteMission.
		/// </summary>
		public virtual  bool CanCompleteMission(){
			#line 89 "src/evtedor/slapi/CommandAPI.hx"
			bool data = global::haxe.lang.Runtime.toBool(this.executor("canCompleteMission", new haxe.root.Array<object>(new object[]{})));
			#line 89 "src/evtedor/slapi/CommandAPI.hx"
			return data;
		}
		
		
		public virtual  void OnPlayerDeath(){
			#line 93 "src/evtedor/slapi/CommandAPI.hx"
			this.executor("onPlayerDeath", new haxe.root.Array<object>(new object[]{}));
		}
		
		
		public virtual  void StartIntro(){
			#line 97 "src/evtedor/slapi/CommandAPI.hx"
			this.executor("startIntro", new haxe.root.Array<object>(new object[]{}));
		}
		
		
		public virtual  void FinishIntro(){
			#line 100 "src/evtedor/slapi/CommandAPI.hx"
			this.executor("finishIntro", new haxe.root.Array<object>(new object[]{}));
		}
		
		
		/// <summary>
		/// The match itself happens in the executor; this method relays pattern and target and
		/// converts the answer with Runtime.toBool.
		/// </summary>
		public virtual  bool MatchPattern(string pattern, string target){
			#line 104 "src/evtedor/slapi/CommandAPI.hx"
			bool data = global::haxe.lang.Runtime.toBool(this.executor("matchPattern", new haxe.root.Array<object>(new object[]{pattern, target})));
			#line 104 "src/evtedor/slapi/CommandAPI.hx"
			return data;
		}
		
		
		public virtual  void BuyConsumable(string id, string resourceName){
			#line 107 "src/evtedor/slapi/CommandAPI.hx"
			this.executor("buyConsumable", new haxe.root.Array<object>(new object[]{id, resourceName}));
		}
		
		
		public virtual  void BuyPack(string packId){
			#line 110 "src/evtedor/slapi/CommandAPI.hx"
			this.executor("buyPack", new haxe.root.Array<object>(new object[]{packId}));
		}
		
		
		public virtual  void BuyConsumablesPack(string packId){
			#line 113 "src/evtedor/slapi/CommandAPI.hx"
			this.executor("buyConsumablesPack", new haxe.root.Array<object>(new object[]{packId}));
		}
		
		
		public virtual  void UseConsumable(string id){
			#line 116 "src/evtedor/slapi/CommandAPI.hx"
			this.executor("useConsumable", new haxe.root.Array<object>(new object[]{id}));
		}
		
		
		public virtual  void BuyFullEnergy(){
			#line 119 "src/evtedor/slapi/CommandAPI.hx"
			this.executor("buyFullEnergy", new haxe.root.Array<object>(new object[]{}));
		}
		
		
		public virtual  void ResetWeaponUpgrades(string weaponId){
			#line 122 "src/evtedor/slapi/CommandAPI.hx"
			this.executor("resetWeaponUpgrades", new haxe.root.Array<object>(new object[]{weaponId}));
		}
		
		
		/// <summary>
		/// resourceId comes first; amount follows as a boxed int.
		/// </summary>
		public virtual  void AddDebugResources(string resourceId, int amount){
			#line 125 "src/evtedor/slapi/CommandAPI.hx"
			this.executor("addDebugResources", new haxe.root.Array<object>(new object[]{resourceId, amount}));
		}
		
		
		/// <summary>
		/// Relays missionType and regionId and converts the executor's answer to bool.
		/// </summary>
		public virtual  bool IsMissionAvailable(string missionType, string regionId){
			#line 128 "src/evtedor/slapi/CommandAPI.hx"
			bool data = global::haxe.lang.Runtime.toBool(this.executor("isMissionAvailable", new haxe.root.Array<object>(new object[]{missionType, regionId})));
			#line 128 "src/evtedor/slapi/CommandAPI.hx"
			return data;
		}
		
		
		/// <summary>
		/// Unlike BeginMission, no monsters object is sent, only missionType and regionId.
		/// </summary>
		public virtual  void ForceBeginMission(string missionType, string regionId){
			#line 132 "src/evtedor/slapi/CommandAPI.hx"
			this.executor("forceBeginMission", new haxe.root.Array<object>(new object[]{missionType, regionId}));
		}
		
		
		public virtual  void ForceCompleteMission(){
			#line 136 "src/evtedor/slapi/CommandAPI.hx"
			this.executor("forceCompleteMission", new haxe.root.Array<object>(new object[]{}));
		}
		
		
		public virtual  void ResetProgress(){
			#line 139 "src/evtedor/slapi/CommandAPI.hx"
			this.executor("resetProgress", new haxe.root.Array<object>(new object[]{}));
		}
		
		
		public virtual  void OpenNewRegion(string regionId){
			#line 142 "src/evtedor/slapi/CommandAPI.hx"
			this.executor("openNewRegion", new haxe.root.Array<object>(new object[]{regionId}));
		}
		
		
		public virtual  void OnTimeElapsed(){
			#line 146 "src/evtedor/slapi/CommandAPI.hx"
			this.executor("onTimeElapsed", new haxe.root.Array<object>(new object[]{}));
		}
		
		
		/// <summary>
		/// speedUp travels as a boxed bool after weaponId.
		/// </summary>
		public virtual  void FinishDeliveringWeapon(string weaponId, bool speedUp){
			#line 150 "src/evtedor/slapi/CommandAPI.hx"
			this.executor("finishDeliveringWeapon", new haxe.root.Array<object>(new object[]{weaponId, speedUp}));
		}
		
		
		public virtual  void FinishDeliveringUpgrade(string weaponId, string upgradeId, bool speedUp){
			#line 154 "src/evtedor/slapi/CommandAPI.hx"
			this.executor("finishDeliveringUpgrade", new haxe.root.Array<object>(new object[]{weaponId, upgradeId, speedUp}));
		}
		
		
		public virtual  void FinishDeliveringUpgradeByAd(string weaponId, string upgradeId){
			#line 157 "src/evtedor/slapi/CommandAPI.hx"
			this.executor("finishDeliveringUpgradeByAd", new haxe.root.Array<object>(new object[]{weaponId, upgradeId}));
		}
		
		
		/// <summary>
		/// The executor's result is cast to a haxe.root.Array and converted to Array&lt;object&gt;.
		/// Each element becomes a string through Runtime.toString, in a new string[] of the same
		/// length. A zero-length result gives an empty array.
		/// </summary>
		public virtual  string[] TriggerOfferEvent(string offerType){
			string[] items2 = null;
			{
				#line 166 "src/evtedor/slapi/CommandAPI.hx"
				global::haxe.root.Array<object> items = ((global::haxe.root.Array<object>) (haxe.root.Array<object>.__hx_cast<object>(((global::haxe.root.Array) (this.executor("triggerOfferEvent", new haxe.root.Array<object>(new object[]{offerType}))) ))) );
				int len = items.length;
				items2 = new string[len];
				// Fills from the end. With length 3 the test sees 3, 2 and 1 and writes indexes 2,
				// 1 and 0, so the element order is kept.
				while (( len-- > 0 )){
					#line 168 "src/evtedor/slapi/CommandAPI.hx"
					items2[len] = global::haxe.lang.Runtime.toString(items.__get(len));
				}
				
			}
			#line 167 "src/evtedor/slapi/CommandAPI.hx"
			return items2;
		}
		
		
		public virtual  void AcceptOffer(string offerId){
			#line 170 "src/evtedor/slapi/CommandAPI.hx"
			this.executor("acceptOffer", new haxe.root.Array<object>(new object[]{offerId}));
		}
		
		
		public virtual  void CollectDailyBonus(){
			#line 174 "src/evtedor/slapi/CommandAPI.hx"
			this.executor("collectDailyBonus", new haxe.root.Array<object>(new object[]{}));
		}
		
		
		/// <summary>
		/// tzOffset is sent as a boxed int; this class does not interpret it.
		/// </summary>
		public virtual  void StartSession(int tzOffset){
			#line 177 "src/evtedor/slapi/CommandAPI.hx"
			this.executor("startSession", new haxe.root.Array<object>(new object[]{tzOffset}));
		}
		
		
		public virtual  void BuyOffer(string offerId){
			#line 181 "src/evtedor/slapi/CommandAPI.hx"
			this.executor("buyOffer", new haxe.root.Array<object>(new object[]{offerId}));
		}
		
		
		public virtual  void FinishOffer(string offerId){
			#line 184 "src/evtedor/slapi/CommandAPI.hx"
			this.executor("finishOffer", new haxe.root.Array<object>(new object[]{offerId}));
		}
		
		
		public virtual  void CheckCurrentOffers(){
			#line 188 "src/evtedor/slapi/CommandAPI.hx"
			this.executor("checkCurrentOffers", new haxe.root.Array<object>(new object[]{}));
		}
		
		
		public virtual  void ResetGiftCounter(){
			#line 192 "src/evtedor/slapi/CommandAPI.hx"
			this.executor("resetGiftCounter", new haxe.root.Array<object>(new object[]{}));
		}
		
		
		public virtual  void ResetWishCounter(){
			#line 195 "src/evtedor/slapi/CommandAPI.hx"
			this.executor("resetWishCounter", new haxe.root.Array<object>(new object[]{}));
		}
		
		
		/// <summary>
		/// SendWish and SendGift both send userId first, then the item id.
		/// </summary>
		public virtual  void SendWish(string userId, string wishId){
			#line 198 "src/evtedor/slapi/CommandAPI.hx"
			this.executor("sendWish", new haxe.root.Array<object>(new object[]{userId, wishId}));
		}
		
		
		public virtual  void SendGift(string userId, string giftId){
			#line 201 "src/evtedor/slapi/CommandAPI.hx"
			this.executor("sendGift", new haxe.root.Array<object>(new object[]{userId, giftId}));
		}
		
		
		/// <summary>
		/// SendHelpRequest and SendHelp use command names that start with an uppercase letter,
		/// unlike the others, and pass them exactly as written.
		/// </summary>
		public virtual  void SendHelpRequest(string userId, string missionQueueId){
			#line 207 "src/evtedor/slapi/CommandAPI.hx"
			this.executor("SendHelpRequest", new haxe.root.Array<object>(new object[]{userId, missionQueueId}));
		}
		
		
		public virtual  void SendHelp(string userId, string missionQueueId){
			#line 211 "src/evtedor/slapi/CommandAPI.hx"
			this.executor("SendHelp", new haxe.root.Array<object>(new object[]{userId, missionQueueId}));
		}
		
		
		public virtual  void CollectIncomingGift(string userId, string giftId){
			#line 214 "src/evtedor/slapi/CommandAPI.hx"
			this.executor("collectIncomingGift", new haxe.root.Array<object>(new object[]{userId, giftId}));
		}
		
		
		public virtual  void AcceptIncomings(string type){
			#line 219 "src/evtedor/slapi/CommandAPI.hx"
			this.executor("acceptIncomings", new haxe.root.Array<object>(new object[]{type}));
		}
		
		
		public virtual  void ProcessAchievementsType(string specificType){
			#line 223 "src/evtedor/slapi/CommandAPI.hx"
			this.executor("processAchievementsType", new haxe.root.Array<object>(new object[]{specificType}));
		}
		
		
		public virtual  void ProcessAchievements(){
			#line 227 "src/evtedor/slapi/CommandAPI.hx"
			this.executor("processAchievements", new haxe.root.Array<object>(new object[]{}));
		}
		
		
		/// <summary>
		/// levelNum follows achievementId as a boxed int.
		/// </summary>
		public virtual  void ClaimAward(string achievementId, int levelNum){
			#line 230 "src/evtedor/slapi/CommandAPI.hx"
			this.executor("claimAward", new haxe.root.Array<object>(new object[]{achievementId, levelNum}));
		}
		
		
		public virtual  void AddTutorialStep(string tutorialStepId){
			#line 234 "src/evtedor/slapi/CommandAPI.hx"
			this.executor("addTutorialStep", new haxe.root.Array<object>(new object[]{tutorialStepId}));
		}
		
		
		public virtual  void RemoveTutorialStep(string tutorialStepId){
			#line 237 "src/evtedor/slapi/CommandAPI.hx"
			this.executor("removeTutorialStep", new haxe.root.Array<object>(new object[]{tutorialStepId}));
		}
		
		
		public virtual  void TriggerTutorials(string triggerType){
			#line 240 "src/evtedor/slapi/CommandAPI.hx"
			this.executor("triggerTutorials", new haxe.root.Array<object>(new object[]{triggerType}));
		}
		
		
		public virtual  void ResetSessionTutorial(string tutorialStepId){
			#line 243 "src/evtedor/slapi/CommandAPI.hx"
			this.executor("resetSessionTutorial", new haxe.root.Array<object>(new object[]{tutorialStepId}));
		}
		
		
		public virtual  void SelectMission(string missionId){
			#line 247 "src/evtedor/slapi/CommandAPI.hx"
			this.executor("selectMission", new haxe.root.Array<object>(new object[]{missionId}));
		}
		
		
		/// <summary>
		/// ResetPeriodCounter and DecreasePeriodCounter send the same single counterType argument
		/// and differ only in command name.
		/// </summary>
		public virtual  void ResetPeriodCounter(string counterType){
			#line 252 "src/evtedor/slapi/CommandAPI.hx"
			this.executor("resetPeriodCounter", new haxe.root.Array<object>(new object[]{counterType}));
		}
		
		
		public virtual  void AddOneEnergyByAd(){
			#line 256 "src/evtedor/slapi/CommandAPI.hx"
			this.executor("addOneEnergyByAd", new haxe.root.Array<object>(new object[]{}));
		}
		
		
		public virtual  void DecreasePeriodCounter(string counterType){
			#line 259 "src/evtedor/slapi/CommandAPI.hx"
			this.executor("decreasePeriodCounter", new haxe.root.Array<object>(new object[]{counterType}));
		}
		
		
		/// <summary>
		/// Three arguments: productType, productId, then amount as a boxed int.
		/// </summary>
		public virtual  void TutorialCorrectPlayerState(string productType, string productId, int amount){
			#line 263 "src/evtedor/slapi/CommandAPI.hx"
			this.executor("tutorialCorrectPlayerState", new haxe.root.Array<object>(new object[]{productType, productId, amount}));
		}
		
		
		public virtual  void SetMellanoId(string id){
			#line 268 "src/evtedor/slapi/CommandAPI.hx"
			this.executor("setMellanoId", new haxe.root.Array<object>(new object[]{id}));
		}
		
		
		public virtual  void SetRegion(string region){
			#line 272 "src/evtedor/slapi/CommandAPI.hx"
			this.executor("setRegion", new haxe.root.Array<object>(new object[]{region}));
		}
		
		
		/// <summary>
		/// id comes before source. Both are strings, so the compiler does not catch a swapped
		/// order.
		/// </summary>
		public virtual  void SetTrackingId(string id, string source){
			#line 280 "src/evtedor/slapi/CommandAPI.hx"
			this.executor("setTrackingId", new haxe.root.Array<object>(new object[]{id, source}));
		}
		
		
		/// <summary>
		/// LockConsumable and UnlockConsumable form a pair that sends the same id under different
		/// command names.
		/// </summary>
		public virtual  void LockConsumable(string id){
			#line 283 "src/evtedor/slapi/CommandAPI.hx"
			this.executor("lockConsumable", new haxe.root.Array<object>(new object[]{id}));
		}
		
		
		public virtual  void UnlockConsumable(string id){
			#line 286 "src/evtedor/slapi/CommandAPI.hx"
			this.executor("unlockConsumable", new haxe.root.Array<object>(new object[]{id}));
		}
		
		
		/// <summary>
		/// LockOffers and UnlockOffers take no arguments and pass empty arrays.
		/// </summary>
		public virtual  void LockOffers(){
			#line 290 "src/evtedor/slapi/CommandAPI.hx"
			this.executor("lockOffers", new haxe.root.Array<object>(new object[]{}));
		}
		
		
		public virtual  void UnlockOffers(){
			#line 293 "src/evtedor/slapi/CommandAPI.hx"
			this.executor("unlockOffers", new haxe.root.Array<object>(new object[]{}));
		}
		
		
		/// <summary>
		/// Takes the command name and the positional argument array and returns a result that only
		/// the bool and array methods use. It is assigned only in the constructor within this class
		/// and is protected, so derived classes can reach it.
		/// </summary>
		protected  System.Func<string, haxe.root.Array, object> executor;
	}
}
