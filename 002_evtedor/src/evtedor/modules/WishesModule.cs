namespace evtedor.modules
{
    /// <summary>
    /// Wishes sent to friends: a wish asks a friend for a gift, which the friend answers with
    /// sendGift. Works like the gift allowance of GiftsModule: a count refilled each period and a
    /// cooldown per friend.
    /// </summary>
    public class WishesModule : haxe.lang.HxObject
    {
        private const int MaxWishCountHash = 1010733796;
        private const int NextWishPeriodHash = 1179875419;
        private const int UserIdHash = 1106197254;
        private const int WishIdHash = 1440582882;

        public Context context;

        public WishesModule(Context context)
        {
            this.context = context;
        }

        /// <summary>
        /// Refills wishCount to maxWishCount once nextResetWishTime (shifted by tzOffset) has come,
        /// and schedules the next refill on the wishResetPeriod boundary plus wishResetUpdateTime.
        /// An early call changes nothing.
        /// </summary>
        public virtual void resetCounter(double time)
        {
            double nextResetWishTime = 0d;
            object storedNext = context.storage._get(path("self", "nextResetWishTime"));
            if (storedNext != null)
            {
                object tzOffset = context.storage._get(path("self", "tzOffset")); if (tzOffset == null) throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/WishesModule.hx:20: characters 58-99)");
                nextResetWishTime = haxe.lang.Runtime.toDouble(storedNext) - haxe.lang.Runtime.toDouble(tzOffset);
            }
            if (context.storage._get(path("self", "friendExchanges")) == null)
            {
                context.storage._set(path("self", "friendExchanges"), new haxe.lang.DynamicObject(new int[0], new object[0], new int[0], new double[0]));
            }
            if (time < nextResetWishTime)
            {
                trace("Error: not so fast (remaint time = " + (nextResetWishTime - time) + ")", "resetCounter", 28);
                return;
            }
            object commonVariables = context.defs._get(path("commonVariables"));
            context.storage._set(path("self", "wishCount"), (int)haxe.lang.Runtime.getField_f(commonVariables, "maxWishCount", MaxWishCountHash, true));
            int period = haxe.lang.Runtime.toInt(context.defs._get(path("commonVariables", "wishResetPeriod")));
            double next = System.Math.Floor(time - time % period + 0.5) + period + haxe.lang.Runtime.toInt(context.defs._get(path("commonVariables", "wishResetUpdateTime")));
            context.storage._set(path("self", "nextResetWishTime"), next);
        }

        /// <summary>
        /// Sends the wish wishId (a friendExchangeProducts id) to userId: costs one wish, and a
        /// friend gets at most one wish per nextWishPeriod. The friend receives it as an
        /// incomingWish service carrying this player's id.
        /// </summary>
        public virtual void sendWish(double time, string userId, string wishId)
        {
            if (context.defs._get(path("friendExchangeProducts", wishId)) == null) throw haxe.lang.HaxeException.wrap("Error: unknown wish " + wishId);
            if (context.storage._get(path("self", "friendExchanges", userId)) == null)
            {
                context.storage._set(path("self", "friendExchanges", userId), new haxe.lang.DynamicObject(new int[] { UserIdHash }, new object[] { userId }, new int[0], new double[0]));
            }
            object wishCount = context.storage._get(path("self", "wishCount")); if (wishCount == null) throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/WishesModule.hx:44: characters 29-71)");
            if (haxe.lang.Runtime.toInt(wishCount) <= 0) throw haxe.lang.HaxeException.wrap("Error: not enought wishes in current time period");
            int nextSendPeriod = (int)haxe.lang.Runtime.getField_f(context.defs._get(path("commonVariables")), "nextWishPeriod", NextWishPeriodHash, true);
            object lastSent = context.storage._get(path("self", "friendExchanges", userId, "lastSentWishTime"));
            if (lastSent != null && haxe.lang.Runtime.toDouble(lastSent) + nextSendPeriod > time)
            {
                throw haxe.lang.HaxeException.wrap("Error: send not in time " + (haxe.lang.Runtime.toDouble(lastSent) + nextSendPeriod) + " " + time);
            }
            context.storage._set(path("self", "wishCount"), haxe.lang.Runtime.toInt(wishCount) - 1);
            context.storage._set(path("self", "friendExchanges", userId, "lastSentWishTime"), time);
            string myId = haxe.lang.Runtime.toString(context.storage._get(path("self", "userId")));
            context.storage.changes.push(elravan.core.Change.CreateService("incomingWish", "user", userId, new haxe.lang.DynamicObject(new int[] { UserIdHash, WishIdHash }, new object[] { myId, wishId }, new int[0], new double[0])));
        }

        private static haxe.root.Array path(params object[] keys)
        {
            return new haxe.root.Array(keys);
        }

        private static void trace(object message, string methodName, int lineNumber)
        {
            object posInfos = new haxe.lang.DynamicObject(new int[] { 302979532, 1547539107, 1648581351 }, new object[] { methodName, "evtedor.modules.WishesModule", "WishesModule.hx" }, new int[] { 1981972957 }, new double[] { lineNumber });
            haxe.Log.trace.__hx_invoke2_o(0d, message, 0d, posInfos);
        }
    }
}
