/*
 * Mission enums for parameter comparisons and arithmetic, fail reasons, and visibility layers.
 */
namespace MH{
    public enum CompareMethod {
        EqualTo,
        GreaterThan,
        LessThan
    }

    /// <summary>
    /// This enum is byte-backed, so every value fits one byte, with None as 0.
    /// </summary>
    public enum MissionFailReason : byte {
        None,
        PlayerKilled,
        TargetEscaped,
        TargetKilledInWrongWay,
        TimeElapsed,
        HostageKilled
    }

    public enum OperationMethod
    {
        Set,
        Add,
        Subtract,
        Multiply,
        Divide
    }

    public enum VisibilityLayer
    {
        None, Player, Weapon
    }
}
