/*
 * Holds the address and port a server should bind, seeded from platform defaults; Save only
 * replaces both values in memory.
 */
using System;
using System.Net;

namespace JALNOTIX.Core.Web.Hosting
{
	public class DefaultServerConfiguration : IHttpServerConfigurationProvider
	{
		public DefaultServerConfiguration()
		{
			Port = Platform.DefaultPort;
			IPAddress ip;
			// Host text that is not a literal IP address falls back to loopback.
			if (!IPAddress.TryParse(Platform.DefaultServerHost, out ip))
				ip = IPAddress.Loopback;
			IP = ip;
		}
		
		public void Save(IPAddress ip, UInt16 port)
		{
			Port = port;
			IP = ip;
		}
		
		public UInt16 Port
		{ get; set; }
		
		public IPAddress IP
		{ get; set; }
	}
}
