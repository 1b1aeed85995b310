/*
 * A queued level-up notice that, when executed, shows the level-up dialog with the new level and
 * prize and reports the level change to the achievement progress manager.
 */
using Elravan.Gui;
using Evtedor.Gui;
using UnityDI;
using UnityEngine;

namespace Evtedor.Models {
    public class LevelUp : INewsEvent {

        [Dependency]
        private GuiManager _guiManager;
        [Dependency]
        private MH.Achievements.ProgressManager _progressManager;

        private int _prize;
        private int _level;

        public LevelUp(int prize, int level) {
            _prize = prize;
            _level = level;
        }

        public void Execute() {
            // The event is created with new, so its dependencies are injected here at execution
            // time.
            MH.ContainerHolder.Container.BuildUp(this);
            LevelUpDialog levelUpDialog = _guiManager.Show<LevelUpDialog>(DisplayMode.ForceMainWithShader);
            levelUpDialog.Init(_level, _prize);
            _progressManager.Process(MH.Achievements.ProgressManager.AchievementType.ProgressLevel);
        }
    }
}
