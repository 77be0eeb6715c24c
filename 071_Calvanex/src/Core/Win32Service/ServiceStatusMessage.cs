/*
 * Defines the protobuf messages of the management service: a status report listing server nodes,
 * and a command message with a type and string arguments. CalvanexService supplies the service
 * host from settings and the port from a startup file if present, and builds the conversation
 * factory from them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using ProtoBuf;

namespace Calvanex.Core.Win32Service
{
    [ProtoContract]
    public class ServiceStatusMessage
    {
        /// <summary>
        /// Parameterless constructor for the serializer; code creates messages through the public
        /// constructor, which copies the given nodes into a new list.
        /// </summary>
        private ServiceStatusMessage()
        {
        }

        public ServiceStatusMessage(IEnumerable<ServerNodeStatus> nodes)
        {
            Nodes = new List<ServerNodeStatus>(nodes);
        }

        [ProtoMember(1)]
        public IList<ServerNodeStatus> Nodes { get; private set; }
    }

    [ProtoContract]
    public class ServerNodeStatus
    {
        /// <summary>
        /// The address is serialized in its string form; the IPAddress field below is not a
        /// contract member.
        /// </summary>
        [ProtoMember(1)]
        private string _ipString;

        private IPAddress _ip;

        private ServerNodeStatus() { }

        public ServerNodeStatus(int id, IPAddress ip, int port, bool running)
        {
            Id = id;
            IP = ip;
            Port = port;
            IsRunning = running;
        }

        public IPAddress IP
        {
            get 
            {
                // After deserialization _ip is empty, so the first read parses the string; if
                // parsing fails, _ip stays null and the parse is retried on the next read.
                if (_ip == null)
                    IPAddress.TryParse(_ipString, out _ip);
                return _ip;
            }
            set
            {
                _ip = value;
                _ipString = value.ToString();
            }
        }

        [ProtoMember(2)]
        public int Id { get; private set; }

        [ProtoMember(3)]
        public int Port { get; private set; }

        [ProtoMember(4)]
        public bool IsRunning { get; private set; }
    }

    [ProtoContract]
    public class ServiceMessage
    {
        private ServiceMessage() { }

        public ServiceMessage(ServiceMessageType type)
            : this(type, null)
        {
        }

        public ServiceMessage(ServiceMessageType type, IDictionary<string, string> arguments)
        {
            Type = type;
            // Arguments are copied into a new dictionary, and a null argument set becomes an empty
            // one, so this constructor never leaves Arguments null.
            Arguments = arguments != null ? new Dictionary<string, string>(arguments) : new Dictionary<string, string>();
        }

        [ProtoMember(1)]
        public ServiceMessageType Type { get; private set; }

        [ProtoMember(2)]
        public IDictionary<string, string> Arguments { get; private set; }
    }

    public static class CalvanexService
    {
        public static readonly int DefaultServicePort = Properties.Settings.Default.CalvanexCoreCalvanexDefaultManagementServicePort;
        public static readonly string DefaultServiceHost = Properties.Settings.Default.CalvanexCoreCalvanexDefaultManagementServiceHost;

        public static int GetServicePort()
        {
            var port = DefaultServicePort;

            // The port can be overridden by a startup.xml in the Win32Service module folder, which
            // is read on every call.
            var startupConfigPath = Path.Combine(JALNOTIX.Core.PlatformPaths.Default.Modules, "Win32Service", "startup.xml");
            if (File.Exists(startupConfigPath))
            {
                var document = System.Xml.Linq.XDocument.Load(startupConfigPath);

                var root = document.Element(System.Xml.Linq.XName.Get("startup"));
                if (root != null)
                {
                    var attribute = root.Attribute(System.Xml.Linq.XName.Get("port"));

                    // A missing or non-numeric port attribute falls back to the default, while a
                    // startup root with port 9000 gives 9000; a file without a startup root also
                    // keeps the default.
                    if (attribute == null || !int.TryParse(attribute.Value, out port))
                        port = DefaultServicePort;
                }
            }

            return port;
        }

        public static IPAddress GetServiceHost()
        {
            IPAddress result;

            // A host setting that does not parse as an address falls back to the loopback address.
            if (!IPAddress.TryParse(DefaultServiceHost, out result))
                result = IPAddress.Loopback;

            return result;
        }

        public static JALNOTIX.Core.Services.ServiceConversationFactory CreateConversationFactory()
        {
            return new JALNOTIX.Core.Services.ServiceConversationFactory(GetServiceHost(), GetServicePort());
        }
    }
}
