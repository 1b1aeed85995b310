/*
 * A button that switches between a few colour presets: each preset tints the button's image, and
 * Disabled also makes it non-interactable.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Evtedor.Gui.Controllers.Elements
{
    public class ColoredButton : MonoBehaviour
    {
        public enum ColorPreset
        {
            Disabled,
            Green,
            Yellow,
            Gray,
            Blue,
            Red
        }

        /// <summary>
        /// The last preset passed to SetColor; before any call it reads Disabled, the enum's first
        /// value, though no tint was applied.
        /// </summary>
        public ColorPreset Preset { get; private set; }

        public void SetColor(ColorPreset preset)
        {
            Preset = preset;
            // Image and Button are looked up on this GameObject at each call; a missing one is
            // skipped, but the preset is still recorded.
            var image = GetComponent<Image>();
            if (image != null)
            {
                image.color = ToColor(preset);
            }
            var button = GetComponent<Button>();
            if (button != null)
            {
                // Only Disabled turns interaction off; every other preset, Gray included, turns it
                // back on.
                button.interactable = preset != ColorPreset.Disabled;
            }
        }

        private static Color ToColor(ColorPreset preset)
        {
            switch (preset)
            {
                case ColorPreset.Green: return Color.green;
                case ColorPreset.Yellow: return Color.yellow;
                case ColorPreset.Blue: return Color.blue;
                case ColorPreset.Red: return Color.red;
                // Disabled and Gray both land here and share gray, so they differ only in
                // interactability.
                default: return Color.gray;
            }
        }
    }
}
