/*
 * Turns a command name and a positional argument array into one call on the game's modules,
 * services or stored player fields, handing most module calls the time held in commandTime.
 * Context builds it through initCommands, and execute reads context.modules and context.services
 * on every call, so both must exist before the first command. Most cases fall through to a null
 * result, a few return the module's answer directly, and several write strings straight into
 * context storage under self. The __hx_ field overrides let the Haxe runtime read and write
 * commandTime and context by field-name hash.
 */
namespace evtedor {
	/// <summary>
	/// The game's commands by name, as CommandAPI sends them. Each command runs the module call at
	/// commandTime, which the core context sets before execute and resets to NaN after it.
	/// </summary>
	public class EvtedorCommands : global::haxe.lang.HxObject, global::elravan.core.ICommands {
		
		/// <summary>
		/// Builds an instance without the constructor body: context stays null and commandTime
		/// stays 0, not NaN, until they are set.
		/// </summary>
		public EvtedorCommands(global::haxe.lang.EmptyObject empty) {
		}
		
		
		public EvtedorCommands(global::evtedor.Context context) {
			global::evtedor.EvtedorCommands.__hx_ctor_evtedor_EvtedorCommands(this, context);
		}
		
		
		/// <summary>
		/// commandTime starts at NaN, the same value it holds between commands.
		/// </summary>
		public static void __hx_ctor_evtedor_EvtedorCommands(global::evtedor.EvtedorCommands me, global::evtedor.Context context) {
			me.context = context;
			me.commandTime = global::haxe.root.Math.NaN;
		}
		
		
		public global::evtedor.Context context;
		
		public double commandTime;
		
		/// <summary>
		/// Returns what the command returns: the triggered offer ids, or a bool for
		/// canCompleteMission, matchPattern and isMissionAvailable; null otherwise. An unknown
		/// name throws, so the whole command rolls back.
		/// </summary>
		public virtual object execute(string name, global::haxe.root.Array args) {
			// Read once, so every module call made by this command gets the same time.
			double time = this.commandTime;
			// Context builds modules after the core constructor, and every module case below
			// dereferences it.
			global::evtedor.modules.Modules m = this.context.modules;
			switch (name) {
				// Each case reads its arguments by position and converts them with str, toInt or
				// toBool, so the count and order must match what the sender packs into args.
				case "useServiceResult": this.context.services.useResult(str(args, 0), time); break;
				case "storeServices": this.context.services.storeServices(); break;
				case "printPlayerStats": this.printPlayerStats(global::haxe.lang.Runtime.toInt(args[0])); break;
				case "buyWeapon": m.weapons.buyWeapon(time, str(args, 0), str(args, 1)); break;
				case "buyWeaponUpgrade": m.weapons.buyUpgrade(time, str(args, 0), str(args, 1), str(args, 2)); break;
				case "setWeaponPrimary": m.weapons.setWeaponPrimary(time, str(args, 0)); break;
				case "setWeaponSecondary": m.weapons.setWeaponSecondary(time, str(args, 0)); break;
				case "setWeaponUnequipped": m.weapons.setWeaponUnequipped(str(args, 0)); break;
				case "resetWeaponUpgrades": m.weapons.resetAllUpgrades(str(args, 0)); break;
				case "finishDeliveringWeapon": m.weapons.finishDeliveringWeapon(time, str(args, 0), global::haxe.lang.Runtime.toBool(args[1])); break;
				case "finishDeliveringUpgrade": m.weapons.finishDeliveringUpgrade(time, str(args, 0), str(args, 1), global::haxe.lang.Runtime.toBool(args[2])); break;
				case "finishDeliveringUpgradeByAd": m.weapons.finishDeliveringUpgradeByAd(time, str(args, 0), str(args, 1)); break;
				case "beginMission": m.missions.beginMission(time, str(args, 0), str(args, 1), args[2]); break;
				case "restartMission": m.missions.restartMission(time, str(args, 0), str(args, 1), args[2]); break;
				case "startIntro": m.missions.startIntro(); break;
				case "finishIntro": m.missions.finishIntro(); break;
				case "onMonsterDeath": m.missions.onMonsterDeath(time, str(args, 0), str(args, 1), str(args, 2), global::haxe.lang.Runtime.toInt(args[3]), global::haxe.lang.Runtime.toInt(args[4])); break;
				case "onMonsterEscape": m.missions.onMonsterEscape(time, str(args, 0)); break;
				case "onPlayerDeath": m.missions.onPlayerDeath(time); break;
				case "onTimeElapsed": m.missions.onTimeElapsed(time); break;
				case "continueMission": m.missions.continueMission(); break;
				// Returns straight out of the switch and skips the null at the end, as
				// isMissionAvailable, matchPattern and triggerOfferEvent do.
				case "canCompleteMission": return m.missions.canCompleteMission();
				case "nextMission": m.missions.nextMission(time, global::haxe.lang.Runtime.toInt(args[0])); break;
				case "forceCompleteMission": m.missions.forceCompleteMission(time); break;
				case "selectMission": m.missions.selectMission(str(args, 0)); break;
				case "isMissionAvailable": return m.missions.isMissionAvailable(str(args, 0), str(args, 1));
				case "openNewRegion": m.missions.openNewRegion(str(args, 0)); break;
				case "matchPattern": return m.missions.matchPattern(str(args, 0), str(args, 1));
				case "SendHelpRequest": m.missions.sendHelpRequest(time, str(args, 0), str(args, 1)); break;
				case "forceBeginMission": m.debug.forceBeginMission(str(args, 0), str(args, 1)); break;
				case "debugSetMission": m.debug.setMission(str(args, 0)); break;
				case "resetProgress": m.debug.resetProgress(time); break;
				// Spends exactly one energy at the command's time.
				case "debugSpendEnergy": m.energy.spent(time, 1); break;
				// Adds args[1] of the resource named args[0], tagged with the DebugResources
				// reason.
				case "addDebugResources": m.player.addResource(str(args, 0), global::haxe.lang.Runtime.toInt(args[1]), global::evtedor.modules.ResourceChangeReason.DebugResources); break;
				case "buyConsumable": m.consumables.buyConsumable(str(args, 0), str(args, 1)); break;
				case "buyConsumablesPack": m.consumables.buyConsumablesPack(str(args, 0)); break;
				case "useConsumable": m.consumables.useConsumable(str(args, 0)); break;
				case "lockConsumable": m.consumables.@lock(str(args, 0)); break;
				case "unlockConsumable": m.consumables.unlock(str(args, 0)); break;
				case "buyFullEnergy": m.energy.buyFullEnergy(); break;
				case "addOneEnergyByAd": m.energy.addOneEnergyByAd(time); break;
				case "triggerOfferEvent": return m.offers.triggerOfferEvent(time, str(args, 0));
				case "acceptOffer": m.offers.acceptOffer(time, str(args, 0)); break;
				case "buyOffer": m.offers.buyOffer(time, str(args, 0)); break;
				case "finishOffer": m.offers.finishOfferByTime(time, str(args, 0)); break;
				case "checkCurrentOffers": m.offers.checkCurrentOffers(time); break;
				case "lockOffers": m.offers.lockOffers(); break;
				case "unlockOffers": m.offers.unlockOffers(); break;
				case "buyPack": m.offers.buyPack(time, str(args, 0)); break;
				case "collectDailyBonus": m.gifts.collectDailyBonus(time); break;
				case "resetGiftCounter": m.gifts.resetCounter(time); break;
				case "sendGift": m.gifts.sendGift(time, str(args, 0), str(args, 1)); break;
				case "collectIncomingGift": m.gifts.collectIncomingGift(time, str(args, 0), str(args, 1)); break;
				case "SendHelp": m.gifts.sendHelp(time, str(args, 0), str(args, 1)); break;
				// Runs through the gifts module's collectProduct with a count from args[2] and the
				// TutorialCorrection reason.
				case "tutorialCorrectPlayerState": m.gifts.collectProduct(time, str(args, 0), str(args, 1), global::haxe.lang.Runtime.toInt(args[2]), global::evtedor.modules.ResourceChangeReason.TutorialCorrection); break;
				case "resetWishCounter": m.wishes.resetCounter(time); break;
				case "sendWish": m.wishes.sendWish(time, str(args, 0), str(args, 1)); break;
				case "acceptIncomings": m.incomings.acceptIncomings(str(args, 0)); break;
				case "startSession": m.session.initializeSession(time, global::haxe.lang.Runtime.toInt(args[0])); break;
				// Passes a null type; processAchievementsType makes the same call with the type it
				// is given.
				case "processAchievements": m.achievements.processAchievements(default(string)); break;
				case "processAchievementsType": m.achievements.processAchievements(str(args, 0)); break;
				case "claimAward": m.achievements.claimAward(str(args, 0), global::haxe.lang.Runtime.toInt(args[1])); break;
				case "addTutorialStep": m.tutorial.addTutorialStep(str(args, 0)); break;
				case "removeTutorialStep": m.tutorial.removeTutorialStep(str(args, 0)); break;
				case "triggerTutorials": m.tutorial.triggerTutorials(time, str(args, 0)); break;
				case "resetSessionTutorial": m.tutorial.resetSessionTutorial(str(args, 0)); break;
				case "resetPeriodCounter": m.periodCounters.resetCounter(time, str(args, 0)); break;
				case "decreasePeriodCounter": m.periodCounters.decrease(time, str(args, 0)); break;
				// Stores the id that Context.createResourceChangeStat reads; until it is set, that
				// method returns null and resource changes get no stat record.
				case "setMellanoId": this.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "mellanoDistinctId"}), str(args, 0)); break;
				// Stored one level deeper than the other fields, under self.player.
				case "setRegion": this.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "player", "region"}), str(args, 0)); break;
				// Two positional strings: args[0] goes to the campaign key and args[1] to the
				// source key, both directly under self.
				case "setTrackingId":
				{
					this.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "appsFlyerCampaign"}), str(args, 0));
					this.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "appsFlyerSource"}), str(args, 1));
					break;
				}
				
				default:
				{
					// The message ends with the name, for example "Unknown command fooBar".
					throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat("Unknown command ", name));
				}
				
			}
			// Every case that breaks instead of returning ends here with null.
			return default(object);
		}
		
		
		/// <summary>
		/// Logs the level and the level-up prize that the given exp reaches.
		/// </summary>
		public virtual void printPlayerStats(int exp) {
			global::evtedor.modules.PlayerModule player = this.context.modules.player;
			// The text reads "exp", the given number, "level", then getLevel(exp); the object
			// passed with it names this method, this class and its source file for the log.
			global::haxe.Log.trace.__hx_invoke2_o(0.0, global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("exp ", global::haxe.lang.Runtime.toString(exp)), " level "), global::haxe.lang.Runtime.toString(player.getLevel(exp))), 0.0, new global::haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"printPlayerStats", "evtedor.EvtedorCommands", "EvtedorCommands.hx"}, new int[]{1981972957}, new double[]{0.0}));
		}
		
		
		/// <summary>
		/// Shared by every string argument in execute; the conversion goes through the Haxe
		/// runtime's toString.
		/// </summary>
		static string str(global::haxe.root.Array args, int index) {
			return global::haxe.lang.Runtime.toString(args[index]);
		}
		
		
		/// <summary>
		/// Float-typed dynamic write: the hash case for commandTime stores the double as is, and
		/// any other hash goes to the base class.
		/// </summary>
		public override double __hx_setField_f(string @field, int hash, double value, bool handleProperties) {
			switch (hash) {
				case 1784507128:
				{
					this.commandTime = value;
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField_f(@field, hash, value, handleProperties);
				}
				
			}
		}
		
		
		public override object __hx_setField(string @field, int hash, object value, bool handleProperties) {
			switch (hash) {
				case 1784507128:
				{
					this.commandTime = global::haxe.lang.Runtime.toDouble(value);
					return value;
				}
				
				
				case 427267567:
				{
					this.context = ((global::evtedor.Context) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(@field, hash, value, handleProperties);
				}
				
			}
		}
		
		
		/// <summary>
		/// commandTime comes back boxed as a double; unmatched hashes go to the base class with the
		/// same flags.
		/// </summary>
		public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 1784507128:
				{
					return this.commandTime;
				}
				
				
				case 427267567:
				{
					return this.context;
				}
				
				
				default:
				{
					return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
		}
		
		
		/// <summary>
		/// Adds this class's two field names before the base class adds its own.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr) {
			baseArr.push("commandTime");
			baseArr.push("context");
			base.__hx_getFields(baseArr);
		}
	}
}
