using Calvanex.Service.Contract.KnowledgeControl.Shift;
using JALNOTIX.Core.ServiceStack.ServiceClient;


using ServiceStack.ServiceClient.Web;
namespace Calvanex.Service.Client
{
    public class ShiftProfilesServiceClient : ServiceClientBase,
                                              IShiftProfileById,
                                              IShiftProfilesByPosition,
                                              IShiftProfileResultById
    {
        public ShiftProfilesServiceClient(string baseUri)
            : base(baseUri, "knowledge-control/shift")
        {
        }

        public ShiftProfileByIdResponse Post(ShiftProfileById request)
        {
            return MakeRequest(request, (uri, r) =>
                                            {

                                                return Post<ShiftProfileByIdResponse>(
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

                return Post<ShiftProfileResultByIdResponse>(
                    uri + "/profile-result",
                    r);
            });
        }
    }
}
