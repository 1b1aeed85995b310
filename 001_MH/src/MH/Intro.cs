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

                // The camera is pushed only when it is not already on top, so the single Pop in
                // CloseIntro is balanced.
                if (_cameraStack.TopCamera != _introCamera)
                {
                    _cameraStack.Push(_introCamera);
                }

            }
        }

      

        public void CloseIntro()
        {
            _introSetup.gameObject.SetActive(false);

            _logic.Commands.FinishIntro();

            _hud.SetHudEnabled(true);

            _rootContext.MissionContext.Intro = false;

            _cameraStack.Pop();

            guiManagerComponent.Close(GetComponent<IntroWindow>());
        }
    }
}
