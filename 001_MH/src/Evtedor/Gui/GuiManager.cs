/*
 * Places each shown screen on either the main canvas or the modal canvas according to its display
 * mode, so that only the newest dialog and the full-screen screens sit above the blur overlay.
 * Before each show or close it moves the UI camera layer and the blur effect to the camera stack's
 * current top camera. Window-mode screens are recorded in a history list that Back walks
 * backwards, reopening the previous window with the state it saved on closing. A set of locked
 * screen types is kept separately and raises an event when it changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Elravan.Gui;
using Elravan.Native.DeviceInfo;
using MH;
using UnityEngine.UI;
using MH.PremiumShop;

namespace Evtedor.Gui {
    public class GuiManager : GuiManagerBase {

        private GameObject _modalOverlay;
        private Canvas _canvas;
        private List<HistoryItem> _history = new List<HistoryItem> ();
        /// <summary>
        /// Open dialog-like screens in show order; only the last one is parented to the modal
        /// canvas.
        /// </summary>
        private List<KeyValuePair<GuiControllerBase,DisplayMode>> _dialogScreens = new List<KeyValuePair<GuiControllerBase, DisplayMode>>();
        /// <summary>
        /// Full-screen screens, moved to the last sibling position after each show or close so they
        /// draw above the other children of whichever canvas holds them.
        /// </summary>
        private List<GuiControllerBase> _persistantScreens = new List<GuiControllerBase>();
        private List<Type> _lockedScreens = new List<Type>(0);
        private Canvas _modalCanvas;
        private CameraStack _cameraStack;
        private MHBlur _blur;

        public string LastOpenedGui { get; private set; }
        public string TopScreen { get; private set; }

        public event Action OnChangeHistory = () => { };

        public event Action<Type, Type> OnTransition = (from, to) => { };

        public event Action OnLockChanged = () => { };

        /// <summary>
        /// Needs a GameObject named "ModalCanvas" with a "Modal" child, which serves as the blur
        /// overlay. Both scalers match width when the screen is narrower than the reference
        /// resolution and match height otherwise: a 4:3 screen (1.33) against a 1920x1080 reference
        /// (1.78) gives 0, which matches width.
        /// </summary>
        public GuiManager (Transform root)
            : base (root) {
            _canvas = root.GetComponent<Canvas>();
            CanvasScaler scaler = root.GetComponent<CanvasScaler>();

            _modalCanvas = GameObject.Find("ModalCanvas").GetComponent<Canvas>();
            CanvasScaler modalScaler = _modalCanvas.GetComponent<CanvasScaler>();
            _modalOverlay = ( _modalCanvas.transform.Find("Modal")).gameObject;

            if(scaler == null) {
                throw new Exception("No CanvasScaler found");
            }
            // With no screen size yet, both scalers take an even 0.5 blend and no aspect is
            // cached.
            if(Screen.width == 0 || Screen.height == 0) {
                scaler.matchWidthOrHeight = 0.5f;
                modalScaler.matchWidthOrHeight = 0.5f;
                return;
            }

            // Both aspects are static and are set only the first time they are computed, so later
            // instances reuse them.
            if(_lastScreenAspect == 0f) {
                _lastScreenAspect = (float)Screen.width / (float)Screen.height;
            }
            if(_lastReferenceAspect == 0f) {
                _lastReferenceAspect = scaler.referenceResolution.x / scaler.referenceResolution.y;
            }

            scaler.matchWidthOrHeight = (_lastScreenAspect < _lastReferenceAspect) ? 0 : 1;
            modalScaler.matchWidthOrHeight = (_lastScreenAspect < _lastReferenceAspect) ? 0 : 1;
        }

        private static float _lastScreenAspect;
        private static float _lastReferenceAspect;

        private IDeviceInfoProvider _deviceInfo;

        /// <summary>
        /// Device info is handed to each GuiController as it is shown; controllers shown before
        /// this call receive whatever value is held at that time.
        /// </summary>
        public void SetEnvironment (IDeviceInfoProvider deviceInfo) {
            _deviceInfo = deviceInfo;
        }

        protected override void SetEnvironment (GuiControllerBase controller) {
            var guiController = controller as GuiController;
            if(guiController != null) {
                guiController.SetEnvironment(this, _deviceInfo);
            }
        }

        public bool IsLocked<T>() {
            return IsLocked(typeof(T));
        }

        public bool IsLocked(Type type) {
            return _lockedScreens.Contains(type);
        }

        public void LockScreen<T>() {
            LockScreen(typeof(T));
        }

        /// <summary>
        /// OnLockChanged fires only when the set actually changes, so repeated locks or unlocks of
        /// the same type raise nothing.
        /// </summary>
        public void LockScreen(Type type) {
            if(!IsLocked(type)) {
                _lockedScreens.Add(type);
                OnLockChanged();
            }
        }

        public void UnlockScreen<T>() {
            UnlockScreen(typeof(T));
        }

        public void UnlockScreen(Type type) {
            if(_lockedScreens.Remove(type)) {
                OnLockChanged();
            }
        }

        /// <summary>
        /// These modes are stacked in _dialogScreens and placed on the modal canvas; FullScreen is
        /// not.
        /// </summary>
        private bool IsDialog(DisplayMode mode) {
            return mode == DisplayMode.Dialog || mode == DisplayMode.ScaleDown || mode == DisplayMode.ScaleUp || mode == DisplayMode.Window;
        }

        public void SetBlurEnabled(bool enabled) {
            _modalOverlay.SetActive(enabled);
            if(_blur != null) {
                _blur.enabled = enabled;
            }
        }

        public override GuiControllerBase Show (Type guiType, DisplayMode mode = DisplayMode.Dialog) {
            SetupBlur();

            var ctrl = base.Show(guiType, mode);
            var ctrlRectTransform = ctrl.GetComponent<RectTransform>();
            ctrlRectTransform.rotation = Quaternion.identity;
            Show(ctrl, mode);
            return ctrl;
        }

        public override T Show<T> (DisplayMode mode = DisplayMode.Dialog) {
            SetupBlur();

            var existing = TryGet<T>();
            // Window and FullScreen screens that are already open are returned unchanged: no
            // reparenting, no history change, no events. Dialog modes always go through base.Show.
            if((mode == DisplayMode.Window || mode == DisplayMode.FullScreen) && existing)
            {
                LastOpenedGui = existing.GetType().Name;
                return existing;
            }

            var ctrl = (GuiControllerBase) base.Show<T>(mode);
            Show(ctrl, mode);
            AlwaysOnTop.UpdateQueue();
            LastOpenedGui = ctrl.GetType().Name;
            return ctrl as T;
        }


        public bool IsOnTop (GuiController controller) {
            return controller.GetComponentInParent<ModalCanvas>() != null;
        }

        /// <summary>
        /// Runs before every show and close so the UI follows the camera stack. When the top camera
        /// has changed, it moves layer 5, Unity's UI layer, from the old canvas camera to the new
        /// one, gets or adds an MHBlur there, and carries the blur's enabled state across while
        /// switching the old blur off.
        /// </summary>
        private void SetupBlur()
        {
            // The camera stack is resolved lazily, once the container exists, and only once.
            if (ContainerHolder.Container != null && _cameraStack == null)
            {
                _cameraStack = ContainerHolder.Container.Resolve<CameraStack>();
            }
            if(_cameraStack != null && _cameraStack.TopCamera != null && _canvas.worldCamera != _cameraStack.TopCamera)
            {
                //remove the UI layer from the previous camera
                if (_canvas.worldCamera != null)
                {
                    _canvas.worldCamera.cullingMask &= ~(1 << 5); //turn off UI mask
                }

                _canvas.worldCamera = _cameraStack.TopCamera;
                _canvas.worldCamera.cullingMask |= 1 << 5;  //turn on UI mask

                //copy blur setting from the old camera to the new one and disable the old blur
                MHBlur newBlur = _cameraStack.TopCamera.gameObject.GetComponent<MHBlur> ();
                if(newBlur == null) {
                    newBlur = _cameraStack.TopCamera.gameObject.AddComponent<MHBlur> ();
                }

                if(_blur != null) {
                    newBlur.enabled = _blur.enabled;
                    _blur.enabled = false;
                }
                _blur = newBlur;
            }
        }

        /// <summary>
        /// Parents the screen according to its mode, resets its transform, records Window screens
        /// in history, and raises the change and transition events for every mode.
        /// </summary>
        private void Show (GuiControllerBase gui, DisplayMode dislayMode) {
            if(IsDialog(dislayMode)) {
                //If has any previous dialog screens make it child of main canvas (instead of the modal canvas)
                if(_dialogScreens.Count() > 0) {
                    var prevDialog = _dialogScreens.Last();
                    // Moving the older dialog off the modal canvas puts it behind the overlay and
                    // blur, so only the newest dialog stays sharp.
                    prevDialog.Key.transform.SetParent(_canvas.transform, false);
                }

                _dialogScreens.Add(new KeyValuePair<GuiControllerBase, DisplayMode>(gui, dislayMode));
                gui.transform.SetParent(_modalCanvas.transform);
                SetBlurEnabled(gui.GetComponent<DontBlurBackground>() == null);
            }

            // A plain Dialog pushes full-screen screens down to the main canvas so the dialog
            // shows over them; a FullScreen screen instead joins the persistent list on the modal
            // canvas.
            if(dislayMode == DisplayMode.Dialog) {
                foreach(var persistant in _persistantScreens) {
                    persistant.transform.SetParent(_canvas.transform, false);
                }
            }
            else if(dislayMode == DisplayMode.FullScreen) {
                gui.transform.SetParent(_modalCanvas.transform);
                _persistantScreens.Add(gui);
            }

            if(dislayMode == DisplayMode.Window) {
                TopScreen = gui.GetType().Name;
            }

            foreach(var persistant in _persistantScreens) {
                persistant.transform.SetAsLastSibling();
            }

            gui.GetComponent<RectTransform>().pivot = 0.5f * Vector2.one;
            gui.GetComponent<RectTransform>().localPosition = Vector3.zero;
            gui.transform.localRotation = Quaternion.identity;
            gui.transform.localScale = Vector3.one;
            SetEnvironment(gui);
            Type prevType = _history.Count > 0 ? _history[_history.Count - 1].type : null;
            if(dislayMode == DisplayMode.Window) {
                var type = gui.GetType();
                // A repeated visit along the same path cuts history back to the earlier entry.
                // With A, B, A, B and B on top, showing A finds A at index 2 preceded by B, so
                // history becomes A, B, A instead of growing.
                var index = FindIndexInHistory(type, prevType);
                if(index != -1) {
                    _history.RemoveRange(index, _history.Count - index);
                }

                _history.Add(new HistoryItem { type = type });
            }

            OnChangeHistory();
            OnTransition(prevType, gui.GetType());
        }

        /// <summary>
        /// Searches from the newest entry for the type whose predecessor equals prevType, with null
        /// standing for no predecessor; returns -1 when none matches.
        /// </summary>
        int FindIndexInHistory(Type type, Type prevType) {
            for(int i = _history.Count - 1; i >= 0; --i) {
                if(_history[i].type == type) {
                    Type currPrevType = null;
                    if(i > 0) {
                        currPrevType = _history[i - 1].type;
                    }
                    if(prevType == currPrevType) {
                        return i;
                    }
                }
            }

            return -1;
        }

        public override void CloseAll () {
            // Closes from a snapshot of _guiStack. History is cleared only after the closes,
            // because each close writes restore parameters into its items.
            foreach(var displayVO in _guiStack.ToArray()) {
                Close(displayVO.Controller);
            }

            _history.Clear();
            OnChangeHistory();
        }

        public override void Close (GuiControllerBase controller) {
            SetupBlur();

            if(_dialogScreens.Where(p => p.Key == controller).Count() > 0) {
                _dialogScreens.RemoveAll(p => p.Key == controller);
            }

            if(_persistantScreens.Contains(controller)) {
                _persistantScreens.Remove(controller);

            }

            // While dialogs remain open, the newest one goes back onto the modal canvas; blur is
            // turned off if that dialog asks for none and is otherwise left as it was.
            if(_dialogScreens.Count() == 0) {
                SetBlurEnabled(false);
            }
            else {
                ( _dialogScreens.Last().Key).transform.SetParent(_modalCanvas.transform, false);
                if(( _dialogScreens.Last().Key).GetComponent<DontBlurBackground>() != null) {
                    SetBlurEnabled(false);
                }
            }
            // Full-screen screens return to the modal canvas unless the newest remaining dialog is
            // a plain Dialog, which keeps them behind it on the main canvas.
            if(_dialogScreens.Count > 0) {
                if(_dialogScreens.Last().Value != DisplayMode.Dialog) {
                    foreach(var persistant in _persistantScreens) {
                        persistant.transform.SetParent(_modalCanvas.transform, false);
                    }
                }
            }
            else {
                if(_dialogScreens.Count == 0) {
                    foreach(var persistant in _persistantScreens) {
                        persistant.transform.SetParent(_modalCanvas.transform, false);
                    }
                }
            }



            foreach(var persistant in _persistantScreens) {
                persistant.transform.SetAsLastSibling();
            }

            // State is captured into the newest history item of this type before base.Close, so
            // Back can pass it to Restore when the screen reopens.
            var controllerType = controller.GetType();
            var item = _history.FindLast(_item => _item.type == controllerType);
            if(item != null && controller is IRestoreGUI) {
                item.restoreParams = ((IRestoreGUI)controller).GetRestoreParams();
            }

            base.Close(controller);
        }

        /// <summary>
        /// One entry is the current screen, so there is nothing to go back to until there are two.
        /// </summary>
        public bool IsHistoryEmpty {
            get { return _history.Count <= 1; }
        }

        public int HistoryLength {
            get { return _history.Count; }
        }
        public void ClearHistory() {
            _history.Clear();
        }
        public bool IsHistoryContains(Type type) {
            return _history.Exists((_item) => {
                return _item.type == type;
            });
        }

        /// <summary>
        /// Returns the full type name of the entry below the top, or of the only entry, or a fixed
        /// message when history is empty.
        /// </summary>
        public string GetPrevWindowName() {
            if(_history.Count > 1) {
                HistoryItem item = _history[_history.Count - 2];
                return item.type.ToString();
            }
            if(_history.Count == 1) {
                HistoryItem item = _history[0];
                return item.type.ToString();
            }
            return "No windows in history";
        }

        /// <summary>
        /// A single remaining entry can be closed by Back only when it is PremiumShopScreen.
        /// </summary>
        public bool CanCloseLastScreen() {
            if(_history.Count == 1) {
                var currentWindow = _history[_history.Count - 1];
                return currentWindow.type == typeof(PremiumShopScreen);
            }
            return false;
        }

        public bool CanGoBack() {
            return (CanCloseLastScreen() && _history.Count == 1) || _history.Count > 1;
        }

        /// <summary>
        /// In the single-shop case, a controller of that type must be in _guiStack, because First
        /// throws otherwise. History is then cleared, so the second branch does not run.
        /// </summary>
        public void Back() {
            if(CanCloseLastScreen() && _history.Count == 1) {
                var top = _history[_history.Count - 1];
                var ctrl = _guiStack.First(w => w.Controller.GetType() == top.type);

                Close(ctrl.Controller);
                _history.Clear();
            }

            // Trace with A, B, C: removing B gives A, C; reopening B as a Window appends it,
            // giving A, C, B; removing C leaves A, B.
            if(_history.Count > 1) {
                var top = _history[_history.Count - 1];
                var prev = _history[_history.Count - 2];
                _history.Remove(prev);
                var gui = Show(prev.type, DisplayMode.Window);
                if(gui is IRestoreGUI) {
                    ((IRestoreGUI)gui).Restore(prev.restoreParams);
                }

                _history.Remove(top);


                OnChangeHistory();
            }
        }

        /// <summary>
        /// One visited Window screen: its type and the parameters its IRestoreGUI returned when it
        /// last closed, which stay null until then.
        /// </summary>
        private class HistoryItem {
            public Type type;
            public object[] restoreParams;
        }
    }
    }
