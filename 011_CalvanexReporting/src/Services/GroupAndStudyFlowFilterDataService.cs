/*
 * Combines a user's permitted group or study-flow ids with the ids a report filter requests,
 * producing the id list to filter by.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calvanex.Reporting.Services
{
    public static class GroupAndStudyFlowFilterDataService
    {
        public static ICollection<int> GetGroupIdsFilter(ICollection<int> allowedGroupIds, ICollection<int> groupIds, bool isRest)
        {
            bool isAnyAllowedGroups = allowedGroupIds != null && allowedGroupIds.Any();
            if (!isAnyAllowedGroups)
                return groupIds;
            else if (!groupIds.Any())
                return allowedGroupIds;

            // Example: requested {1,2} and allowed {2,3} give {2}.
            groupIds = groupIds.Intersect(allowedGroupIds).ToList();
            // With isRest, an empty intersection yields a list holding only 0 rather than an empty
            // list; otherwise it falls back to every allowed group.
            if (isRest)
                return groupIds.Any() ? groupIds : new List<int> { 0 };
            else
                return !groupIds.Any() ? allowedGroupIds : groupIds;
        }

        public static ICollection<Guid> GetStudyFlowIdsFilter(ICollection<int> allowedGroupIds, ICollection<Guid> allowedStudyFlowIds, ICollection<Guid> studyFlowIds, bool isRest)
        {
            bool isAnyAllowedGroups = allowedGroupIds != null && allowedGroupIds.Any();
            // Flow limits apply only when there are no allowed groups; with any allowed group,
            // requested flows return unchanged.
            if (isAnyAllowedGroups)
                return studyFlowIds;
            else if (!studyFlowIds.Any())
                return allowedStudyFlowIds;
            else if (allowedStudyFlowIds == null || !allowedStudyFlowIds.Any())
                return studyFlowIds;
            
            studyFlowIds = studyFlowIds.Intersect(allowedStudyFlowIds).ToList();
            // Mirrors the group case, with Guid.Empty in place of 0.
            if (isRest)
                return studyFlowIds.Any() ? studyFlowIds : new List<Guid> { Guid.Empty };
            else
                return !studyFlowIds.Any() ? allowedStudyFlowIds : studyFlowIds;
        }
    }
}
