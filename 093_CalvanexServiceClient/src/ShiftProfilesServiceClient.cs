/*
 * Calls the shift-profile endpoints under the knowledge-control/shift segment for four lookups: by
 * name, by position, a profile result by id, and a bulk lookup by names. Every lookup is a POST
 * made through MakeRequest, whose lambda appends the route for that request type and asks for the
 * matching typed response.
 */
using Calvanex.Service.Contract.KnowledgeControl.Shift;
using JALNOTIX.Core.ServiceStack.ServiceClient;


using ServiceStack.ServiceClient.Web;
namespace Calvanex.Service.Client
{
    public class ShiftProfilesServiceClient : ServiceClientBase,
                                              IShiftProfileByName,
                                              IShiftProfilesByPosition,
                                              IShiftProfileResultById,
                                              IBulkShiftProfilesByNames
    {
        public ShiftProfilesServiceClient(string baseUri)
            : base(baseUri, "knowledge-control/shift")
        {
        }

        public ShiftProfileByNameResponse Post(ShiftProfileByName request)
        {
            return MakeRequest(request, (uri, r) =>
                                            {

                                                // A single-name lookup goes to the profile route,
                                                // which is separate from the profiles-by-names route
                                                // used for bulk lookups.
                                                return Post<ShiftProfileByNameResponse>(
                                                    uri + "/profile",
                                                    r);
                                            });
        }

        public ShiftProfilesByPositionResponse Post(ShiftProfilesByPosition request)
        {
            return MakeRequest(request, (uri, r) =>
            {

                return Post<ShiftProfilesByPositionResponse>(
                    uri + "/position",
                    r);
            });
        }

        public ShiftProfileResultByIdResponse Post(ShiftProfileResultById request)
        {
            return MakeRequest(request, (uri, r) =>
            {

                // Posts to profile-result, a separate route from profile even though both begin
                // with the same text.
                return Post<ShiftProfileResultByIdResponse>(
                    uri + "/profile-result",
                    r);
            });
        }

        public BulkShiftProfilesByNamesResponse Post(BulkShiftProfilesByNames request)
        {
            // Written as an expression lambda, but it behaves the same as the block lambdas above.
            return MakeRequest(request, (uri, r) => Post<BulkShiftProfilesByNamesResponse>(uri + "/profiles-by-names", r));
        }
    }
}
