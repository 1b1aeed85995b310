/*
 * Runs the player's daily bonus, the per-period cap on gifts sent to friends, and the sending and
 * collecting of friend gifts and help. It does this by reading and writing paths under "self" in
 * context.storage and by reading definitions from context.defs. collectDailyBonus and
 * collectIncomingGift both pass their reward to collectProduct, which hands it to the player,
 * consumables, weapons or energy module according to its type string. resetCounter refills
 * self.giftCount, which sendGift spends, and creates self.friendExchanges when it is missing;
 * sendGift then writes per-friend records into it. sendGift, collectIncomingGift and sendHelp each
 * consume a matching entry through the incomings module, and sendGift and sendHelp queue a service
 * change addressed to the other user.
 */
using System;
using System.Linq;
using haxe.lang;

namespace evtedor.modules
{
    /// <summary>
    /// Daily gifts
    /// </summary>
    public class GiftsModule : HxObject {
        /// <summary>
        /// Leaves context null. This is the path used by __hx_createEmpty, so context has to be
        /// assigned, for example through __hx_setField, before any method here is called, or the
        /// first storage access fails.
        /// </summary>
        public GiftsModule(haxe.lang.EmptyObject empty)
        {
        }


        /// <summary>
        /// Delegates to the static constructor, which is the only place that sets up state on
        /// construction.
        /// </summary>
        public GiftsModule(global::evtedor.Context context)
        {
            global::evtedor.modules.GiftsModule.__hx_ctor_evtedor_modules_GiftsModule(this, context);
        }


        /// <summary>
        /// Construction consists only of storing the shared Context; no storage is read or written
        /// until a method runs.
        /// </summary>
        public static void __hx_ctor_evtedor_modules_GiftsModule(global::evtedor.modules.GiftsModule __temp_me47, global::evtedor.Context context)
        {
            __temp_me47.context = context;
        }


        /// <summary>
        /// Returns an instance whose context is still null; see the EmptyObject constructor.
        /// </summary>
        public static object __hx_createEmpty()
        {
            return new global::evtedor.modules.GiftsModule(haxe.lang.EmptyObject.EMPTY);
        }


        /// <summary>
        /// Element 0 of arr must be a Context. The cast throws InvalidCastException for any other
        /// non-null type.
        /// </summary>
        public static object __hx_create(haxe.root.Array arr)
        {
            return new global::evtedor.modules.GiftsModule(((global::evtedor.Context) (arr.__get(0))));
        }


        /// <summary>
        /// Shared entry point to storage (the player's saved state), defs (static definitions),
        /// storage.changes (outgoing service changes) and the other modules that this module calls.
        /// </summary>
        public global::evtedor.Context context;

        /// <summary>
        /// Get daily bonus
        /// </summary>
        public virtual void collectDailyBonus(double time)
        {
            // The player must have a pending bonus id. Once the last bonus in a chain deletes this
            // key at the end of the method, every later call throws here until something sets it
            // again.
            bool or = false;
            string b = global::haxe.lang.Runtime.toString(this.context.storage._get(new haxe.root.Array(new object[]{"self", "nextDailyBonusId"})));
            or = ( ! (( string.Equals(b, (string) null) )) );
            if ( ! (or) )
            {
                throw haxe.lang.HaxeException.wrap("Error: doesnt define next daily bonus");
            }

            bool or1 = false;
            // The bonus time must also be stored. It is read again below for the actual
            // comparison.
            object p = this.context.storage._get(new haxe.root.Array(new object[]{"self", "nextDailyBonusTime"}));
            or1 = ( ! (( p == null )) );
            if ( ! (or1) )
            {
                throw haxe.lang.HaxeException.wrap("Error: doesnt define daily bonus time");
            }

            // The stored time is kept without the time-zone offset applied, so tzOffset is
            // subtracted before comparing. Example: a stored value of 176400 with tzOffset 3600
            // gives an effective time of 172800.
            double nextBonusTime = ((double) (0) );
            {
                object _this = this.context.storage._get(new haxe.root.Array(new object[]{"self", "nextDailyBonusTime"}));
                if (( _this == null ))
                {
                    throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/GiftsModule.hx:23: characters 28-79)");
                }

                object _this1 = this.context.storage._get(new haxe.root.Array(new object[]{"self", "tzOffset"}));
                if (( _this1 == null ))
                {
                    throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/GiftsModule.hx:23: characters 82-123)");
                }

                nextBonusTime = global::haxe.lang.Runtime.toDouble(_this) - global::haxe.lang.Runtime.toDouble(_this1);
            }

            // Being too early is not an error. The method traces a message and returns normally,
            // with no reward granted and no storage changed. This differs from the missing-data
            // cases, which throw.
            if (( time < nextBonusTime ))
            {
                global::haxe.Log.trace.__hx_invoke2_o(0.0, "Error: not so fast (remaint time = $(nextBonusTime - time))", 0.0, new global::haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"collectDailyBonus", "evtedor.modules.GiftsModule", "GiftsModule.hx"}, new int[]{1981972957}, new double[]{((double) (26) )}));
                return;
            }

            string nextId = null;
            {
                // The id is read a second time for use as the definitions key; the null check
                // repeats the one at the start.
                string _this2 = global::haxe.lang.Runtime.toString(this.context.storage._get(new haxe.root.Array(new object[]{"self", "nextDailyBonusId"})));
                if (string.Equals(_this2, (string) null))
                {
                    throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/GiftsModule.hx:30: characters 26-75)");
                }
                else
                {
                    nextId = _this2;
                }

            }

            object dailyBonus = null;
            {
                // An id that has no entry under defs.dailyBonuses throws here, before any reward
                // is given.
                object _this3 = this.context.defs._get(new haxe.root.Array(new object[]{"dailyBonuses", nextId}));
                if (( _this3 == null ))
                {
                    throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/GiftsModule.hx:31: characters 25-75)");
                }
                else
                {
                    dailyBonus = _this3;
                }

            }

            // The definition's amount is read as a double and cast to int, which truncates toward
            // zero (2.9 becomes 2). The DailyBonus reason only matters when the type is Resource.
            this.collectProduct(time, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(dailyBonus, "type", 1292432058, true)), global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(dailyBonus, "id", 23515, true)), ((int) (global::haxe.lang.Runtime.getField_f(dailyBonus, "amount", 1426264536, true) )), global::evtedor.modules.ResourceChangeReason.DailyBonus);
            double next = ((double) (0) );
            {
                // The time-zone module is used only to reach its context's defs. The period and
                // update time come from commonVariables.
                global::evtedor.modules.TimeZoneModule this1 = this.context.modules.timeZone;
                int period = global::haxe.lang.Runtime.toInt(this1.context.defs._get(new haxe.root.Array(new object[]{"commonVariables", "dailyBonusPeriod"})));
                // Snaps time down to the start of its period, adds one period and then the
                // configured offset within the period. Example: period 86400, time 100000: 100000
                // % 86400 = 13600, so the start is 86400 (Floor with +0.5 leaves it whole), plus
                // 86400 gives 172800, plus an update time of 3600 gives 176400. With a period of 0
                // the double modulo yields NaN.
                next = global::System.Math.Floor(time - time % period + 0.5) + period + global::haxe.lang.Runtime.toInt(this1.context.defs._get(new haxe.root.Array(new object[]{"commonVariables", "dailyBonusUpdateTime"})));
            }

            // Written as computed, with no tzOffset added. The read at the top subtracts tzOffset
            // from whatever value is stored here.
            this.context.storage._set(new haxe.root.Array(new object[]{"self", "nextDailyBonusTime"}), ((object) (next) ));
            // Bonuses form a chain through their nextId fields. If the current definition names a
            // successor, it becomes the next pending bonus.
            if (global::haxe.root.Reflect.hasField(dailyBonus, "nextId"))
            {
                object ns = null;
                if (global::haxe.root.Reflect.hasField(dailyBonus, "nextId"))
                {
                    ns = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(dailyBonus, "nextId", 1919166382, true));
                }
                else
                {
                    throw haxe.lang.HaxeException.wrap("Field \"nextId\" is missing");
                }

                this.context.storage._set(new haxe.root.Array(new object[]{"self", "nextDailyBonusId"}), ns);
            }
            else
            {
                // The end of the chain. With the key gone, the next collectDailyBonus call throws
                // at its first check.
                this.context.storage._delete(new haxe.root.Array(new object[]{"self", "nextDailyBonusId"}));
            }

        }


        /// <summary>
        /// Get product from gift or dailyBonus
        /// </summary>
        public virtual void collectProduct(double time, string type, string id, int amount, global::evtedor.modules.ResourceChangeReason source)
        {
            // Dispatches on an exact, case-sensitive match of the type string. time is used only
            // for Energy, source only for Resource, and amount is ignored for Weapon and Upgrade,
            // which grant the item by id alone.
            if (string.Equals(type, "Resource"))
            {
                this.context.modules.player.addResource(id, amount, source);
            }
            else
            {
                if (string.Equals(type, "Consumable"))
                {
                    this.context.modules.consumables.addConsumable(id, amount);
                }
                else
                {
                    if (string.Equals(type, "Weapon"))
                    {
                        this.context.modules.weapons.getWeaponPresent(id);
                    }
                    else
                    {
                        if (string.Equals(type, "Upgrade"))
                        {
                            this.context.modules.weapons.getUpgradePresent(id);
                        }
                        else
                        {
                            if (string.Equals(type, "Energy"))
                            {
                                this.context.modules.energy.addExtraEnergy(time, amount);
                            }
                            else
                            {
                                // Any other type string, including null, throws. This happens
                                // after the caller has already done its own lookups, but before
                                // the daily bonus updates its schedule.
                                throw haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat("Error: unknown product type ", type));
                            }

                        }

                    }

                }

            }

        }


        /// <summary>
        /// Reset counter of gifts that can be send by player
        /// </summary>
        public virtual void resetCounter(double time)
        {
            // Stays 0 when no reset time is stored, so on the first call any non-negative time
            // passes the check below and the counter is filled.
            double nextResetGiftTime = ((double) (0) );
            bool or = false;
            object _this = this.context.storage._get(new haxe.root.Array(new object[]{"self", "nextResetGiftTime"}));
            or = ( ! (( _this == null )) );
            if (or)
            {
                {
                    object _this1 = this.context.storage._get(new haxe.root.Array(new object[]{"self", "nextResetGiftTime"}));
                    if (( _this1 == null ))
                    {
                        throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/GiftsModule.hx:74: characters 32-82)");
                    }

                    // tzOffset is required only once a reset time has been stored; the first call
                    // works without it.
                    object _this2 = this.context.storage._get(new haxe.root.Array(new object[]{"self", "tzOffset"}));
                    if (( _this2 == null ))
                    {
                        throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/GiftsModule.hx:74: characters 85-126)");
                    }

                    nextResetGiftTime = global::haxe.lang.Runtime.toDouble(_this1) - global::haxe.lang.Runtime.toDouble(_this2);
                }

            }

            bool or1 = false;
            // Ensures self.friendExchanges exists before the time check, so even a call that
            // returns early leaves an empty object there for sendGift to write into.
            object _this3 = this.context.storage._get(new haxe.root.Array(new object[]{"self", "friendExchanges"}));
            or1 = ( ! (( _this3 == null )) );
            if ( ! (or1) )
            {
                this.context.storage._set(new haxe.root.Array(new object[]{"self", "friendExchanges"}), ((object) (new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{})) ));
            }

            if (( time < nextResetGiftTime ))
            {
                // Too early: the method traces and returns, and giftCount keeps its current value.
                global::haxe.Log.trace.__hx_invoke2_o(0.0, "Error: not so fast (remaint time = $(nextResetGiftTime - time))", 0.0, new global::haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"resetCounter", "evtedor.modules.GiftsModule", "GiftsModule.hx"}, new int[]{1981972957}, new double[]{((double) (80) )}));
                return;
            }

            {
                object commonVariables = this.context.defs._get(new haxe.root.Array(new object[]{"commonVariables"}));
                // Overwrites giftCount with maxGiftCount rather than adding to it, so gifts left
                // unspent in one period do not carry over into the next.
                this.context.storage._set(new haxe.root.Array(new object[]{"self", "giftCount"}), ((object) (global::haxe.lang.Runtime.getField_f(commonVariables, "maxGiftCount", 1020874619, true)) ));
            }

            double next = ((double) (0) );
            {
                global::evtedor.modules.TimeZoneModule this1 = this.context.modules.timeZone;
                int period = global::haxe.lang.Runtime.toInt(this1.context.defs._get(new haxe.root.Array(new object[]{"commonVariables", "giftResetPeriod"})));
                // Uses the same period-snapping formula as the daily bonus. Example:
                // giftResetPeriod 3600, time 5000: 5000 % 3600 = 1400, so the start is 3600, plus
                // 3600 gives 7200, plus giftResetUpdateTime.
                next = global::System.Math.Floor(time - time % period + 0.5) + period + global::haxe.lang.Runtime.toInt(this1.context.defs._get(new haxe.root.Array(new object[]{"commonVariables", "giftResetUpdateTime"})));
            }

            this.context.storage._set(new haxe.root.Array(new object[]{"self", "nextResetGiftTime"}), ((object) (next) ));
        }


        /// <summary>
        /// Send gift
        /// </summary>
        public virtual void sendGift(double time, string userId, string giftId)
        {
            // When a Wish from the friend with this giftId exists, it is removed here and the gift
            // is treated as fulfilling it. That path skips the gift-count and per-friend cooldown
            // checks and does not spend a gift.
            bool needOutgoing = this.context.modules.incomings.findAndRemove("Wish", giftId, null);
            bool or = false;
            object _this = this.context.storage._get(new haxe.root.Array(new object[]{"self", "friendExchanges", userId}));
            or = ( ! (( _this == null )) );
            if ( ! (or) )
            {
                // Creates the per-friend record the first time a gift goes to this user. It holds
                // userId under one field, and lastSentGiftTime and sentGiftId are added later.
                this.context.storage._set(new haxe.root.Array(new object[]{"self", "friendExchanges", userId}), ((object) (new global::haxe.lang.DynamicObject(new int[]{1106197254}, new object[]{userId}, new int[]{}, new double[]{})) ));
            }

            if ( ! (needOutgoing) )
            {
                object giftCount = null;
                {
                    object _this1 = this.context.storage._get(new haxe.root.Array(new object[]{"self", "giftCount"}));
                    if (( _this1 == null ))
                    {
                        throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/GiftsModule.hx:101: characters 29-71)");
                    }
                    else
                    {
                        giftCount = _this1;
                    }

                }

                // Throws once the period's allowance is used up; only resetCounter refills it.
                if (( global::haxe.lang.Runtime.compare(giftCount, ((object) (0) )) <= 0 ))
                {
                    throw haxe.lang.HaxeException.wrap("Error: not enought gifts in current time period");
                }

                // Minimum time between two counted gifts to the same friend, truncated to int.
                int nextSendPeriod = ((int) (global::haxe.lang.Runtime.getField_f(this.context.defs._get(new haxe.root.Array(new object[]{"commonVariables"})), "nextGiftPeriod", 1293795300, true)) );
                object outExchange = null;
                {
                    object _this2 = this.context.storage._get(new haxe.root.Array(new object[]{"self", "friendExchanges", userId}));
                    if (( _this2 == null ))
                    {
                        throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/GiftsModule.hx:106: characters 33-89)");
                    }
                    else
                    {
                        outExchange = _this2;
                    }

                }

                // Cooldown per friend. Example: lastSentGiftTime 1000 and nextGiftPeriod 3600:
                // time 4000 throws because 4600 > 4000, while time 4600 passes because the
                // comparison is strict. A friend with no recorded send always passes.
                bool and = false;
                if (global::haxe.root.Reflect.hasField(outExchange, "lastSentGiftTime"))
                {
                    double p = ((double) (0) );
                    if (global::haxe.root.Reflect.hasField(outExchange, "lastSentGiftTime"))
                    {
                        p = ((double) (global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(outExchange, "lastSentGiftTime", 519409931, true))) );
                    }
                    else
                    {
                        throw haxe.lang.HaxeException.wrap("Field \"lastSentGiftTime\" is missing");
                    }

                    and = ( ( p + nextSendPeriod ) > time );
                }
                else
                {
                    and = false;
                }

                if (and)
                {
                    double lr = ((double) (0) );
                    if (global::haxe.root.Reflect.hasField(outExchange, "lastSentGiftTime"))
                    {
                        lr = ((double) (global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(outExchange, "lastSentGiftTime", 519409931, true))) );
                    }
                    else
                    {
                        throw haxe.lang.HaxeException.wrap("Field \"lastSentGiftTime\" is missing");
                    }

                    throw haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Error: send not in time ", global::haxe.lang.Runtime.toString(((object) (lr + nextSendPeriod) ))), " "), global::haxe.lang.Runtime.toString(((object) (time) ))));
                }

                // Only counted gifts spend the allowance and restart the cooldown; wish-fulfilling
                // gifts change neither value.
                this.context.storage._set(new haxe.root.Array(new object[]{"self", "giftCount"}), ((object) (global::haxe.lang.Runtime.toInt(giftCount) - 1) ));
                this.context.storage._set(new haxe.root.Array(new object[]{"self", "friendExchanges", userId, "lastSentGiftTime"}), ((object) (time) ));
            }

            // Recorded on both paths, overwriting the previous gift id for this friend.
            this.context.storage._set(new haxe.root.Array(new object[]{"self", "friendExchanges", userId, "sentGiftId"}), ((object) (giftId) ));
            // The sender's own id, read from storage, is what the recipient sees in the queued
            // change.
            string hisId = global::haxe.lang.Runtime.toString(this.context.storage._get(new haxe.root.Array(new object[]{"self", "userId"})));
            // Queues an incomingGift service change addressed to the friend, carrying the sender
            // id and the gift id.
            this.context.storage.changes.push(elravan.core.Change.CreateService("incomingGift", "user", userId, new global::haxe.lang.DynamicObject(new int[]{1106197254, 1738087403}, new object[]{hisId, giftId}, new int[]{}, new double[]{})));
            object exchange = null;
            {
                // This lookup comes after the storage writes and the queued change above, so an
                // unknown giftId throws only after those have been made.
                object _this3 = this.context.defs._get(new haxe.root.Array(new object[]{"friendExchangeProducts", giftId}));
                if (( _this3 == null ))
                {
                    throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/GiftsModule.hx:117: characters 22-77)");
                }
                else
                {
                    exchange = _this3;
                }

            }

            // The final false marks the achievement as a sent gift; collectIncomingGift passes
            // true for a received one.
            this.context.modules.achievements.storeGiftAchievement(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(exchange, "type", 1292432058, true)), ((int) (global::haxe.lang.Runtime.getField_f(exchange, "amount", 1426264536, true)) ), false);
        }


        /// <summary>
        /// Collect gift prize from incoming gift
        /// </summary>
        public virtual void collectIncomingGift(double time, string userId, string giftId)
        {
            // The incoming is matched by gift id alone, so any Gift entry with this id is consumed
            // whoever sent it. userId appears only in the error text.
            if ( ! (this.context.modules.incomings.findAndRemove("Gift", giftId, null)) )
            {
                throw haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat("Error: havnt gift from user ", userId));
            }

            object exchange = null;
            {
                object _this = this.context.defs._get(new haxe.root.Array(new object[]{"friendExchangeProducts", giftId}));
                if (( _this == null ))
                {
                    throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/GiftsModule.hx:124: characters 22-77)");
                }
                else
                {
                    exchange = _this;
                }

            }

            // The reward is granted with the GiftBonus reason; the amount is truncated to int as
            // in collectDailyBonus.
            this.collectProduct(time, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(exchange, "type", 1292432058, true)), global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(exchange, "id", 23515, true)), ((int) (global::haxe.lang.Runtime.getField_f(exchange, "amount", 1426264536, true)) ), global::evtedor.modules.ResourceChangeReason.GiftBonus);
            // Records a received-gift achievement using the same type and amount as the reward.
            this.context.modules.achievements.storeGiftAchievement(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(exchange, "type", 1292432058, true)), ((int) (global::haxe.lang.Runtime.getField_f(exchange, "amount", 1426264536, true)) ), true);
        }


        /// <summary>
        /// Help
        /// </summary>
        public virtual void sendHelp(double time, string userId, string missionQueueId)
        {
            // The boolean result is not checked, so help is queued whether or not a matching
            // RequestHelp entry was found and removed. time is not used.
            this.context.modules.incomings.findAndRemove("RequestHelp", missionQueueId, null);
            string hisId = global::haxe.lang.Runtime.toString(this.context.storage._get(new haxe.root.Array(new object[]{"self", "userId"})));
            // Queues a help service change for the friend, carrying the mission queue id and the
            // helper's own user id.
            this.context.storage.changes.push(elravan.core.Change.CreateService("help", "user", userId, new global::haxe.lang.DynamicObject(new int[]{984898784, 1106197254}, new object[]{missionQueueId, hisId}, new int[]{}, new double[]{})));
        }


        /// <summary>
        /// 427267567 is the hash that the runtime uses for context. Any other field is passed to
        /// the base class.
        /// </summary>
        public override object __hx_setField(string field, int hash, object value, bool handleProperties)
        {
            if (hash == 427267567)
            {
                this.context = ((global::evtedor.Context) (value) );
                return value;
            }

            return base.__hx_setField(field, hash, value, handleProperties);
        }


        /// <summary>
        /// Maps each hash either to the context value or to a Closure that binds the named method
        /// to this instance. Unknown hashes go to the base class, which handles throwErrors and
        /// isCheck.
        /// </summary>
        public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
        {
            switch (hash)
            {
                case 25634384:
                {
                    return new global::haxe.lang.Closure(this, "collectDailyBonus", 25634384);
                }
                
                case 427267567:
                {
                    return this.context;
                }
                
                case 877043904:
                {
                    return new global::haxe.lang.Closure(this, "collectIncomingGift", 877043904);
                }
                
                case 1023335077:
                {
                    return new global::haxe.lang.Closure(this, "collectProduct", 1023335077);
                }
                
                case 255325421:
                {
                    return new global::haxe.lang.Closure(this, "resetCounter", 255325421);
                }
                
                case 1479736664:
                {
                    return new global::haxe.lang.Closure(this, "sendGift", 1479736664);
                }
                
                case 1490628649:
                {
                    return new global::haxe.lang.Closure(this, "sendHelp", 1490628649);
                }
                
                default:
                {
                    return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
                }
                
            }
        
        }


        /// <summary>
        /// Calls a method by hash, converting each element of dynargs to the parameter type in
        /// declaration order. The void methods fall through to return null.
        /// </summary>
        public override object __hx_invokeField(string field, int hash, haxe.root.Array dynargs)
        {
            switch (hash)
            {
                case 25634384:
                {
                    this.collectDailyBonus(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)));
                    break;
                }
                
                case 877043904:
                {
                    this.collectIncomingGift(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)), global::haxe.lang.Runtime.toString(dynargs.__get(1)), global::haxe.lang.Runtime.toString(dynargs.__get(2)));
                    break;
                }
                
                case 1023335077:
                {
                    this.collectProduct(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)), global::haxe.lang.Runtime.toString(dynargs.__get(1)), global::haxe.lang.Runtime.toString(dynargs.__get(2)), global::haxe.lang.Runtime.toInt(dynargs.__get(3)), ((global::evtedor.modules.ResourceChangeReason) (dynargs.__get(4)) ));
                    break;
                }
                
                case 255325421:
                {
                    this.resetCounter(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)));
                    break;
                }
                
                case 1479736664:
                {
                    this.sendGift(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)), global::haxe.lang.Runtime.toString(dynargs.__get(1)), global::haxe.lang.Runtime.toString(dynargs.__get(2)));
                    break;
                }
                
                case 1490628649:
                {
                    this.sendHelp(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)), global::haxe.lang.Runtime.toString(dynargs.__get(1)), global::haxe.lang.Runtime.toString(dynargs.__get(2)));
                    break;
                }
                
                default:
                {
                    return base.__hx_invokeField(field, hash, dynargs);
                }
                
            }

            // Shared return for every void method above; only unknown hashes return through the
            // base class.
            return null;
        }


        /// <summary>
        /// context is the only instance field listed; the base class then adds its own.
        /// </summary>
        public override void __hx_getFields(haxe.root.Array baseArr)
        {
            baseArr.push("context");
            {
                base.__hx_getFields(baseArr);
            }

        }


    }
}
