/*
 * Supplies DistributionInfo asynchronously and can be cancelled through the token.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Calvanex.Auth.Domain;

public interface IDistributionInfoProvider
{
	Task<DistributionInfo> FetchAsync(CancellationToken cancellationToken);
}
