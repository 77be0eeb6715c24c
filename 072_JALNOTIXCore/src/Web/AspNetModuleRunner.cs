/*
 * Starts the HTTP server for an AspNetModule and opens the site in a browser once the server
 * reports it has started. Run configures the server from the module, makes sure the module's bin
 * folder holds a placeholder assembly, then starts on the configured address. Later progress
 * arrives only through the ServerStateChanged handler, which may retry on higher ports and saves
 * the port that worked.
 */
using System;
using JALNOTIX.Core.Web.Hosting;
using System.Net;
using System.Diagnostics;
using System.Net.Sockets;
using System.Collections.Generic;
using System.IO;

namespace JALNOTIX.Core.Web
{
	public class AspNetModuleRunner : IModuleRunner
	{
		/// <summary>
		/// Counts port retries; it is never reset, so AutoTryAttempts limits retries over this
		/// runner's whole lifetime.
		/// </summary>
		int _attempts;
		public AspNetModuleRunner()
		{
			_attempts = 0;
		}
		public bool AutoTryPort
		{
			get;
			set;
		}

		public int AutoTryAttempts
		{
			get;
			set;
		}
		public IHttpServerConfigurationProvider ServerConfiguration
		{
			get;
			set;
		}

		public virtual void Run(IModule module, IDictionary<string, string> moduleParams)
		{
			var aspNetModule = module as AspNetModule;
			if (aspNetModule == null) return;
			var httpServer = this.ConfigureHttpServerProvider(aspNetModule);
			this.CreateDummyDll(aspNetModule);
			ServerConfiguration = ServerConfiguration ?? new DefaultServerConfiguration();
			httpServer.Start(ServerConfiguration.IP, ServerConfiguration.Port);
		}

		protected virtual IHttpServer ConfigureHttpServerProvider(AspNetModule aspNetModule)
		{
			// The virtual path is the module location with the platform root cut off, e.g. root
			// C:\P and location C:\P\Apps\Site give Apps\Site once the leading backslash is
			// dropped.
			var aspNetAppVirtualPath = aspNetModule.Context.Location.Substring(PlatformPaths.Default.Root.Length);
			if (aspNetAppVirtualPath.StartsWith("\\")) aspNetAppVirtualPath = aspNetAppVirtualPath.Substring(1);
			var server = aspNetModule.HttpServerFactory.CreateServer(aspNetAppVirtualPath);
			server.ServerStateChanged += this.HandleHttpServerServerStateChanged;

			return server;
		}

		protected virtual void CreateDummyDll(AspNetModule aspNetModule)
		{
			var binFolder = Path.Combine(aspNetModule.Context.Location, "bin");
			if (!Directory.Exists(binFolder)) Directory.CreateDirectory(binFolder);
			// An empty, hidden file named after the module is created once and left in place on
			// later runs.
			var dummyDllPath = Path.Combine(binFolder, aspNetModule.Context.Name + ".dll");
			if (!File.Exists(dummyDllPath))
			{
				File.Create(dummyDllPath).Close();
				File.SetAttributes(dummyDllPath, FileAttributes.Hidden);
			}

		}

		protected virtual void OnServerStartFailed(HttpServerStateChangedEventArgs e)
		{
			Console.WriteLine(e.ServerException);
		}

		protected virtual void HandleHttpServerServerStateChanged(object sender, HttpServerStateChangedEventArgs e)
		{
			if (e.State == HttpServerState.Error)
			{
				var server = sender as IHttpServer;
				if (this.AutoTryPort && e.ServerException is SocketException && this._attempts < this.AutoTryAttempts)	{
					// Each retry uses the configured port plus the attempt count, e.g. 8080 then
					// 8081, 8082; the ushort cast wraps sums above 65535.
					server.Start(ServerConfiguration.IP, (ushort)(++this._attempts + ServerConfiguration.Port));
				}
				else {
					this.OnServerStartFailed(e);
				}
			}
			// Error states end here too, since only Started goes on to save and browse.
			if (e.State != HttpServerState.Started) return;
			// When a retry moved the server off the configured port, the address that worked is
			// saved.
			if (this.AutoTryPort && ServerConfiguration.Port != e.Port && ServerConfiguration != null)	{
				ServerConfiguration.Save(e.IP, e.Port);
			}
			// A server bound to all addresses is browsed through the loopback address.
			var ip = e.IP.Equals(IPAddress.Any) ? IPAddress.Loopback : e.IP;
			var url = String.Format("http://{0}:{1}/", ip, e.Port);
			var info = new ProcessStartInfo {FileName = url};
			var browseSite = new Process{StartInfo = info};

			// Starting a URL opens the default browser; if that shell launch fails, Internet
			// Explorer is started with the URL as its argument.
			try {
				browseSite.Start();
			}catch(System.ComponentModel.Win32Exception)
			{
				browseSite = new Process { StartInfo = new ProcessStartInfo { FileName = "iexplore", Arguments = url} };
				browseSite.Start();
			}
		}
	}
}
