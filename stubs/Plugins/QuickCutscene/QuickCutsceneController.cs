/*
 * Stands in for the Quick Cutscene asset (QuickCutsceneController): a plain stand-in; activating it
 * plays no camera path and only logs.
 */
using UnityEngine;

public class QuickCutsceneController : MonoBehaviour
{
    public void SetCameraPointReferences()
    {
    }

    public void ActivateCutscene()
    {
        Debug.Log("QuickCutsceneController stand-in: cutscene '" + name + "' activated");
    }
}
