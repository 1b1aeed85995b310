/*
 * The objects of the game's "main" scene, as the scene file holds them: the object with Core, its
 * FpsMeter and the scene's own components that the game finds (quality, music, the back key's
 * listener, local reminders), the GUI canvas with its scaler, and the modal canvas with its Modal
 * overlay. The canvases stay through the location scenes loaded after it, and a reload of the main
 * scene finds them still there. The Core object stays too, kept by its LocalNotificationManager,
 * which on a reload of the main scene clears the old one.
 */
using Elravan.Gui;
using Elravan.Notifications;
using Evtedor;
using Evtedor.Utils;
using MH;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static class MainScene
    {
        public static void Build()
        {
            if (GameObject.Find("Canvas") == null)
            {
                BuildCanvases();
            }
            var core = new GameObject("Core");
            core.AddComponent<FpsMeter>();
            core.AddComponent<QualityManager>();
            core.AddComponent<MusicController>();
            core.AddComponent<BackButtonListener>();
            core.AddComponent<LocalNotificationManager>();
            core.AddComponent<Core>();
        }

        private static void BuildCanvases()
        {
            var canvas = new GameObject("Canvas");
            canvas.AddComponent<RectTransform>();
            canvas.AddComponent<Canvas>();
            canvas.AddComponent<CanvasScaler>().referenceResolution = new Vector2(1920, 1080);

            var modalCanvas = new GameObject("ModalCanvas");
            modalCanvas.AddComponent<RectTransform>();
            modalCanvas.AddComponent<Canvas>();
            modalCanvas.AddComponent<CanvasScaler>().referenceResolution = new Vector2(1920, 1080);
            modalCanvas.AddComponent<ModalCanvas>();
            var modal = new GameObject("Modal");
            modal.AddComponent<RectTransform>();
            modal.transform.SetParent(modalCanvas.transform, false);
            Object.DontDestroyOnLoad(canvas);
            Object.DontDestroyOnLoad(modalCanvas);
        }
    }
}
