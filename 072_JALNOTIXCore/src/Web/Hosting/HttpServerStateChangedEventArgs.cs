/*
 * Carries a server state change with its endpoint and any failure. It is marked Serializable, so
 * it can be copied by value across AppDomain boundaries.
 */
using System;
using System.Linq;
using System.Net;

namespace JALNOTIX.Core.Web.Hosting
{
	[Serializable]
	public class HttpServerStateChangedEventArgs : EventArgs
	{
		public HttpServerState State { get; private set; }
		public Exception ServerException { get; private set; }
		public IPAddress IP { get; private set; }
		public UInt16 Port { get; private set; }
		
		/// <summary>
		/// Constructors chain down to the four-argument one. Omitted values default to Started, no
		/// exception, IPAddress.Any and port 80.
		/// </summary>
		public HttpServerStateChangedEventArgs()
			: this(HttpServerState.Started)
		{}
		public HttpServerStateChangedEventArgs(HttpServerState state)
			:this(state, null)
		{}
		public HttpServerStateChangedEventArgs(HttpServerState state, Exception serverException)
			:this(state, IPAddress.Any, 80, serverException)
		{}
		public HttpServerStateChangedEventArgs(HttpServerState state, IPAddress ip, UInt16 port)
			:this(state, ip, port, null)
		{}
		public HttpServerStateChangedEventArgs(HttpServerState state, IPAddress ip, UInt16 port, Exception serverException)
		{
			State = state;
			ServerException = serverException;
			IP = ip;
			Port = port;
		}
	}
}
