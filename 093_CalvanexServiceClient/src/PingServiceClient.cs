/*
 * Sends a ping request as a POST to the "ping" segment under the base URI through MakeRequest. The
 * lambda adds no suffix, so the request goes to the URI it is given, unchanged.
 */
using Calvanex.Service.Contract.PingService;
using JALNOTIX.Core.ServiceStack.ServiceClient;

using ServiceStack.ServiceClient.Web;

namespace Calvanex.Service.Client
{
    public class PingServiceClient:ServiceClientBase,
        IPingService
    {
        public PingServiceClient(string baseUri)
            : base(baseUri, "ping")
        {
        }

        public PingResponse Post(PingRequest request)
        {
            return MakeRequest(request, (uri, r) =>
            {
                return Post<PingResponse>(uri, r);
            });
        }
    }
}
