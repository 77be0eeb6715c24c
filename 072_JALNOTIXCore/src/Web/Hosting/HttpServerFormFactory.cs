/*
 * Produces a new HttpServerStarterForm for each call, bound to the given server and its
 * configuration provider.
 */
using System.Web.Hosting;
using JALNOTIX.Core.Windows.Forms;

namespace JALNOTIX.Core.Web.Hosting
{
	public class HttpServerFormFactory : IServerFormFactory
	{
	    #region IServerFormFactory Members

	    public System.Windows.Forms.Form Create(IHttpServer server, IHttpServerConfigurationProvider config)
	    {
	        return new HttpServerStarterForm(server, config);
	    }

	    #endregion
	}
}
