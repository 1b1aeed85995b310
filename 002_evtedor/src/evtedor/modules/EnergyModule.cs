/*
 * Tracks a regenerating energy pool plus an overflow pool, extraEnergy, in context.storage. The
 * limits come from defs.energy. The stored amount is only a snapshot: getCurrentAmount adds one
 * point per onePointRefillDuration elapsed since lastSpentTimestamp, capped at maximumEnergy.
 * Methods that change the amount first call storeCurrentAmount, which banks the refill so far and
 * moves the timestamp on so the same points are not counted twice. Spending takes from extraEnergy
 * first and then from the pool. Purchases and ad rewards top the pool up.
 */
namespace evtedor.modules
{
    public class EnergyModule
    {
        private const int MaximumEnergyHash = 1016329416;
        private const int RefillCostHash = 1027507491;
        private const int OnePointRefillDurationHash = 820503252;

        public Context context;

        public EnergyModule(Context context)
        {
            this.context = context;
        }

        /// <summary>
        /// Example: pool 5, extra 2, spend 4. Extra drops to 0 and the pool drops to 3. It throws
        /// without changing any amount when pool plus extra is below the cost, but the refill has
        /// already been banked by then.
        /// </summary>
        public virtual void spent(double time, int amount)
        {
            int newCurrentAmount = getCurrentAmount(time);
            storeCurrentAmount(time, newCurrentAmount);
            object storedExtraEnergy = context.storage._get(path("self", "player", "extraEnergy")); if (storedExtraEnergy == null) throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/EnergyModule.hx:20: characters 26-77)");
            int extraEnergy = haxe.lang.Runtime.toInt(storedExtraEnergy);
            if (newCurrentAmount + extraEnergy < amount) throw haxe.lang.HaxeException.wrap("Not enough energy!");
            int restAmount = amount;
            if (extraEnergy > 0)
            {
                int spentFromExtra = System.Math.Min(extraEnergy, amount);
                context.storage._set(path("self", "player", "extraEnergy"), extraEnergy - spentFromExtra);
                restAmount -= spentFromExtra;
            }
            if (restAmount > 0)
            {
                object storedAmount = context.storage._get(path("self", "player", "energy", "amount")); if (storedAmount == null) throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/EnergyModule.hx:36: characters 25-78)");
                int curAmount = haxe.lang.Runtime.toInt(storedAmount);
                // Spending from a full pool starts the refill clock at this moment, because points
                // beyond the maximum never accrued.
                if (curAmount == maximumEnergy(context.defs._get(path("energy"))))
                {
                    context.storage._set(path("self", "player", "energy", "lastSpentTimestamp"), time);
                }
                context.storage._set(path("self", "player", "energy", "amount"), curAmount - restAmount);
            }
            // The result is discarded, and nothing here writes storage.
            getCurrentAmount(time);
        }

        /// <summary>
        /// Anything above the maximum overflows into extraEnergy. Example: max 10, current 8, extra
        /// 0, add 5: the amount becomes 10 and extra becomes 3. The existing extra is folded into
        /// the sum, so with no overflow it moves into the amount.
        /// </summary>
        public virtual void addExtraEnergy(double time, int amount)
        {
            object energyDef = context.defs._get(path("energy"));
            object storedExtraEnergy = context.storage._get(path("self", "player", "extraEnergy")); if (storedExtraEnergy == null) throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/EnergyModule.hx:49: characters 26-77)");
            int extraEnergy = haxe.lang.Runtime.toInt(storedExtraEnergy);
            int clampedAmount = getCurrentAmount(time) + extraEnergy + amount;
            if (clampedAmount > maximumEnergy(energyDef))
            {
                setFullEnergy();
                context.storage._set(path("self", "player", "extraEnergy"), clampedAmount - maximumEnergy(energyDef));
            }
            else
            {
                // Banks the refill before the amount is overwritten, so lastSpentTimestamp matches
                // the credited points.
                storeCurrentAmount(time, getCurrentAmount(time));
                context.storage._set(path("self", "player", "energy", "amount"), clampedAmount);
                context.storage._set(path("self", "player", "extraEnergy"), 0);
            }
        }

        public virtual void buyFullEnergy()
        {
            object energyDef = context.defs._get(path("energy"));
            object change = context.createResourceChangeStat(ResourceChangeType.Spend, ResourceChangeReason.EnergyBuy);
            // refillCost is charged in the hard resource. The pool is filled even if it is already
            // full.
            context.modules.player.removeResource("hard", (int)haxe.lang.Runtime.getField_f(energyDef, "refillCost", RefillCostHash, true), change);
            if (change != null) context.storage.changes.push(elravan.core.Change.Stat(change));
            setFullEnergy();
        }

        public virtual void setFullEnergy()
        {
            object energyDef = context.defs._get(path("energy"));
            // Stores the maximum as read from defs, without refreshing lastSpentTimestamp.
            context.storage._set(path("self", "player", "energy", "amount"), haxe.lang.Runtime.getField_f(energyDef, "maximumEnergy", MaximumEnergyHash, true));
        }

        public virtual void addOneEnergyByAd(double time)
        {
            object energyDef = context.defs._get(path("energy"));
            int currentAmount = getCurrentAmount(time);
            // The && short-circuits, so an EnergyVideoAd period counter is decreased only when the
            // pool is below the maximum. The point is granted only if decrease returns true.
            if (currentAmount < maximumEnergy(energyDef)
                && context.modules.periodCounters.decrease(time, "EnergyVideoAd"))
            {
                storeCurrentAmount(time, currentAmount);
                context.storage._set(path("self", "player", "energy", "amount"), currentAmount + 1);
            }
        }

        /// <summary>
        /// Computes the live amount without writing it. Example: stored 3, last spent at 1000, time
        /// 4000, duration 1000: 3 + 3 = 6, capped at maximumEnergy. Fractions are truncated by the
        /// int cast, and time before the timestamp can pull the amount down toward 0.
        /// </summary>
        public virtual int getCurrentAmount(double time)
        {
            object storedAmount = context.storage._get(path("self", "player", "energy", "amount")); if (storedAmount == null) throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/EnergyModule.hx:88: characters 27-80)");
            double currentAmount = haxe.lang.Runtime.toInt(storedAmount);
            object storedTimestamp = context.storage._get(path("self", "player", "energy", "lastSpentTimestamp")); if (storedTimestamp == null) throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/EnergyModule.hx:93: characters 30-95)");
            double lastSpentTimestamp = haxe.lang.Runtime.toDouble(storedTimestamp);
            double timePassed = time - lastSpentTimestamp;
            object energyDef = context.defs._get(path("energy"));
            double addEnergy = timePassed / haxe.lang.Runtime.getField_f(energyDef, "onePointRefillDuration", OnePointRefillDurationHash, true);
            double newAmount = addEnergy + currentAmount;
            currentAmount = clamp(newAmount, 0d, maximumEnergy(energyDef));
            return (int)currentAmount;
        }

        /// <summary>
        /// Writes the refilled amount back and moves lastSpentTimestamp on by the whole points
        /// that refill added (to time once the pool is full), so they are not counted again.
        /// </summary>
        private void storeCurrentAmount(double time, int currentAmount)
        {
            object energyDef = context.defs._get(path("energy"));
            int storedAmount = haxe.lang.Runtime.toInt(context.storage._get(path("self", "player", "energy", "amount")));
            double lastSpentTimestamp = haxe.lang.Runtime.toDouble(context.storage._get(path("self", "player", "energy", "lastSpentTimestamp")));
            // Example: stored 3 at timestamp 1000, duration 1000, current 5: refilledUntil is
            // 3000. Part-earned progress toward the next point is kept.
            double refilledUntil = lastSpentTimestamp + (currentAmount - storedAmount) * haxe.lang.Runtime.getField_f(energyDef, "onePointRefillDuration", OnePointRefillDurationHash, true);
            context.storage._set(path("self", "player", "energy", "amount"), currentAmount);
            context.storage._set(path("self", "player", "energy", "lastSpentTimestamp"), currentAmount >= maximumEnergy(energyDef) ? time : refilledUntil);
        }

        /// <summary>
        /// Raises val to min, then lowers it to max. Example: clamp(12, 0, 10) is 10 and clamp(-2,
        /// 0, 10) is 0. When min exceeds max, max wins.
        /// </summary>
        public virtual double clamp(double val, double min, double max)
        {
            double result = 0d;
            double v = System.Math.Max(val, min);
            result = System.Math.Min(max, v);
            return result;
        }

        /// <summary>
        /// The double definition value is truncated toward zero by the cast.
        /// </summary>
        private static int maximumEnergy(object energyDef)
        {
            return (int)haxe.lang.Runtime.getField_f(energyDef, "maximumEnergy", MaximumEnergyHash, true);
        }

        /// <summary>
        /// Wraps the keys in the Array form that storage and defs take as a nested path.
        /// </summary>
        private static haxe.root.Array path(params object[] keys)
        {
            return new haxe.root.Array(keys);
        }
    }
}
