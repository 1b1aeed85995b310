/*
 * The testers' panel over the menus: it shows itself only to admin players.
 */
using Evtedor.Statistic;
using UnityEngine;

namespace MH
{
    public class CheatsPanel : GuiController
    {
        private void Start()
        {
            gameObject.SetActive(StatisticSystem.IsAdmin);
        }
    }
}
