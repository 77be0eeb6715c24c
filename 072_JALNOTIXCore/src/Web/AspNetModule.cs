/*
 * Module for a hosted ASP.NET application; the runner asks its HttpServerFactory to create the
 * HTTP server.
 */
using JALNOTIX.Core.Web.Hosting;
using System.Windows.Forms;
using JALNOTIX.Core.Initialization;

namespace JALNOTIX.Core.Web
{
	public class AspNetModule : PModule
	{
		public AspNetModule(IModuleContext context, IModuleKernel kernel):base(context, kernel)
		{			
		}

		public IHttpServerFactory HttpServerFactory{get;set;}
	}

}
