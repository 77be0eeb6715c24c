/*
 * Typed client for the appointment service. The base class receives the base URI and the
 * "appointments" segment. Each Post overload passes its request to MakeRequest with a lambda that
 * adds an endpoint path to the uri it is given and posts the request, reading the matching
 * response type.
 */
using JALNOTIX.Core.ServiceStack.ServiceClient;
using Calvanex.Service.Contract.AppointmentService.GetAppointmentsProfiles;
using Calvanex.Service.Contract.AppointmentService.GetAllAppointmentsProfilesBunch;

namespace Calvanex.Integration.Client
{
  public class AppointmentProfileServiceClient : ServiceClientBase,
      IGetAppointmentsProfiles, IGetAllAppointmentsProfilesBunch
  {

    public AppointmentProfileServiceClient(string baseUri)
      : base(baseUri, "appointments")
    {
    }

    public GetAppointmentsProfilesResponse Post(GetAppointmentsProfiles request)
    {
      // The base URI and the path are joined by plain string concatenation, so the path begins
      // with its own slash.
      return MakeRequest(request, (uri, r) => Post<GetAppointmentsProfilesResponse>(uri + "/profiles", r));
    }

    public GetAllAppointmentsProfilesBunchResponse Post(GetAllAppointmentsProfilesBunch request)
    {
      return MakeRequest(request, (uri, r) => Post<GetAllAppointmentsProfilesBunchResponse>(uri + "/all-profiles-and-appointments-profiles", r));
    }
  }
}
