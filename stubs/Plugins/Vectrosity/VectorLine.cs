/*
 * Stands in for Vectrosity: a plain stand-in that only gives the namespace the game imports a type.
 */
namespace Vectrosity
{
    public class VectorLine
    {
    }
}
