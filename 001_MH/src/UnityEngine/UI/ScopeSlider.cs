/*
 * The slider of the weapon scope's zoom; bindings read and set it through normalizedValue.
 */
namespace UnityEngine.UI
{
    public class ScopeSlider : Slider
    {
    }
}
