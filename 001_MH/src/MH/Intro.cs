/*
 * Shows the level intro through the camera supplied by IntroSetup. On Start it tells shared logic
 * the intro began, hides the HUD, flags the mission context and makes that camera the top one.
 * CloseIntro reverses each step and closes the IntroWindow.
 */
using UnityDI;
using UnityEngine;
using Elravan.Gui;

namespace MH
{
    using Elravan.SharedLogic;
    using Evtedor.SharedLogic;
    using Evtedor.Gui;
    using evtedor.slapi;

    public class Intro : MonoBehaviour
    {
        Camera _introCamera;
        bool _introCameraPushed;

        [Dependency] CameraStack _cameraStack;
        [Dependency] IngameHUD _hud;
        [Dependency] MainContext _rootContext;
        [Dependency] GuiManager guiManagerComponent;
        [Dependency] IntroSetup _introSetup;
        [Dependency] ISharedLogic _logic;

        void Start()
        {
            ContainerHolder.Container.BuildUp(this);
            _introCamera = _introSetup.Camera;
            // Without an intro camera, Start does nothing.
            if (_introCamera != null)
            {
                _logic.Commands.StartIntro();
                _hud.SetHudEnabled(false);
                _rootContext.MissionContext.Intro = true;

                // The camera is pushed only when it is not already on top, and CloseIntro pops it
                // only if it was pushed here.
                if (_cameraStack.TopCamera != _introCamera)
                {
                    _cameraStack.Push(_introCamera);
                    _introCameraPushed = true;
                }

            }
        }

      

        public void CloseIntro()
        {
            _introSetup.gameObject.SetActive(false);

            _logic.Commands.FinishIntro();

            _hud.SetHudEnabled(true);

            _rootContext.MissionContext.Intro = false;

            if (_introCameraPushed)
            {
                _cameraStack.Pop();
                _introCameraPushed = false;
            }

            guiManagerComponent.Close(GetComponent<IntroWindow>());
        }
    }
}
