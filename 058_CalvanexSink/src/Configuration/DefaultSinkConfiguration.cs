/*
 * An ISinkConfiguration that keeps the values given to its constructor in get-only properties and
 * never changes them afterwards. DefaultSinkConfigurationChangeService compares its proxy values
 * with incoming events and rewrites the file named by SinkConfigurationFilePath.
 */
using Calvanex.Sink.Domain;

namespace Calvanex.Sink.Configuration;

public class DefaultSinkConfiguration : ISinkConfiguration
{
    public DefaultSinkConfiguration(string proxyAddress, bool bypassProxyOnLocal, string proxyLogin,
        string proxyPassword, bool doNotShowLogo, string sendEmailFrom, int eventStoreConsumerWaitMilliseconds,
        bool autoDetectSystemProxyServer)
    {
        ProxyAddress = proxyAddress;
        BypassProxyOnLocal = bypassProxyOnLocal;
        ProxyLogin = proxyLogin;
        ProxyPassword = proxyPassword;
        // The path is fixed here rather than passed in. As a relative path, it resolves against
        // the process working directory when the change service reads and writes it.
        SinkConfigurationFilePath = "./appsettings.json";
        DoNotShowLogo = doNotShowLogo;
        SendEmailFrom = sendEmailFrom;
        EventStoreConsumerWaitMilliseconds = eventStoreConsumerWaitMilliseconds;
        AutoDetectSystemProxyServer = autoDetectSystemProxyServer;
    }
    
    
    public string? ProxyAddress { get; }
    
    public bool BypassProxyOnLocal { get; }
    
    public string? ProxyLogin { get; }
    
    public string? ProxyPassword { get; }
    
    public string SinkConfigurationFilePath { get; }
    
    public bool DoNotShowLogo { get; }
    
    public string SendEmailFrom { get; }
    
    /// <summary>
    /// Milliseconds; the fallback in Consts is 10000.
    /// </summary>
    public int EventStoreConsumerWaitMilliseconds { get; }
    
    public bool AutoDetectSystemProxyServer { get; }
}
