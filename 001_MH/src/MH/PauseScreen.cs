/*
 * Pause-screen controller that fills three text fields from strings and a mission model. It
 * unpauses the game on resume or on the back button, and it asks yes/no before sending the model
 * to the main menu. Init is the one setup path, called directly or through Restore, and it keeps
 * its raw arguments so GetRestoreParams can return them in the same order.
 */
using Elravan.Gui;
using Elravan.Locale;
using Evtedor.Gui;
using Evtedor.Gui.Controllers;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace MH
{
    public class PauseScreen : GuiController, IRestoreGUI
    {
        [Dependency]
        private GuiManager _guiManager;
        [Dependency]
        private GamePause _gamePause;
        [Dependency]
        private MissionLogic _mission;

        [SerializeField] private Text _descText;
        [SerializeField] private Text _countDescText;
        [SerializeField] private Text _timerText;

        private MissionModel _missionModel;

        /// <summary>
        /// These hold the raw Init arguments for GetRestoreParams; _description stays the
        /// unlocalized key, so a restore localizes it again.
        /// </summary>
        private string _description;
        private string _countDescription;
        private string _timerTextStr;

        public void Init(string description, string countDecription, string timerText, MissionModel model)
        {
            // Injection has to run first because _mission is read at the end of Init.
            ContainerHolder.Container.BuildUp(this);
            _description = description;
            _countDescription = countDecription;
            _timerTextStr = timerText;
            _descText.text = Locale.TryGet(description);
            _countDescText.text = countDecription;
            _timerText.text = timerText;
            _missionModel = model;
            // The timer field is hidden when the mission has no timer, but its string is still
            // stored for restore.
            _timerText.gameObject.SetActive(_mission.HasTimer());
        }

        public void Resume()
        {
            _gamePause.SetPause(false);
        }

        public void ExitMission()
        {
            // The dialog is stacked over this screen, which stays hidden while the dialog is open;
            // only the yes answer gets an action here.
            var dialog = _guiManager.Show<SimpleDialog>(DisplayMode.AddingToPreviousAndHideIt);
            dialog.InitYesNoDialog(Locale.TryGet("common_exit"), Locale.TryGet("exit_description"),
                Locale.TryGet("yes"), Locale.TryGet("no"));
            dialog.OnYesCallback += () =>
            {
                _missionModel.GoToMainMenu();
            };
        }

        public override bool OnAndroidBackButton()
        {
            // Pressing back does the same as Resume and then returns true.
            Resume();
            return true;
        }

        public void Restore(object[] restoreParams)
        {
            // The array must match GetRestoreParams: four entries, in the order description, count
            // text, timer text, model; any other length skips Init.
            if (restoreParams.Length == 4)
            {
                Init((string)restoreParams[0], (string)restoreParams[1], (string)restoreParams[2], (MissionModel)restoreParams[3]);
            }
        }

        public object[] GetRestoreParams()
        {
            return new object[] {_description, _countDescription, _timerTextStr, _missionModel };
        }

        void btt()
        {
            _missionModel.GoToMainMenu();
        }
    }
}
