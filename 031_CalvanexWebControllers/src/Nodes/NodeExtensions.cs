/*
 * Resolves a request's host name, taking proxy headers into account, and builds a node URL from
 * it. The HttpRequest and HttpRequestBase overloads read the same two headers and the URL host.
 * They then share Compute and the private GetNodeUrl, which requires a non-null host and node.
 */
using System;
using System.Web;
using Calvanex.Domain.Common.Nodes;

namespace Calvanex.Web.Controllers.Nodes
{
    public static class NodeExtensions
    {
        private static string GetNodeUrl(string host, Node node)
        {
            if (host == null) throw new ArgumentNullException("host");
            if (node == null) throw new ArgumentNullException("node");
            return node.GetUrl(host, false);
        }

        public static string GetNodeUrl(this HttpRequest request, Node node)
        {
            return GetNodeUrl(GetHost(request), node);
        }

        public static string GetNodeUrl(this HttpRequestBase request, Node node)
        {
            return GetNodeUrl(GetHost(request), node);
        }

        public static string GetHost(this HttpRequestBase request)
        {
            var forwardedFor = request.Headers["X-Forwarded-For"];
            var localProxyIp = request.Headers["X-Calvanex-Local-Proxy-IP"];
            var host = request.Url.Host;
            return Compute(forwardedFor, localProxyIp, host);
        }

        public static string GetHost(this HttpRequest request)
        {
            var forwardedFor = request.Headers["X-Forwarded-For"];
            var localProxyIp = request.Headers["X-Calvanex-Local-Proxy-IP"];
            var host = request.Url.Host;
            return Compute(forwardedFor, localProxyIp, host);
        }

        /// <summary>
        /// Precedence: the second entry of X-Forwarded-For when the header has at least two
        /// entries, otherwise the local proxy IP header, otherwise the URL host. For example, "a,
        /// b, c" picks " b", which is trimmed to "b".
        /// </summary>
        private static string Compute(string forwardedFor, string localProxyIp, string host)
        {
            string[] split = null;
            if (!string.IsNullOrWhiteSpace(forwardedFor))
            {
                split = forwardedFor.Split(',');
            }
            // An X-Forwarded-For with a single entry is ignored, and the local proxy header is
            // tried next.
            if (split != null && split.Length > 1)
            {
                host = split[1];
            }
            else if (!string.IsNullOrWhiteSpace(localProxyIp))
            {
                host = localProxyIp;
            }
            // Throws when the chosen value is blank, for example a forwarded entry that holds only
            // spaces. The proxy header and URL host are not tried again in that case.
            if (string.IsNullOrWhiteSpace(host))
            {
                throw new ArgumentException("'hostName' is null or empty string");
            }
            return host.Trim();
        }
    }
}
