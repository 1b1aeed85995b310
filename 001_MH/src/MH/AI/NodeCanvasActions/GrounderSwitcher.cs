/*
 * On a monster with several grounders (one per gait), keeps only one of them solving at a time:
 * the first enabled grounder stays on and the others are switched off, since two solvers on the
 * same legs would fight.
 */
using RootMotion.FinalIK;
using UnityEngine;

namespace MH.AI.NodeCanvasActions
{
    public class GrounderSwitcher : MonoBehaviour
    {
        private void LateUpdate()
        {
            var active = false;
            foreach (var grounder in GetComponents<Grounder>())
            {
                if (!grounder.enabled)
                {
                    continue;
                }
                if (active)
                {
                    grounder.SetEnabled(false);
                }
                active = true;
            }
        }
    }
}
