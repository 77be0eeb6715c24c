using System;
using System.Net;
using System.Web.Hosting;

namespace JALNOTIX.Core.Web.Hosting.PHttp
{
	/// <summary>
	/// The platform's in-process HTTP server: an ASP.NET application domain is created over the
	/// application folder, and an HttpListener inside it hands each request to ASP.NET through a
	/// PWorkerRequest.
	/// </summary>
	public class PHttpServer : HttpServerBase
	{
		private readonly string _physicalPath;
		private readonly string _virtualPath;
		private PHttpHost _host;

		public PHttpServer(string physicalPath, string virtualPath)
		{
			_physicalPath = physicalPath;
			_virtualPath = virtualPath;
		}

		public override bool Start(IPAddress ip, ushort port)
		{
			try
			{
				if (_host == null)
					_host = (PHttpHost)ApplicationHost.CreateApplicationHost(typeof(PHttpHost), _virtualPath, _physicalPath);
				_host.Start(ip.Equals(IPAddress.Any) ? "+" : ip.ToString(), port, _virtualPath, _physicalPath);
			}
			catch (Exception e)
			{
				OnServerStateChanged(new HttpServerStateChangedEventArgs(HttpServerState.Error, ip, port, e));
				return false;
			}
			OnServerStateChanged(new HttpServerStateChangedEventArgs(HttpServerState.Started, ip, port));
			return true;
		}

		public override void Dispose()
		{
			if (_host == null)
				return;
			try
			{
				_host.Stop();
			}
			catch (AppDomainUnloadedException)
			{
			}
			_host = null;
		}
	}

	/// <summary>
	/// Lives in the ASP.NET application domain: listens and feeds ASP.NET.
	/// </summary>
	public class PHttpHost : MarshalByRefObject
	{
		private HttpListener _listener;
		private string _virtualPath;
		private string _physicalPath;

		public override object InitializeLifetimeService()
		{
			return null;
		}

		public void Start(string host, ushort port, string virtualPath, string physicalPath)
		{
			_virtualPath = virtualPath;
			_physicalPath = physicalPath;
			_listener = new HttpListener();
			_listener.Prefixes.Add(string.Format("http://{0}:{1}{2}", host, port, virtualPath.EndsWith("/") ? virtualPath : virtualPath + "/"));
			_listener.Start();
			_listener.BeginGetContext(OnContext, _listener);
		}

		public void Stop()
		{
			var listener = _listener;
			_listener = null;
			if (listener != null)
				listener.Close();
		}

		private void OnContext(IAsyncResult ar)
		{
			var listener = (HttpListener)ar.AsyncState;
			HttpListenerContext context;
			try
			{
				context = listener.EndGetContext(ar);
			}
			catch (Exception)
			{
				return;
			}
			if (_listener != null)
				listener.BeginGetContext(OnContext, listener);
			try
			{
				System.Web.HttpRuntime.ProcessRequest(new PWorkerRequest(context, _virtualPath, _physicalPath));
			}
			catch (Exception)
			{
				try
				{
					context.Response.StatusCode = 500;
					context.Response.Close();
				}
				catch (Exception)
				{
				}
			}
		}
	}
}
