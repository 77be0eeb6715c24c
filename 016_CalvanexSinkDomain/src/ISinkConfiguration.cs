namespace Calvanex.Sink.Domain
{
    /// <summary>
    /// The Sink service's settings, read once at start (DefaultSinkConfiguration).
    /// </summary>
    public interface ISinkConfiguration
    {
        string ProxyAddress { get; }

        bool BypassProxyOnLocal { get; }

        string ProxyLogin { get; }

        string ProxyPassword { get; }

        string SinkConfigurationFilePath { get; }

        bool DoNotShowLogo { get; }

        string SendEmailFrom { get; }

        int EventStoreConsumerWaitMilliseconds { get; }

        bool AutoDetectSystemProxyServer { get; }
    }
}
