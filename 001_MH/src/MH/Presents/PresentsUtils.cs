/*
 * Extension methods on a friend's PlayerGameData that read the player's own state from
 * ISharedLogic. The incoming checks look up the list for a type key and test whether this friend
 * is among its senders. GetRegion reads the region of the friend's last mission.
 */
using System.Linq;
using Elravan.Social;
using Evtedor.SharedLogic;
using Evtedor.Social;

namespace MH.Presents
{
    public static class PresentsUtils
    {
        /// <summary>
        /// True whenever the player has gifts left to send; otherwise true only if this friend has
        /// sent a gift.
        /// </summary>
        public static bool CanPresent(this PlayerGameData userData, ISharedLogic logic)
        {
            if (logic.Data.self.giftCount > 0) {
                return true;
            }

            return userData.HasIncommingPresent(logic);
        }

        public static bool HasIncommingPresent(this PlayerGameData userData, ISharedLogic logic)
        {
            return userData.HasIncoming(logic, IncomingType.Gift);
        }

        public static bool HasIncomingRequest(this PlayerGameData userData, ISharedLogic logic)
        {
            return userData.HasIncoming(logic, IncomingType.Wish);
        }

        public static bool HasIncommingRequestHelp(this PlayerGameData userData, ISharedLogic logic)
        {
            return userData.HasIncoming(logic, IncomingType.RequestHelp);
        }

        private static bool HasIncoming(this PlayerGameData userData, ISharedLogic logic, string incomingType)
        {
            evtedor.slapi.stateTypes.IncomingInfo[] actionInfos;
            // A missing key means there are no incomings of that type, so the result is false.
            if (logic.Data.self.incomings.TryGetValue(incomingType, out actionInfos))
            {
                return actionInfos.Any(info => info.senderId == userData.UserId);
            }

            return false;
        }

        public static string GetRegion(this PlayerGameData userData, ISharedLogic logic)
        {
            return logic.Defs.missions[userData.LastMissionId].region;
        }
    }

}
