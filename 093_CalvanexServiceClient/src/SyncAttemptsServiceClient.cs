/*
 * Sends a finished-attempts request as a POST through MakeRequest to the sync/attempts segment
 * under the base URI.
 */
using Calvanex.Service.Contract.SyncService.Attempts;

using JALNOTIX.Core.ServiceStack.ServiceClient;

using ServiceStack.ServiceClient.Web;

namespace Calvanex.Service.Client
{
    public class SyncAttemptsServiceClient:ServiceClientBase,
        ISyncAttempts
    {
        public SyncAttemptsServiceClient(string baseUri)
            : base(baseUri, "sync/attempts")
        {
            
        }

        public SyncFinishedAttemptsResponse Post(SyncFinishedAttempts request)
        {
            return MakeRequest(request, (uri, r) =>
            {
                // The lambda adds no suffix, so the request goes to the URI it receives,
                // unchanged.
                return Post<SyncFinishedAttemptsResponse>(uri, r);
            });
        }
    }
}
