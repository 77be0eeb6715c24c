/*
 * Contract that applies a proxy settings change event to the service configuration,
 * asynchronously.
 */
using Calvanex.Sub.Domain.Entities;

namespace Calvanex.Sub.Domain;

public interface ISubConfigurationChangeService
{
    Task ChangeAsync(ChangeNetworkProxyServerConfigurationEvent changeProxyConfigEvent,
        CancellationToken cancellationToken);
}
