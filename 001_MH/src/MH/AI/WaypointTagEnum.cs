/*
 * Which kind of ground route a creature follows: patrol, approach to the player, or escape.
 */
namespace MH.AI
{
    public enum WaypointTagEnum
    {
        Patrol,
        Approach,
        Escape,
    }
}
