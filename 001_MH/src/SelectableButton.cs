/*
 * Shows or hides the selection image to mark this button selected.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectableButton : MonoBehaviour
{
    public Image selectedImage;

    public void SetSelected(bool selected)
    {
        selectedImage.gameObject.SetActive(selected);
    }
}
