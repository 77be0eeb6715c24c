/*
 * Builds the tray client form from the server and its configured address and port.
 */
using System.Windows.Forms;
using JALNOTIX.Core.Web.Hosting;

namespace Calvanex.UI.Windows
{
    public class CalvanexClientFormFactory : IServerFormFactory
    {
        public Form Create(IHttpServer server, IHttpServerConfigurationProvider config)
        {
            return new CalvanexClientForm(server, config.IP, config.Port);
        }
    }
}
