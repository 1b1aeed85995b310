/*
 * String names for mission modes, kept as constants.
 */
namespace MH
{
    public class MissionMode
    {
        public const string Survival = "Survival";
        public const string Migration = "Migration";
        public const string Hostage = "Hostage";   
    }
}
