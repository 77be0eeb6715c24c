/*
 * Contract that returns a link string for a given host name.
 */
namespace Calvanex.Web.Controllers.Nodes
{
    public interface ICalvanexLinkProvider
    {
        string Get(string hostName);
    }
}
