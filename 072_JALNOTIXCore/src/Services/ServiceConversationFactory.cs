using System.Net;

namespace JALNOTIX.Core.Services
{
    /// <summary>
    /// Where the management service listens: the address and port a conversation with it uses.
    /// </summary>
    public class ServiceConversationFactory
    {
        public ServiceConversationFactory(IPAddress host, int port)
        {
            Host = host;
            Port = port;
        }

        public IPAddress Host { get; private set; }
        public int Port { get; private set; }
    }
}
