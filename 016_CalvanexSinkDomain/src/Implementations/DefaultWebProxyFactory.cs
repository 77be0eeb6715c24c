/*
 * Builds the outgoing proxy from configuration and, as a side effect, sets the process-wide
 * WebRequest.DefaultWebProxy. With auto-detection on, the default is restored to the value
 * captured at construction; otherwise it is cleared.
 */
using System;
using System.Net;

namespace Calvanex.Sink.Domain.Implementations
{
    public class DefaultWebProxyFactory : IWebProxyFactory
    {
        private readonly ISinkConfiguration _configuration;
        /// <summary>
        /// Captured once at construction so that auto-detection can put the original default back
        /// after an earlier call cleared it.
        /// </summary>
        private readonly IWebProxy _proxy = WebRequest.DefaultWebProxy;

        public DefaultWebProxyFactory(ISinkConfiguration configuration)
        {
            _configuration = configuration;
        }

        /// <summary>
        /// Returns null when auto-detecting or when no address is set. Otherwise it returns a proxy
        /// for that address, with credentials only if both login and password are non-blank. A
        /// malformed address makes the Uri constructor throw.
        /// </summary>
        public WebProxy Make()
        {
            if (_configuration.AutoDetectSystemProxyServer)
            {
                WebRequest.DefaultWebProxy = _proxy;
                return null;
            }

            WebRequest.DefaultWebProxy = null;
            if (string.IsNullOrWhiteSpace(_configuration.ProxyAddress))
            {
                return null;
            }
                
            var proxy = new WebProxy
            {
                Address = new Uri(_configuration.ProxyAddress),
                BypassProxyOnLocal = _configuration.BypassProxyOnLocal,
                UseDefaultCredentials = false
            };
                
            if (!string.IsNullOrWhiteSpace(_configuration.ProxyLogin)
                && !string.IsNullOrWhiteSpace(_configuration.ProxyPassword))
            {
                proxy.Credentials = new NetworkCredential(
                    _configuration.ProxyLogin,
                    _configuration.ProxyPassword);
            }

            return proxy;
        }

    }
}
