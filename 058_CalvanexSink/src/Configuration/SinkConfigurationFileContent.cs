/*
 * Typed shape of the settings JSON that the change service loads, edits and writes back. Its
 * members are the only settings that survive a rewrite.
 */
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Calvanex.Sink.Configuration;

public class SinkConfigurationFileContent
{
    public Logging Logging { get; set; }

    public string AllowedHosts { get; set; }

    public string URLS { get; set; }

    public ConnectionString ConnectionStrings { get; set; }
    
    public string ProxyAddress { get; set; }
    
    public bool BypassProxyOnLocal { get; set; }
    
    public string ProxyLogin { get; set; }
    
    public string ProxyPassword { get; set; }
    
    public bool AutoDetectSystemProxyServer { get; set; }
}

public class Logging
{
    public LoggingLevel LogLevel { get; set; }
}

public class LoggingLevel
{
    /// <summary>
    /// Writes the log level as its enum name, for example "Information", instead of a number.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public LogLevel Default { get; set; }
}

public class ConnectionString
{
    public string DefaultConnection { get; set; }
}
