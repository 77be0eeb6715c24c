/*
 * Applies a proxy change event to the settings file, then asks for a service restart. It compares
 * the five proxy fields with the current ISinkConfiguration and does nothing if all match.
 * Otherwise it reads the JSON file, overwrites those fields, writes the file back and produces a
 * restart event. The injected configuration is never updated here, so the new values show up only
 * after a restart reloads the file.
 */
using Newtonsoft.Json;
using Calvanex.Sink.Domain;
using Calvanex.Sink.Domain.Entities;
using Calvanex.Sink.Messaging;

namespace Calvanex.Sink.Configuration;

public class DefaultSinkConfigurationChangeService : ISinkConfigurationChangeService
{
    private readonly IManualEventStoreProducer _manualEventStoreProducer;
    private readonly ISinkConfiguration _configuration;

    public DefaultSinkConfigurationChangeService(IManualEventStoreProducer manualEventStoreProducer, ISinkConfiguration configuration)
    {
        _manualEventStoreProducer = manualEventStoreProducer;
        _configuration = configuration;
    }

    public async Task ChangeAsync(ChangeNetworkProxyServerConfigurationEvent changeProxyConfigEvent, CancellationToken cancellationToken)
    {
        // Plain string equality, so null and an empty string count as different and lead to a
        // rewrite.
        if (_configuration.ProxyAddress == changeProxyConfigEvent.ProxyAddress &&
            _configuration.BypassProxyOnLocal == changeProxyConfigEvent.BypassProxyOnLocal &&
            _configuration.ProxyLogin == changeProxyConfigEvent.ProxyLogin &&
            _configuration.ProxyPassword == changeProxyConfigEvent.ProxyPassword &&
            _configuration.AutoDetectSystemProxyServer == changeProxyConfigEvent.AutoDetectSystemProxyServer)
        {
            return;
        }
        
        var configPath = _configuration.SinkConfigurationFilePath;
        var content = await File.ReadAllTextAsync(configPath, encoding: System.Text.Encoding.UTF8, cancellationToken: cancellationToken);
        // Only members declared on SinkConfigurationFileContent are written back. Any other
        // settings in the file are lost on rewrite.
        var configContent = JsonConvert.DeserializeObject<SinkConfigurationFileContent>(content);
        // A file that deserializes to null ends the call with no write and no restart event.
        if (configContent == null)
        {
            return;
        }

        configContent.ProxyAddress = changeProxyConfigEvent.ProxyAddress;
        configContent.BypassProxyOnLocal = changeProxyConfigEvent.BypassProxyOnLocal;
        configContent.ProxyLogin = changeProxyConfigEvent.ProxyLogin;
        configContent.ProxyPassword = changeProxyConfigEvent.ProxyPassword;
        configContent.AutoDetectSystemProxyServer = changeProxyConfigEvent.AutoDetectSystemProxyServer;
        
        var newContent = JsonConvert.SerializeObject(configContent, Formatting.Indented);
        await File.WriteAllTextAsync(configPath, newContent, cancellationToken);
        
        // Produced only after the write succeeds. An exception from the read or the write stops
        // the method before any restart is requested.
        await _manualEventStoreProducer.ProduceAsync(EventType.РестартСервиса, new RestartingServiceEvent("Calvanex.Sink (microservice)"), cancellationToken);
    }
}
