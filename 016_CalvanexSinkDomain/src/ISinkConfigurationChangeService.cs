/*
 * Applies a received proxy configuration change event asynchronously; the token lets callers
 * cancel it.
 */
using System.Threading;
using System.Threading.Tasks;
using Calvanex.Sink.Domain.Entities;

namespace Calvanex.Sink.Domain
{
    public interface ISinkConfigurationChangeService
    {
        Task ChangeAsync(ChangeNetworkProxyServerConfigurationEvent changeProxyConfigEvent, CancellationToken cancellationToken);
    }
}
