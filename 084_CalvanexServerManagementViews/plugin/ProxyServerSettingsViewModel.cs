namespace Calvanex.ServerManagement.ViewModels
{
    /// <summary>
    /// The proxy server settings and which of its certificate files are present.
    /// </summary>
    public class ProxyServerSettingsViewModel
    {
        public bool UseProxyServer { get; set; }

        public bool UseSsl { get; set; }

        public bool UseHttps { get; set; }

        public bool IsCertificateFileExist { get; set; }

        public bool IsPrivateKeyFileExist { get; set; }

        public bool IsPassphraseFileExist { get; set; }

        public string PublicIK4Script { get; set; }

        public bool UseNetworkProxyServerSettings { get; set; }

        public bool AutoDetectSystemProxyServer { get; set; }
    }
}
