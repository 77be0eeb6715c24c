/*
 * Supplies the distribution info; a null result makes the install non-exclusive.
 */
using Calvanex.Supervisor.Domain.ValueObjects;

namespace Calvanex.Supervisor.Domain.Providers
{
    public interface IDistributionInfoProvider
    {
        DistributionInfo Get();
    }
}
