/*
 * Server form factory that creates a CalvanexClientForm for the given HTTP server, using the
 * configured IP and port.
 */
using JALNOTIX.Core.Web.Hosting;
using System.Windows.Forms;

namespace Calvanex.UI.Windows {
    public class CalvanexClientFormFactory : IServerFormFactory {

        public Form Create(IHttpServer server, IHttpServerConfigurationProvider config) {
           return new CalvanexClientForm(server,config.IP,config.Port);
        }
    }
}
