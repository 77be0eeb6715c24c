/*
 * Typed client for the profile service, built on the base class with the "profiles" segment. Its
 * single Post passes a request to MakeRequest, which posts it to the profile-name mapping endpoint
 * and reads the matching response type.
 */
using Calvanex.Service.Contract.ProfileService;
using JALNOTIX.Core.ServiceStack.ServiceClient;

namespace Calvanex.Integration.Client
{
  public class ProfileServiceClient : ServiceClientBase,
      IMapBriefingProfilesNamesByEnterpriseIds
  {
    public ProfileServiceClient(string baseUri) : base(baseUri, "profiles")
    {
    }

    public MapBriefingProfilesNamesByEnterpriseIdsResponse Post(MapBriefingProfilesNamesByEnterpriseIds request)
    {
      return MakeRequest(request, (uri, r) => Post<MapBriefingProfilesNamesByEnterpriseIdsResponse>(uri + "/map-profiles-names-by-ids", r));
    }
  }
}
