/*
 * Minimal contract that fetches a URL with GET and returns the result as a string.
 */
namespace Calvanex.Notification.Email.Scheduler
{
    internal interface IHttpClient
    {
        string Get(string url);
    }
}
