/*
 * Event payload with ProxyServerSettings' values; that class's event constructor copies each one,
 * DefaultNodeProxyPort going to DefaultNodeProxyServerPort.
 */
namespace Calvanex.Exam.Domain.Entities.Events;

public class ChangeProxyServerSettingsEvent
{
    public DateTime Timestamp { get; set; }

    public string DefaultHostname { get; set; }

    public bool UseProxyServer { get; set; }

    public bool DenyAccessApi { get; set; }

    public bool UseHttps { get; set; }

    /// <summary>
    /// A null or non-positive value makes IsProxyServerUsed return false.
    /// </summary>
    public int? DefaultNodeProxyPort { get; set; }

    public string DefaultNodeUrlViaProxy { get; set; }
}
