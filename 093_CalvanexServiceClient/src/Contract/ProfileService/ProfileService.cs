/*
 * Contracts for looking up profiles. One request maps a collection of profile names to their
 * enterprise ids. A service for the profile table lists profiles by name and tag, looks up tags
 * and turns a profile into a DTO.
 */
using System;
using System.Collections.Generic;
using Calvanex.Domain.LearningCenter.Entities;

namespace Calvanex.Service.Contract.ProfileService
{
    /// <summary>
    /// POST api/profiles/map-profiles-names-by-ids: the ids of the profiles with the given names
    /// (061 ProfileService, 057 ProfileServiceClient).
    /// </summary>
    public interface IMapBriefingProfilesNamesByEnterpriseIds
    {
        MapBriefingProfilesNamesByEnterpriseIdsResponse Post(MapBriefingProfilesNamesByEnterpriseIds request);
    }

    public class MapBriefingProfilesNamesByEnterpriseIds
    {
        public ICollection<string> ProfilesNames { get; set; }
    }

    public class MapBriefingProfilesNamesByEnterpriseIdsResponse
    {
        public ICollection<MapBriefingProfilesNamesByEnterpriseIdsDto> ProfilesNamesByIds { get; set; }
    }

    public class MapBriefingProfilesNamesByEnterpriseIdsDto
    {
        public string ProfileName { get; set; }

        public int EnterpriseProfileId { get; set; }
    }

    /// <summary>
    /// Profile lookups of the profile table (061 ProfileTableService).
    /// </summary>
    public interface IProfileTableService
    {
        /// <summary>
        /// Profile here is the learning-center entity. By default empty profiles are included and
        /// materialQuestionnaire is null.
        /// </summary>
        IEnumerable<Profile> GetProfiles(string profileName, string profileTag, bool includeEmptyProfiles = true, ICollection<Guid> materialQuestionnaire = null);

        IEnumerable<object> LookupProfileTags(string filter, string selectedItems);

        object MapToDto(Profile profile);
    }
}
