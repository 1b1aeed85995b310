/*
 * String constants naming mission types: campaign, two contract kinds, boss and collective.
 */
namespace MH
{
    public class MissionType
    {
        public const string Campaign = "Campaign";
        public const string ContractA = "ContractA";
        public const string ContractB = "ContractB";
        public const string Boss = "Boss";
        public const string Collective = "Collective";
    }
}
