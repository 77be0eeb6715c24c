namespace Calvanex.Sink.Domain.Entities
{
    /// <summary>
    /// The payload of ChangeNetworkProxyServerConfiguration; its fields mirror the proxy settings.
    /// </summary>
    public class ChangeNetworkProxyServerConfigurationEvent
    {
        public bool BypassProxyOnLocal { get; set; }

        public string ProxyAddress { get; set; }

        public string ProxyLogin { get; set; }

        public string ProxyPassword { get; set; }

        public bool AutoDetectSystemProxyServer { get; set; }
    }
}
