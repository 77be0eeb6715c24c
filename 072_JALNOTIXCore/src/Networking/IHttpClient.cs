/*
 * Fetches a URL as a string; timeOut defaults to zero.
 */
namespace JALNOTIX.Core.Networking
{
    public interface IHttpClient
    {
        string Get(string url, int timeOut = 0);
    }
}
