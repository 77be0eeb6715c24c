/*
 * Holds a node's proxy settings and derives the URL under which the default node is reached. The
 * raw-value constructor stores the flags, then builds DefaultNodeUrlViaProxy from a virtual path,
 * a host and a scheme. The host is the node's HostName or, failing that, the proxy hostname with
 * its port; the scheme is https only when both the proxy and HTTPS are on. The event constructor
 * restores every value, URL and timestamp included, without recomputing anything. Properties are
 * get-only, so an instance does not change after construction, and the static
 * TryReplaceQuestionsLink rebases question-image links in content.
 */
using System.Text.RegularExpressions;

namespace Calvanex.Exam.Domain.Entities;

public class ProxyServerSettings
{
    /// <summary>
    /// defaultNodeSettings supplies the "HostName" key and defaultNodeParams supplies the
    /// "virtualPath" key; both dictionaries must be non-null.
    /// </summary>
    public ProxyServerSettings(
        bool useProxyServer,
        string proxyServerHostname,
        bool denyAccessApi,
        bool useHttps,
        int? defaultNodeProxyServerPort,
        IDictionary<string, string> defaultNodeSettings,
        IDictionary<string, string> defaultNodeParams)
    {
        // Stamped with local time, not UTC.
        Timestamp = DateTime.Now;
        UseProxyServer = useProxyServer;
        DefaultHostname = proxyServerHostname;
        DenyAccessApi = denyAccessApi;
        UseHttps = useHttps;
        DefaultNodeProxyServerPort = defaultNodeProxyServerPort;
        // Must stay last: GetProxyServerUrl reads UseProxyServer, UseHttps, DefaultHostname and
        // the port, which would still be defaults if this ran earlier.
        DefaultNodeUrlViaProxy = GetProxyServerUrl(defaultNodeSettings, defaultNodeParams);
    }

    /// <summary>
    /// Takes the stored URL as is, so a change in the URL rules does not alter settings rebuilt
    /// from older events.
    /// </summary>
    public ProxyServerSettings(Events.ChangeProxyServerSettingsEvent e)
    {
        UseProxyServer = e.UseProxyServer;
        DefaultHostname = e.DefaultHostname;
        DenyAccessApi = e.DenyAccessApi;
        UseHttps = e.UseHttps;
        DefaultNodeProxyServerPort = e.DefaultNodeProxyPort;
        DefaultNodeUrlViaProxy = e.DefaultNodeUrlViaProxy;
        Timestamp = e.Timestamp;
    }

    public int? DefaultNodeProxyServerPort { get; }
    public string DefaultNodeUrlViaProxy { get; }
    public bool UseProxyServer { get; }
    public bool UseHttps { get; }
    public string DefaultHostname { get; }
    public bool DenyAccessApi { get; }
    public DateTime Timestamp { get; }

    public bool IsNotLocalDefautNodeUrl()
        => !string.IsNullOrWhiteSpace(DefaultNodeUrlViaProxy)
           && !DefaultNodeUrlViaProxy.Contains("localhost")
           && !DefaultNodeUrlViaProxy.Contains("127.0.0.1");

    /// <summary>
    /// Requires both the flag and a port above zero.
    /// </summary>
    public bool IsProxyServerUsed()
        => UseProxyServer && IsProxyServerPortDefined();

    private const string HttpPrefix = "http://";
    private const string HttpsPrefix = "https://";

    /// <summary>
    /// Matches http or https, "://", a greedy run of word characters, dots, hyphens, colons and
    /// slashes, and finally "/QuestionImages"; backtracking ends the match at the last
    /// "/QuestionImages" within that run.
    /// </summary>
    private static readonly Regex _questionLinkRegex = new(
        @"(http|https):\/\/[\w.\-:\/]+\/QuestionImages",
        RegexOptions.Compiled);

    public static string TryReplaceQuestionsLink(string content, string newLink)
    {
        // Null or empty content returns an empty string, never null.
        if (string.IsNullOrEmpty(content))
        {
            return string.Empty;
        }

        // newLink must be non-null here; a trailing slash is trimmed so the joined path holds
        // exactly one slash.
        return _questionLinkRegex.Replace(content, newLink.TrimEnd('/') + "/QuestionImages");
    }

    /// <summary>
    /// The null check keeps the intent explicit; a null port also compares false against 0.
    /// </summary>
    public bool IsProxyServerPortDefined()
        => DefaultNodeProxyServerPort != null && DefaultNodeProxyServerPort > 0;

    /// <summary>
    /// Returns an empty string when neither the node settings nor the proxy settings yield a host.
    /// </summary>
    private string GetProxyServerUrl(IDictionary<string, string> defaultNodeSettings,
        IDictionary<string, string> defaultNodeParams)
    {
        // A missing or blank virtual path falls back to the root "/".
        if (!defaultNodeParams.TryGetValue("virtualPath", out var virtualPath) || string.IsNullOrWhiteSpace(virtualPath))
        {
            virtualPath = "/";
        }

        // The node's HostName has priority; the proxy hostname is tried only when HostName is
        // missing or blank.
        if (!TryGetHostNameFromSettings(out var host, defaultNodeSettings) && !TryGetProxyHostname(out host))
        {
            return string.Empty;
        }

        // An existing http or https prefix on the host is kept, whatever the flags say.
        var url = new UriBuilder(AppendProtocolName(host, UseProxyServer && UseHttps));
        // Example: host "exam.local" and virtualPath "/lms": the builder's path "/" trims to ""
        // and becomes "/lms".
        url.Path = url.Path.TrimEnd('/') + virtualPath;
        return url.ToString();
    }

    private bool TryGetHostNameFromSettings(out string host,
        IDictionary<string, string> defaultNodeSettings)
    {
        // Returns true for any non-blank HostName, even when no port is added.
        if (defaultNodeSettings.TryGetValue("HostName", out host) && !string.IsNullOrWhiteSpace(host))
        {
            if (UseProxyServer)
            {
                // The port is added only when the host equals DefaultHostname exactly, case
                // included, and does not already end in a colon with optional digits; e.g.
                // "exam.local" with port 8080 becomes "exam.local:8080".
                if (DefaultNodeProxyServerPort.HasValue
                    && string.Equals(host, DefaultHostname)
                    && !new Regex(":[0-9]*$").IsMatch(host))
                {
                    host = AppendPort(host, DefaultNodeProxyServerPort.Value);
                }
            }

            return true;
        }

        return false;
    }

    private bool TryGetProxyHostname(out string host)
    {
        // Left empty on every false path.
        host = string.Empty;
        if (UseProxyServer)
        {
            // Only HasValue is tested here, unlike IsProxyServerPortDefined, so any stored port
            // value is appended.
            if (DefaultNodeProxyServerPort.HasValue)
            {
                if (string.IsNullOrWhiteSpace(DefaultHostname))
                {
                    return false;
                }

                host = AppendPort(DefaultHostname, DefaultNodeProxyServerPort.Value);
                return true;
            }
        }

        return false;
    }

    private static string AppendProtocolName(string hostname, bool useHttps)
        => !CheckHttpPrefix(hostname) ? (useHttps ? HttpsPrefix : HttpPrefix) + hostname : hostname;

    private static bool CheckHttpPrefix(string hostname)
        => hostname.StartsWith(HttpsPrefix, StringComparison.OrdinalIgnoreCase)
           || hostname.StartsWith(HttpPrefix, StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Plain concatenation: the host is not checked for an existing port.
    /// </summary>
    private static string AppendPort(string hostname, int port) => hostname + ":" + port;
}
