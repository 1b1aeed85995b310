/*
 * Tutorial state queries: the tutorial is complete once the player has no tutorial steps left.
 */
using Evtedor.SharedLogic;

namespace MH.Tutorial
{
    public static class TutorialUtils
    {
        public static bool IsTutorialComplited(ISharedLogic sharedLogic)
        {
            var tutorials = sharedLogic.Data.self.tutorials;
            return tutorials == null || tutorials.Length == 0;
        }
    }
}
