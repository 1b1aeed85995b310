/*
 * The axis along which a layout group places its children.
 */
namespace MH
{
    public enum Orientation
    {
        Vertical,
        Horizontal
    }
}
