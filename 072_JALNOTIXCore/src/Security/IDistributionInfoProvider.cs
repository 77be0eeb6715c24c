/*
 * Returns a DistributionInfo.
 */
namespace JALNOTIX.Core.Security
{
    public interface IDistributionInfoProvider
    {
        DistributionInfo Get();
    }
}
