/*
 * Registers a named HttpClient whose timeout, redirect limit, proxy and certificate validation
 * come from ISubConfiguration. The client factory builds the primary handler lazily. Each time it
 * builds one, MakeProxyIfNeeded runs again and rewrites the process-wide
 * WebRequest.DefaultWebProxy as a side effect.
 */
using Microsoft.Extensions.DependencyInjection;
using Calvanex.Sub.Domain;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Net.Http;
using System.Net.Security;

namespace Calvanex.Sub
{
    public static class CustomHttpClientFactoryServiceCollectionExtensions
    {
        public static void AddHttpClientFactory(this IServiceCollection services, ISubConfiguration configuration)
        {
            // InternetRequestTimeout is in milliseconds, so the default of 100000 gives a
            // 100-second timeout.
            services.AddHttpClient(configuration.HttpClientName, c => c.Timeout = TimeSpan.FromMilliseconds(configuration.InternetRequestTimeout))
                .ConfigurePrimaryHttpMessageHandler(() => new HttpClientHandler
        {
            AllowAutoRedirect = true,
            MaxAutomaticRedirections = 1,
            Proxy = MakeProxyIfNeeded(configuration),
            ServerCertificateCustomValidationCallback = MakeServerCertificateCustomValidationCallback(configuration),
        }
            );
        }

        /// <summary>
        /// Captured once, when the class is first initialized, so auto-detect mode can restore the
        /// original default even after an earlier call set it to null.
        /// </summary>
        private static readonly IWebProxy _defaultProxy = WebRequest.DefaultWebProxy;

        private static WebProxy MakeProxyIfNeeded(ISubConfiguration configuration)
        {
            // In auto-detect mode no explicit proxy is returned, and the original default proxy is
            // put back.
            if (configuration.AutoDetectSystemProxyServer)
            {
                WebRequest.DefaultWebProxy = _defaultProxy;
                return null!;
            }

            WebRequest.DefaultWebProxy = null!;
            
            if (string.IsNullOrWhiteSpace(configuration.ProxyAddress))
            {
                return null!;
            }

            var newProxy = new WebProxy
            {
                Address = new Uri(configuration.ProxyAddress),
                BypassProxyOnLocal = configuration.BypassProxyOnLocal,
                UseDefaultCredentials = false
            };

            if (!string.IsNullOrWhiteSpace(configuration.ProxyLogin)
                && !string.IsNullOrWhiteSpace(configuration.ProxyPassword))
            {
                newProxy.Credentials = new NetworkCredential(configuration.ProxyLogin, configuration.ProxyPassword);
            }

            return newProxy;
        }

        private static Func<HttpRequestMessage, X509Certificate2?, X509Chain?, SslPolicyErrors, bool>? MakeServerCertificateCustomValidationCallback(ISubConfiguration configuration)
        {
            // Null leaves the handler with its built-in certificate validation.
            if (!configuration.TrustAllCertificates)
            {
                return null;
            }

            return (_, _, _, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
        }
    }
}
