/*
 * Rewrites the proxy section of the settings file when a proxy-change event carries values that
 * differ from the running configuration, then queues a restart request event. ChangeAsync compares
 * the five proxy fields, reads and deserializes the file at the configured path into
 * SubConfigurationFileContent, overwrites those five fields and serializes the whole model back to
 * the same path. The Logging and LoggingLevel classes give the nested logging section a typed
 * shape so it survives that round trip. The in-memory configuration object is never modified here;
 * only the file and the stored restart event change.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Calvanex.Sub.Domain;
using Calvanex.Sub.Domain.Entities;
using Calvanex.Sub.Domain.Repositories;

namespace Calvanex.Sub.Configuration;

public class DefaultSubConfigurationChangeService : ISubConfigurationChangeService
{
    /// <summary>
    /// Receives the restart request event that is stored after a successful file rewrite.
    /// </summary>
    private readonly IEventRepository _eventRepository;
    /// <summary>
    /// Source of both the current proxy values used for the no-change check and the settings file
    /// path.
    /// </summary>
    private readonly ISubConfiguration _configuration;

    public DefaultSubConfigurationChangeService(IEventRepository eventRepository, ISubConfiguration configuration)
    {
        _eventRepository = eventRepository;
        _configuration = configuration;
    }

    public async Task ChangeAsync(ChangeNetworkProxyServerConfigurationEvent changeProxyConfigEvent, CancellationToken cancellationToken)
    {
        // If all five proxy values already match, nothing is read or written and no restart event
        // is stored.
        if (
            _configuration.ProxyAddress == changeProxyConfigEvent.ProxyAddress
            && _configuration.BypassProxyOnLocal == changeProxyConfigEvent.BypassProxyOnLocal
            && _configuration.ProxyLogin == changeProxyConfigEvent.ProxyLogin
            && _configuration.ProxyPassword == changeProxyConfigEvent.ProxyPassword
            && _configuration.AutoDetectSystemProxyServer == changeProxyConfigEvent.AutoDetectSystemProxyServer
        )
            return;

        var configPath = _configuration.SubConfigurationFilePath;
        
        var configJsonContent = await File.ReadAllTextAsync(configPath, System.Text.Encoding.UTF8, cancellationToken);
        // A file whose content deserializes to null leaves the method silently, so no write and no
        // restart event happen.
        var configContent = JsonConvert.DeserializeObject<SubConfigurationFileContent>(configJsonContent);
        
        if (configContent == null) 
            return;

        // Only the proxy fields are replaced; every other setting keeps the value read from the
        // file.
        configContent.ProxyAddress = changeProxyConfigEvent.ProxyAddress;
        configContent.BypassProxyOnLocal = changeProxyConfigEvent.BypassProxyOnLocal;
        configContent.ProxyLogin = changeProxyConfigEvent.ProxyLogin;
        configContent.ProxyPassword = changeProxyConfigEvent.ProxyPassword;
        configContent.AutoDetectSystemProxyServer = changeProxyConfigEvent.AutoDetectSystemProxyServer;

        // The whole file is rewritten from the model; keys not declared on
        // SubConfigurationFileContent are carried through its extension data.
        var newConfigContent = JsonConvert.SerializeObject(configContent, Formatting.Indented);
        await File.WriteAllTextAsync(configPath, newConfigContent, cancellationToken);

        // Stored only after the write completes, so a failed write throws before any restart is
        // requested.
        await _eventRepository.AddAsync(Event.MakeRestartRequestEvent(), cancellationToken);
    }
}

/// <summary>
/// Mirror of the settings file. Any setting not declared here is kept in extension data when
/// ChangeAsync rewrites the file.
/// </summary>
public class SubConfigurationFileContent
{
    public Logging? Logging { get; set; }
    public string? AllowedHosts { get; set; }
    public string? URLS { get; set; }
    public ConnectionString? ConnectionStrings { get; set; }
    public string? RSAPublicKeyPath { get; set; }
    /// <summary>
    /// Read and written as an integer, so a fractional timeout in the file does not round-trip as
    /// written.
    /// </summary>
    public int InternetRequestTimeout { get; set; }
    public string? CatalogDownloadUrl { get; set; }
    public string? CoursesDownloadRequestUrl { get; set; }
    public string? CoursesDownloadUrl { get; set; }
    public string? DownloadsDirPath { get; set; }
    public string? CatalogDirPath { get; set; }
    public string? CoursesGenerationOutDirectory { get; set; }
    public string? CalvanexEdiPath { get; set; }
    public string? CcatPath { get; set; }
    public string? JALNOTIXPath { get; set; }
    public string? ProxyAddress { get; set; }
    public bool BypassProxyOnLocal { get; set; }
    public string? ProxyLogin { get; set; }
    public string? ProxyPassword { get; set; }
    public bool AutoDetectSystemProxyServer { get; set; }

    [JsonExtensionData]
    private IDictionary<string, JToken> AdditionalSettings { get; set; } = new Dictionary<string, JToken>();
}

public class Logging
{
    public LoggingLevel LogLevel { get; set; } = null!;

    [JsonExtensionData]
    private IDictionary<string, JToken> AdditionalSettings { get; set; } = new Dictionary<string, JToken>();
}

public class LoggingLevel
{
    /// <summary>
    /// Serializes the level by name, such as Information, rather than as its numeric value.
    /// </summary>
    [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public LogLevel Default { get; set; }

    /// <summary>
    /// Maps the dotted JSON key, which cannot be a C# identifier, onto this property.
    /// </summary>
    [JsonProperty(PropertyName = "Microsoft.AspNetCore")]
    [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public LogLevel MicrosoftAspNetCore { get; set; }

    [JsonExtensionData]
    private IDictionary<string, JToken> AdditionalSettings { get; set; } = new Dictionary<string, JToken>();
}
