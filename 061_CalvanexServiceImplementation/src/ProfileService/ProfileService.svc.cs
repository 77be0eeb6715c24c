/*
 * Looks up learning-center profiles. One service maps requested profile names to their ids in a
 * single query. The other builds a profile query filtered by name substring, tags, an injected
 * exclusion list and course materials, and offers a capped list of tag suggestions. Each method
 * opens its own unit of work and calls ToList before that unit of work is disposed, so callers get
 * loaded lists rather than live queries.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Domain.LearningCenter.Interfaces;
using Calvanex.Service.Contract.ProfileService;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Extensions;
using JALNOTIX.Core.ServiceStack.Service;

namespace Calvanex.Service.Implementation.ProfileService
{
    internal class ProfileService : DataServiceBase, IMapBriefingProfilesNamesByEnterpriseIds
    {
        public ProfileService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory) : base(unitOfWorkFactory, repositoryFactory) {}

        public MapBriefingProfilesNamesByEnterpriseIdsResponse Post(MapBriefingProfilesNamesByEnterpriseIds request)
        {
            using (UnitOfWork.Create())
            {
                var profileRepository = Repository.Of<Profile>();
                // Requested names with no matching profile produce no entry, and several profiles
                // sharing a name produce one entry each, so the result need not line up one-to-one
                // with the request.
                var list = profileRepository
                    .Where(p => request.ProfilesNames.Contains(p.Name)).Select(
                        e => new MapBriefingProfilesNamesByEnterpriseIdsDto
                        {
                            ProfileName = e.Name,
                            EnterpriseProfileId = e.Id
                        }).ToList();

                return new MapBriefingProfilesNamesByEnterpriseIdsResponse { ProfilesNamesByIds = list };
            }
        }
    }

    public class ProfileTableService : DataServiceBase, IProfileTableService
    {
        IReadOnlyDisconnectedEntityRepository<int> _repo;

        public ProfileTableService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory, IReadOnlyDisconnectedEntityRepository<int> repo) : base(unitOfWorkFactory, repositoryFactory)
        {
            _repo = repo;
        }

        public IEnumerable<Profile> GetProfiles(string profileName, string profileTag, bool includeEmptyProfiles = true, ICollection<System.Guid> materialQuestionnaire = null)
        {
            using (UnitOfWork.Create())
            {
                var repo = RepositoryFactory.CreateFor<Profile, int>();
                var query = repo.AsQueryable();

                // Both sides are trimmed and lowercased, so a filter of " Sup " matches a profile
                // named "Support Team".
                if (!string.IsNullOrEmpty(profileName))
                    query = query.Where(e => e.Name.ToLower().Trim().Contains(profileName.ToLower().Trim()));

                if (!string.IsNullOrEmpty(profileTag))
                {
                    var tags = profileTag
                        .Split(StringSplitOptions.RemoveEmptyEntries, Profile.ProfileTagsSeparator)
                        .Select(e => e.Trim())
                        .ToList();

                    // Splitting the stored tags cannot run in the database, so every candidate
                    // profile's tags are loaded into memory here. Requested and stored tags are
                    // both trimmed, and the match is exact and case-sensitive.
                    var tagKeys = query
                        .Select(e => new { tagKays = (e.Tags ?? string.Empty).Split(StringSplitOptions.RemoveEmptyEntries, Profile.ProfileTagsSeparator), pId = e.Id })
                        .ToList()
                        .SelectMany(o => o.tagKays.Select(s => new { Key = s.Trim(), Value = o.pId }))
                        .GroupBy(o => o.Key)
                        .Where(g => tags.Contains(g.Key))
                        .ToArray();

                    // Ids are unioned across all matched tag groups, so a profile carrying any
                    // requested tag qualifies: with tags a and b requested, profile 1 tagged a and
                    // profile 2 tagged b are both kept. When no tag matches, the empty array makes
                    // the filter return nothing rather than dropping the tag condition.
                    var profileIds = tagKeys.Any() ?
                        tagKeys.Select(g => new HashSet<int>(g.Select(e => e.Value))).Aggregate((first, next) => { first.UnionWith(next); return first; }).ToArray() :
                        new int[]{};

                    query = query.Where(e => profileIds.Contains(e.Id));
                }

                // When empty profiles are not wanted, every id returned by the injected repository
                // is excluded from the query.
                if (!includeEmptyProfiles)
                {
                    var profilesWithoutCourses = _repo.GetAll();
                    query = query.Where(e => !profilesWithoutCourses.Contains(e.Id));
                }

                // A profile is kept only when at least one of its courses uses a material outside
                // the given set, so a profile with no courses is dropped by this filter.
                if (materialQuestionnaire != null && materialQuestionnaire.Any())
                {
                    query = query.Where(e => e.Courses.Any(c => !materialQuestionnaire.Contains(c.MaterialId)));
                }

                return query.Select(e => e).ToList();
            }
        }

        public IEnumerable<object> LookupProfileTags(string filter, string selectedItems)
        {
            using (UnitOfWork.Create())
            {
                // A null filter throws here. The database only deduplicates the raw tag strings.
                // Splitting, trimming, case-insensitive substring matching, removal of
                // already-selected tags, sorting and the cap of 20 all happen in memory. Except
                // compares case-sensitively, so a selected "Safety" does not hide a stored
                // "safety".
                filter = filter.Trim().ToLower();
                var tagsSeparator = Profile.ProfileTagsSeparator;
                var selectedTags = selectedItems.Split(StringSplitOptions.RemoveEmptyEntries, tagsSeparator).Select(e => e.Trim()).ToList();
                return RepositoryFactory.CreateFor<Profile, int>()
                    .Select(e => e.Tags)
                    .Where(e => e != null && e.Trim() != string.Empty)
                    .Distinct()
                    .AsEnumerable()
                    .SelectMany(e => e.Split(StringSplitOptions.RemoveEmptyEntries, tagsSeparator).Select(t => t.Trim()).Where(c => c.ToLower().Contains(filter)))
                    .Distinct()
                    .Except(selectedTags)
                    .OrderBy(e => e.ToLower())
                    .Take(20)
                    .Select(p => new {Key = p, Value = p})
                    .ToList();
            }
        }

        /// <summary>
        /// Produces the same Key/Value shape as the tag lookup, with the profile id as key and its
        /// name as value.
        /// </summary>
        public object MapToDto(Profile profile)
        {
            return new {Key = profile.Id, Value = profile.Name};
        }
    }
    
}
