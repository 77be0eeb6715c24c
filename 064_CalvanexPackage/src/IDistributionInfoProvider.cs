/*
 * Fetches DistributionInfo asynchronously; GetAsync passes CancellationToken.None, so that call
 * cannot be cancelled.
 */
using Calvanex.Package.Contracts;
using System.Threading;
using System.Threading.Tasks;

namespace Calvanex.Package;

public interface IDistributionInfoProvider
{
    Task<DistributionInfo> FetchAsync(CancellationToken cancellationToken);

    Task<DistributionInfo> GetAsync() => FetchAsync(CancellationToken.None);
}
