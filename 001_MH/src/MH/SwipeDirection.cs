/*
 * Swipe gesture directions, with None as the default zero value.
 */
namespace MH
{
    public enum SwipeDirection
    {
        None,
        Left,
        Right,
        Up,
        Down
    }
}
