/*
 * Calls the employee endpoints of a remote service. The constructor fixes an "employees" segment
 * under the given base URI. Each operation hands its request to the inherited MakeRequest, along
 * with a lambda that appends a route for that operation and makes the HTTP call for the typed
 * response. The existence check uses GET with the employee id placed in the path, while the two
 * position changes are POSTs that send the request as the body.
 */
using Calvanex.Service.Contract.EmployeeService.Position;
using JALNOTIX.Core.ServiceStack.ServiceClient;

using Calvanex.Service.Contract.EmployeeService.Exists;

using ServiceStack.ServiceClient.Web;
namespace Calvanex.Service.Client
{
    public class EmployeeServiceClient : ServiceClientBase,
                                        IEmployeeExists, IEmployeeAddPosition, IEmployeeRemovePositions
    {
        public EmployeeServiceClient(string baseUri)
            : base(baseUri, "employees")
        {
        }

        public EmployeeExistsResponse Get(EmployeeExists request)
        {
            return MakeRequest(request, (uri, r) =>
                                            {

                                                // Unlike the POST operations, this call sends no
                                                // request body: the route is a template with an
                                                // {EmployeeId} placeholder, and FormatUri receives
                                                // both the template and the request.
                                                return Get<EmployeeExistsResponse>(
                                                    FormatUri(uri + "/exists/{EmployeeId}",
                                                              r));
                                            });
        }


        /// <summary>
        /// Removing and adding positions share the position sub-path and differ only in the final
        /// remove or add segment.
        /// </summary>
        public RemoveEmployeePositionsResponse Post(RemoveEmployeePositions request)
        {
            return MakeRequest(request, (uri, r) =>
                                            {

                                                return Post<RemoveEmployeePositionsResponse>(
                                                    uri + "/position/remove",
                                                    r);
                                            });
        }

        public AddEmployeePositionResponse Post(AddEmployeePosition request)
        {
            return MakeRequest(request, (uri, r) =>
                                            {

                                                return Post<AddEmployeePositionResponse>(
                                                    uri + "/position/add",
                                                    r);
                                            });
        }
    }
}
