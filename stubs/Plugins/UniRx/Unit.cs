/*
 * Stands in for UniRx: a plain stand-in that only gives the namespace the game imports a type.
 */
namespace UniRx
{
    public struct Unit
    {
    }
}
