/*
 * Turning a monster's grounder IK on and off and setting how strongly it plants the feet.
 */
using RootMotion.FinalIK;

namespace MH.AI.NodeCanvasActions
{
    public static class GrounderExtensions
    {
        public static void SetWeight(this Grounder grounder, float weight)
        {
            grounder.weight = weight;
        }

        public static void SetEnabled(this Grounder grounder, bool isEnabled)
        {
            grounder.enabled = isEnabled;
        }
    }
}
