/*
 * The testers' panel over the menus: it shows itself only to admin players, and its buttons grant
 * currency through the shared logic's debug command or reset the player's progress.
 */
using Evtedor.SharedLogic;
using Evtedor.Statistic;
using UnityDI;
using UnityEngine;

namespace MH
{
    public class CheatsPanel : GuiController
    {
        private const int DebugAmount = 1000;

        [Dependency]
        private ISharedLogic _sharedLogic;

        private void Start()
        {
            ContainerHolder.Container.BuildUp(this);
            gameObject.SetActive(StatisticSystem.IsAdmin);
        }

        public void OnAddSoftClick()
        {
            _sharedLogic.Commands.AddDebugResources("soft", DebugAmount);
        }

        public void OnAddHardClick()
        {
            _sharedLogic.Commands.AddDebugResources("hard", DebugAmount);
        }

        public void OnResetProgressClick()
        {
            _sharedLogic.Commands.ResetProgress();
        }
    }
}
