/*
 * Character movement modes: walk, run, or injured movement.
 */
namespace MH.AI
{
    public enum MovementType
    {
        Walk,
        Run,
        Injured
    }
}
