/*
 * Passes the device's back button (Escape) to the open screens of the current GUI manager, from
 * the top down, until one takes it. DisableProcessing holds it off.
 */
using UnityEngine;

namespace Elravan.Gui
{
    public class BackButtonListener : MonoBehaviour
    {
        public bool DisableProcessing { get; set; }

        private void Update()
        {
            if (!DisableProcessing && Input.GetKeyDown(KeyCode.Escape) && GuiManagerBase.Current != null)
            {
                GuiManagerBase.Current.ProcessBackButton();
            }
        }
    }
}
