/*
 * Copies GuiManager's history emptiness into MainContext.IsHistoryEmpty each time the GUI history
 * changes; the value only updates on a change after Start subscribes.
 */
using Evtedor.Gui;
using UnityDI;
using UnityEngine;

namespace MH {
    public class MainModel : MonoBehaviour {
        [Dependency]
        private MainContext _viewModel;
        [Dependency]
        private GuiManager _guiManager;

        private void Start() {
            ContainerHolder.Container.BuildUp(this);
            _guiManager.OnChangeHistory += GuiManagerOnOnChangeHistory;
        }

        private void OnDestroy() {
            _guiManager.OnChangeHistory -= GuiManagerOnOnChangeHistory;
        }

        private void GuiManagerOnOnChangeHistory() {
            _viewModel.IsHistoryEmpty = _guiManager.IsHistoryEmpty;
        }
    }
}
