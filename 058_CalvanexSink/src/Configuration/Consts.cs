/*
 * Configuration key names paired with their fallback values. Every key except Urls is the text of
 * its own identifier through nameof, while Urls is "URLS". The eight keys from ProxyAddress onward
 * each have a matching constant with a Default suffix. DefaultConnection and Urls have no default
 * here.
 */
namespace Calvanex.Sink.Configuration;

public class Consts
{
    /// <summary>Соединение.</summary>
    public const string DefaultConnection = nameof(DefaultConnection);

    /// <summary>URL.</summary>
    public const string Urls = "URLS";

    /// <summary>Параметры прокси.</summary>
    public const string ProxyAddress = nameof(ProxyAddress);

    public const string BypassProxyOnLocal = nameof(BypassProxyOnLocal);

    public const string ProxyLogin = nameof(ProxyLogin);

    public const string ProxyPassword = nameof(ProxyPassword);

    public const string DoNotShowLogo = nameof(DoNotShowLogo);

    public const string SendEmailFrom = nameof(SendEmailFrom);

    public const string EventStoreConsumerWaitMilliseconds = nameof(EventStoreConsumerWaitMilliseconds);

    public const string AutoDetectSystemProxyServer = nameof(AutoDetectSystemProxyServer);


    /// <summary>
    /// Fallback values for the keys above, matched by name plus the Default suffix.
    /// </summary>
    public const string ProxyAddressDefault = "";

    public const bool BypassProxyOnLocalDefault = false;

    public const string ProxyLoginDefault = "";

    public const string ProxyPasswordDefault = "";

    public const bool DoNotShowLogoDefault = false;

    public const string SendEmailFromDefault = "Calvanex";

    /// <summary>
    /// The wait is in milliseconds, so 10000 is ten seconds.
    /// </summary>
    public const int EventStoreConsumerWaitMillisecondsDefault = 10000;

    public const bool AutoDetectSystemProxyServerDefault = false;
}
