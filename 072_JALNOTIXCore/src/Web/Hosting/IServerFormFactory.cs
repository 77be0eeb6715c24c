/*
 * Builds a Windows Forms window from a server and its configuration provider.
 */
using System.Windows.Forms;

namespace JALNOTIX.Core.Web.Hosting
{
    public interface IServerFormFactory
    {
        Form Create( IHttpServer server, IHttpServerConfigurationProvider config);
    }
}
