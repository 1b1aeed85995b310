/*
 * Manages the player's consumable counts under self.player.consumables in context.storage, using
 * item and pack definitions from context.defs. addConsumable is the single place that creates or
 * increases a count; addConsumables, buyConsumable and buyConsumablesPack all finish by calling
 * it. The buy methods first charge resources through context.modules.player.removeResource and
 * record one Spend stat per charge in storage.changes. useConsumable checks the lock flag and the
 * stored count, decrements it, and appends the id to the current mission's usedConsumables list.
 */
namespace evtedor.modules
{
    public class ConsumablesModule
    {
        private const int AmountHash = 1426264536;
        private const int PriceHash = 1217089161;
        private const int IdHash = 23515;

        public Context context;

        public ConsumablesModule(Context context)
        {
            this.context = context;
        }

        /// <summary>
        /// Walks the keys of a dynamic id-to-amount object in the order orderedKeys returns them,
        /// converts each value to int, and adds it through addConsumable.
        /// </summary>
        public virtual void addConsumables(object consumables)
        {
            haxe.root.Array consumableIds = _DynamicObject.DynamicObject_Impl_.orderedKeys(consumables);
            for (int index = 0; index < consumableIds.length; index++)
            {
                string consumableId = haxe.lang.Runtime.toString(consumableIds.__get(index));
                addConsumable(consumableId, haxe.lang.Runtime.toInt(haxe.root.Reflect.field(consumables, consumableId)));
            }
        }

        /// <summary>
        /// A missing entry is created holding only an amount field set to the given value, so it
        /// has no isLocked flag until lock or unlock writes one. An existing entry must already
        /// have an amount, or this throws. Example: a stored amount of 2 plus 3 stores 5.
        /// </summary>
        public virtual void addConsumable(string consumableId, int consumableAmount)
        {
            object player = context.storage._get(path("self", "player", "consumables", consumableId));
            if (player == null)
            {
                player = new haxe.lang.DynamicObject(new int[0], new object[0], new int[] { AmountHash }, new double[] { consumableAmount });
                context.storage._set(path("self", "player", "consumables", consumableId), player);
            }
            else
            {
                object storedAmount = context.storage._get(path("self", "player", "consumables", consumableId, "amount"));
                if (storedAmount == null) throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ConsumablesModule.hx:28: characters 25-97)");
                int amount = haxe.lang.Runtime.toInt(storedAmount);
                amount += consumableAmount;
                context.storage._set(path("self", "player", "consumables", consumableId, "amount"), amount);
            }
        }

        /// <summary>
        /// The price is read from defs.consumables[id].price[resourceName]. Exactly one unit is
        /// granted, and only after removeResource has returned.
        /// </summary>
        public virtual void buyConsumable(string id, string resourceName)
        {
            trace("buyConsumable " + id + " executed", "buyConsumable", 35);
            object consumableData = context.defs._get(path("consumables", id));
            if (consumableData == null) throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ConsumablesModule.hx:36: characters 18-58)");
            {
                // The stat is created before the charge so removeResource can fill it in. It is
                // queued only when createResourceChangeStat returned non-null.
                object change = context.createResourceChangeStat(ResourceChangeType.Spend, ResourceChangeReason.ConsumableBuy(id));
                context.modules.player.removeResource(resourceName, haxe.lang.Runtime.toInt(haxe.root.Reflect.field(haxe.lang.Runtime.getField(consumableData, "price", PriceHash, true), resourceName)), change);
                if (change != null) context.storage.changes.push(elravan.core.Change.Stat(change));
            }
            addConsumable(id, 1);
        }

        /// <summary>
        /// The pack is looked up under productValues, not consumables. Its price object may list
        /// several resources, and each one is charged and recorded separately.
        /// </summary>
        public virtual void buyConsumablesPack(string packId)
        {
            trace("buyConsumable " + packId + " executed", "buyConsumablesPack", 49);
            object consumablePackData = context.defs._get(path("productValues", packId));
            if (consumablePackData == null) throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ConsumablesModule.hx:50: characters 18-64)");
            haxe.root.Array resourceIds = haxe.root.Reflect.fields(requireField(consumablePackData, "price", PriceHash));
            for (int index = 0; index < resourceIds.length; index++)
            {
                string id = haxe.lang.Runtime.toString(resourceIds.__get(index));
                object change = context.createResourceChangeStat(ResourceChangeType.Spend, ResourceChangeReason.Pack(packId));
                // The price field is looked up again through requireField on every iteration
                // rather than read once before the loop.
                int price = haxe.lang.Runtime.toInt(haxe.root.Reflect.field(requireField(consumablePackData, "price", PriceHash), id));
                context.modules.player.removeResource(id, price, change);
                if (change != null) context.storage.changes.push(elravan.core.Change.Stat(change));
            }
            int amount = haxe.lang.Runtime.toInt(requireField(consumablePackData, "amount", AmountHash));
            // The consumable that is granted is named by the pack's own id field, not by packId.
            addConsumable(haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(consumablePackData, "id", IdHash, true)), amount);
        }

        /// <summary>
        /// Three checks run before anything is written: the lock flag, a stored amount that must
        /// exist, and that amount being positive. Example: amount 1 becomes 0 and the id is logged;
        /// a second call then throws the "amount is 0" error.
        /// </summary>
        public virtual void useConsumable(string id)
        {
            trace("useConsumable " + id, "useConsumable", 66);
            if (isLocked(id)) throw haxe.lang.HaxeException.wrap("Consumable " + id + " is locked");
            object storedAmount = context.storage._get(path("self", "player", "consumables", id, "amount"));
            if (storedAmount == null) throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ConsumablesModule.hx:69: characters 21-83)");
            int amount = haxe.lang.Runtime.toInt(storedAmount);
            if (amount <= 0) throw haxe.lang.HaxeException.wrap("Consumable " + id + " amount is 0");
            amount--;
            context.storage._set(path("self", "player", "consumables", id, "amount"), amount);
            haxe.root.Array usedConsumables = (haxe.root.Array)context.storage._get(path("self", "currentMissionState", "usedConsumables"));
            if (usedConsumables == null) throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ConsumablesModule.hx:77: characters 35-103)");
            {
                // The stored list is not mutated in place. A copy gets the new id and is written
                // back through _set. Repeated uses append the same id again.
                haxe.root.Array tmpUsedConsumables = (haxe.root.Array)elravan.core.CopyObject.copyObjectDynamic(usedConsumables);
                tmpUsedConsumables.push(id);
                context.storage._set(path("self", "currentMissionState", "usedConsumables"), tmpUsedConsumables);
            }
        }

        /// <summary>
        /// Sets the flag that isLocked reads. Once it is set, useConsumable throws for this id
        /// until unlock clears it.
        /// </summary>
        public virtual void @lock(string id)
        {
            context.storage._set(path("self", "player", "consumables", id, "isLocked"), true);
        }

        public virtual void unlock(string id)
        {
            context.storage._set(path("self", "player", "consumables", id, "isLocked"), false);
        }

        /// <summary>
        /// An absent flag counts as unlocked, which covers entries created by addConsumable.
        /// </summary>
        public virtual bool isLocked(string id)
        {
            object locked = context.storage._get(path("self", "player", "consumables", id, "isLocked"));
            return locked != null ? haxe.lang.Runtime.toBool(locked) : false;
        }

        /// <summary>
        /// Throws a message naming the field when the key is absent. A key that is present is
        /// returned even when its value is null.
        /// </summary>
        private static object requireField(object data, string fieldName, int fieldHash)
        {
            if (!haxe.root.Reflect.hasField(data, fieldName)) throw haxe.lang.HaxeException.wrap("Field \"" + fieldName + "\" is missing");
            return haxe.lang.Runtime.getField(data, fieldName, fieldHash, true);
        }

        /// <summary>
        /// Wraps the keys in the Array form that storage and defs take as a nested path.
        /// </summary>
        private static haxe.root.Array path(params object[] keys)
        {
            return new haxe.root.Array(keys);
        }

        /// <summary>
        /// Builds a position-info object from the method name, the class and file names and the
        /// given line number, then passes it with the message to haxe.Log.trace.
        /// </summary>
        private static void trace(object message, string methodName, int lineNumber)
        {
            object posInfos = new haxe.lang.DynamicObject(new int[] { 302979532, 1547539107, 1648581351 }, new object[] { methodName, "evtedor.modules.ConsumablesModule", "ConsumablesModule.hx" }, new int[] { 1981972957 }, new double[] { lineNumber });
            haxe.Log.trace.__hx_invoke2_o(0d, message, 0d, posInfos);
        }
    }
}
