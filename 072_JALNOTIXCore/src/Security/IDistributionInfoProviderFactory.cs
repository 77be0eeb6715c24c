/*
 * Creates a distribution info provider for a named module.
 */
namespace JALNOTIX.Core.Security
{
    public interface IDistributionInfoProviderFactory
    {
        IDistributionInfoProvider Create(string moduleName);
    }
}
