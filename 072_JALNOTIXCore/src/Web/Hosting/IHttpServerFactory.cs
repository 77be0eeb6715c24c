/*
 * Creates an HTTP server for a named application; the virtual path defaults to "/".
 */
namespace JALNOTIX.Core.Web.Hosting
{
    public interface IHttpServerFactory
    {
        IHttpServer CreateServer(string applicationName, string virtualPath = "/");
    }
}
