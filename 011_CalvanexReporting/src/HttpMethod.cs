/*
 * Names the GET and POST request methods for reporting code.
 */
namespace Calvanex.Reporting
{
    public enum HttpMethod
    {
        GET,
        POST
    }
}
