/*
 * Immutable pairing of a group name with an ArbitratorProjectCriteriaResults value, both fixed by
 * the constructor and exposed read-only.
 */
namespace RenbeBex.Services.IbdaService.Contracts
{
    public class ArbitrationGroupTotalChanged
    {
        public ArbitrationGroupTotalChanged(string groupName, ArbitratorProjectCriteriaResults degree)
        {
            GroupName = groupName;
            Degree = degree;
        }

        public string GroupName { get; }
        public ArbitratorProjectCriteriaResults Degree { get; }
    }
}
