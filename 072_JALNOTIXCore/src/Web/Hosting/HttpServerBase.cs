/*
 * Base for hosted HTTP servers that tracks running state and raises state-change events.
 * Subclasses supply Start and Dispose, and Stop disposes before announcing Stopped. The virtual
 * path is kept in AppDomain data.
 */
using System;
using System.Net;

namespace JALNOTIX.Core.Web.Hosting
{
	public abstract class HttpServerBase : MarshalByRefObject, IHttpServer, IDisposable
	{
		protected HttpServerBase()
		{
			VirtualPath = "/";
		}
		public bool IsRunning { get; protected set; }

		protected virtual void OnServerStateChanged(HttpServerStateChangedEventArgs e)
		{
			// Handlers are copied to locals so an unsubscribe between the null check and the call
			// cannot leave a null delegate.
			var sc = ServerStateChanged;
			var scAsync = ServerStateChangedAsync;

			// Any state other than Started clears the running flag.
			IsRunning = (e.State == HttpServerState.Started);

			if (scAsync != null)
			{
				// Asynchronous subscribers run on a thread-pool thread and are not awaited.
				new System.Action(() => scAsync(this, e)).BeginInvoke(null, null);
			}
			if (sc != null)
			{
				sc(this, e);
			}
		}
		public event EventHandler<HttpServerStateChangedEventArgs> ServerStateChanged;
		public event EventHandler<HttpServerStateChangedEventArgs> ServerStateChangedAsync;
		public abstract bool Start(IPAddress ip, UInt16 port);

		public virtual void Stop()
		{
			Dispose();
			OnServerStateChanged(new HttpServerStateChangedEventArgs(HttpServerState.Stopped));
		}

		/// <remarks>
		/// Adds support for the Mono platform.
		/// </remarks>
		protected virtual string VirtualPath
		{
			get { return (string) AppDomain.CurrentDomain.GetData(".appVPath"); }
			set { AppDomain.CurrentDomain.SetData(".appVPath", value); }
		}
		public abstract void Dispose();
	}
}
