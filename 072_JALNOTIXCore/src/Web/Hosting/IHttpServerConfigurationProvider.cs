/*
 * Holds the server's IP address and port; Save takes both values together.
 */
using System.Net;

namespace JALNOTIX.Core.Web.Hosting
{
    public interface IHttpServerConfigurationProvider
    {
        ushort Port { get; }

        IPAddress IP { get; }

        void Save( IPAddress ip, ushort port);
    }
}
