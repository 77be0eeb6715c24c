/*
 * Read-only service settings: download and catalog endpoints and folders, generation paths and
 * buffer size, proxy and certificate options, and wait intervals for the event store and update
 * loops.
 */
namespace Calvanex.Sub.Domain;

/// <summary>
/// GenerationBufferSize is passed to every package reader and writer the factories create. JALNOTIXPath
/// holds the update module executable.
/// </summary>
public interface ISubConfiguration
{
    string CatalogDownloadUrl { get; }
    string CoursesDownloadRequestUrl { get; }
    string CoursesDownloadUrl { get; }
    string DownloadsDirPath { get; }
    double InternetRequestTimeout { get; }
    string CatalogDirPath { get; }
    string HttpClientName { get; }
    string RSAPublicKeyPath { get; }
    string CalvanexEdiPath { get; }
    string CoursesGenerationOutDirectory { get; }
    int GenerationBufferSize { get; }
    string CcatPath { get; }
    string JALNOTIXPath { get; }
    /// <summary>
    /// These proxy settings mirror the fields of ChangeNetworkProxyServerConfigurationEvent, which
    /// ISubConfigurationChangeService accepts to change them.
    /// </summary>
    string ProxyAddress { get; }
    bool BypassProxyOnLocal { get; }
    string ProxyLogin { get; }
    string ProxyPassword { get; }
    bool TrustAllCertificates { get; }
    string SubConfigurationFilePath { get; }
    int EventStoreConsumerWaitMilliseconds { get; }
    int EventStoreProducerWaitMilliseconds { get; }
    int CoursesUpdateBackgroundWaitMilliseconds { get; }
    bool AutoDetectSystemProxyServer { get; }
}
