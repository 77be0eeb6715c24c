/*
 * Sends an employee sync request as a POST to the sync/employee segment under the base URI. It
 * goes through MakeRequest with a lambda that appends nothing to the URI it is given.
 */
using Calvanex.Service.Contract.SyncService.Employee;

using JALNOTIX.Core.ServiceStack.ServiceClient;

using ServiceStack.ServiceClient.Web;

namespace Calvanex.Service.Client
{
    public class SyncEmployeeServiceClient:ServiceClientBase,
        ISyncEmployee
    {
        public SyncEmployeeServiceClient(string baseUri)
            : base(baseUri, "sync/employee")
        {
        }

        public SyncEmployeeResponse Post(SyncEmployee request)
        {
            return MakeRequest(request, (uri, r) =>
            {
                return Post<SyncEmployeeResponse>(uri, r);
            });
        }
    }
}
