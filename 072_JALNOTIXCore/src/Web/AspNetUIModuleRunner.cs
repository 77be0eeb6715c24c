/*
 * Runner variant that shows a tray-managed form for the server and keeps the process on its
 * message loop. The server is not started when no FormFactory is set or the factory returns no
 * form. Application.Run blocks until the form's loop ends, and start failures appear in a message
 * box.
 */
using JALNOTIX.Core.Web.Hosting;
using System.Windows.Forms;

namespace JALNOTIX.Core.Web
{
	public class AspNetUIModuleRunner : AspNetModuleRunner
	{
		public AspNetUIModuleRunner()
		{
            
		}

		public IServerFormFactory FormFactory{ get; set; }

		public override void Run(IModule module, System.Collections.Generic.IDictionary<string, string> moduleParams)
		{
			var aspNetModule = module as AspNetModule;
			if (aspNetModule == null || FormFactory == null) return;
			ServerConfiguration = ServerConfiguration ?? new DefaultServerConfiguration();
			var httpServer = this.ConfigureHttpServerProvider(aspNetModule);
			var form = FormFactory.Create(httpServer, ServerConfiguration);
			if(form == null) return;
			this.CreateDummyDll(aspNetModule);
			httpServer.Start(ServerConfiguration.IP, ServerConfiguration.Port);
			Application.Run(form);
		}
		protected override void OnServerStartFailed(HttpServerStateChangedEventArgs e)
		{
			MessageBox.Show(e.ServerException.ToString());
		}
	}

}
