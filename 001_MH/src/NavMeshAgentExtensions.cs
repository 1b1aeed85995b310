/*
 * Whether a navmesh agent has arrived: no path is pending and it stands within its stopping
 * distance of the destination.
 */
using UnityEngine;

public static class NavMeshAgentExtensions
{
    public static bool TargetReached(this NavMeshAgent agent)
    {
        return !agent.pathPending && agent.remainingDistance <= agent.stoppingDistance;
    }
}
