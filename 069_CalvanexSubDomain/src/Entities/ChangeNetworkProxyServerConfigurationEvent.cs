/*
 * Carries proxy address, credentials, local-bypass and auto-detect flags, the input that
 * ISubConfigurationChangeService.ChangeAsync accepts.
 */
namespace Calvanex.Sub.Domain.Entities;

public class ChangeNetworkProxyServerConfigurationEvent
{
    public bool BypassProxyOnLocal { get; set; }
    public string ProxyAddress { get; set; }
    public string ProxyLogin { get; set; }
    public string ProxyPassword { get; set; }
    public bool AutoDetectSystemProxyServer { get; set; }
}
