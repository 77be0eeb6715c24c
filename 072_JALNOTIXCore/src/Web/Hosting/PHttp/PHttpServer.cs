using System;
using System.Net;
using System.Threading;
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
	/// Lives in the ASP.NET application domain: listens and feeds ASP.NET. The listening thread is
	/// a foreground one, so the process keeps serving until the server is stopped.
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
			var listener = new HttpListener();
			listener.Prefixes.Add(string.Format("http://{0}:{1}{2}", host, port, virtualPath.EndsWith("/") ? virtualPath : virtualPath + "/"));
			listener.Start();
			_listener = listener;
			new Thread(() => Listen(listener)) { IsBackground = false, Name = "PHttpServer " + port }.Start();
		}

		public void Stop()
		{
			var listener = _listener;
			_listener = null;
			if (listener != null)
				listener.Close();
		}

		private void Listen(HttpListener listener)
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = listener.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				ThreadPool.QueueUserWorkItem(_ => Process(context));
			}
		}

		private void Process(HttpListenerContext context)
		{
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
