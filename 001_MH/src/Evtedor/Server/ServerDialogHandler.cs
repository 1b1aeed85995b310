/*
 * Handles server responses that carry a dialog. It reads the dialog key into ServerDialogData,
 * shows a non-modal SimpleDialog with localized text, and tracks which button the player picked.
 * When the dialog closes, it runs that button's actions (reload or gotoLink) and then reports
 * processing done. Responses without a usable dialog finish immediately with a true flag.
 */
using System;
using Elravan.Server;
using Evtedor.Gui;
using Evtedor.Gui.Controllers;
using UnityEngine;
using JsonFx.Json;
using Elravan.Locale;

namespace Evtedor.Server {
    public class ServerDialogHandler : global::Server.ResponseHandler {
        private readonly GuiManager _guiManager;

        private SimpleDialog _dlg;

        private ServerDialogData _dialogData;
        private ServerDialogButtonData _curButton;

        public ServerDialogHandler(GuiManager gui) {
            _guiManager = gui;
        }

        protected override void ProcessAction(HttpRequest requset) {
			// With no body or no dialog key there is nothing to show, so processing continues at
			// once.
			if (requset == null || requset.JsonBody == null || !requset.JsonBody.ContainsKey("dialog")) {
				ProcessDoneEvent(true);
				return;
			}
			_dialogData = JsonReader.CoerceType<ServerDialogData>(requset.JsonBody["dialog"]);
			if (_dialogData != null && _dialogData.Buttons != null) {
				if (_dialogData.Buttons.Length == 1) {
					_dlg = _guiManager.Show<SimpleDialog>();
					_dlg.IsModal = false;
					_dlg.InitOkDialog(Locale.TryGet(_dialogData.Title), Locale.TryGet(_dialogData.Message), Locale.TryGet(_dialogData.Buttons[0].Title));
					_dlg.OnCloseCallback += DlgOnOnCloseCallback;
					_curButton = _dialogData.Buttons[0];
				} else if (_dialogData.Buttons.Length ==2) {
					_dlg = _guiManager.Show<SimpleDialog>();
					_dlg.IsModal = false;
					_dlg.InitYesNoDialog(Locale.TryGet(_dialogData.Title), Locale.TryGet(_dialogData.Message), Locale.TryGet(_dialogData.Buttons[0].Title), Locale.TryGet(_dialogData.Buttons[1].Title));
					_dlg.OnYesCallback += DlgOnOnYesCallback;
					_dlg.OnCloseCallback += DlgOnOnCloseCallback;
					_curButton = _dialogData.Buttons[1];
				} else {
					ProcessDoneEvent(true);
				}
			} else {
				ProcessDoneEvent(true);
			}
        }

        private void DlgOnOnYesCallback() {
            _curButton = _dialogData.Buttons[0];
            _dlg.OnYesCallback -= DlgOnOnYesCallback;
        }

        private void DlgOnOnCloseCallback() {
            _dlg.OnCloseCallback -= DlgOnOnCloseCallback;
            ProcessActions();
            // The done flag becomes false if either the button or the whole dialog sets
            // stopProcessing. For example, dialog false with button true gives false.
            ProcessDoneEvent(!(_curButton.StopProcessing || _dialogData.StopProcessing));
        }

        private void ProcessActions() {
            if (_curButton.Actions == null) {
                return;
            }
            // Actions run in array order. Unknown action names, and gotoLink without a link
            // parameter, are ignored.
            foreach (var buttonAction in _curButton.Actions) {
                if (buttonAction.Action == "reload") {
                    var reason = "reload by server dialog";
                    if (buttonAction.Parameters != null && buttonAction.Parameters.ContainsKey("reason")) {
                        reason = buttonAction.Parameters["reason"].ToString();
                    }
                    GameStateManager.ReloadApp(reason);
                } else if (buttonAction.Action == "gotoLink" && buttonAction.Parameters != null && buttonAction.Parameters.ContainsKey("link")) {
                    Application.OpenURL(buttonAction.Parameters["link"].ToString());
                }
            }
        }
    }
}
