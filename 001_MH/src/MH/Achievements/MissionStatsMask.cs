/*
 * How a mission was played, as bits for the shared logic's mission achievements: which consumables
 * helped.
 */
using System;

namespace MH.Achievements
{
    [Flags]
    public enum MissionStatsMask
    {
        None = 0,
        UsedDamageBoost = 1 << 0,
        UsedExtraVision = 1 << 1,
        UsedSaveProgress = 1 << 2,
        UsedTimeSlow = 1 << 3,
    }
}
