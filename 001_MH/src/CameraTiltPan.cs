/*
 * While the top GUI screen is StartMenu, eases the camera toward its starting rotation, offset by
 * how the device is tilted.
 */
using Evtedor.Gui;
using UnityEngine;

public class CameraTiltPan : MonoBehaviour
{
    [UnityDI.Dependency]
    private GuiManager _guiManager;
    private Vector3 originalEuler;

    private void Start() {
        originalEuler = transform.rotation.eulerAngles;
        MH.ContainerHolder.Container.BuildUp<CameraTiltPan>(this);
    }

    private void Update() {
        if (_guiManager.TopScreen == "StartMenu") {
            var a = Input.acceleration;
            // Each g of acceleration adds 10 degrees: a.y pitches the camera and negated a.x yaws
            // it.
            var targetRot = Quaternion.Euler(originalEuler + 10*new Vector3(a.y, -a.x, 0));
            transform.rotation = Quaternion.Lerp(transform.rotation, targetRot, Time.deltaTime*6);
        }
    }
}
