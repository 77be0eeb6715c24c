/*
 * Makes a System.Net WebProxy; implementations decide its configuration.
 */
using System.Net;

namespace Calvanex.Sink.Domain
{
    public interface IWebProxyFactory
    {
        WebProxy Make();
    }
}
