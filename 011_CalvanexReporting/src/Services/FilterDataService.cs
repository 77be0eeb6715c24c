/*
 * Narrows requested group or study-flow ids to those the user may see, with fallbacks when the
 * request or the intersection is empty.
 */
using System.Collections.Generic;
using System.Linq;

namespace Calvanex.Reporting.Services
{
  /// <summary>
  /// Возвращает пересчетенный списки фильтра, в зависимости от назначения пользователю. Example: PaperFilterController
  /// </summary>
  public static class FilterDataService
  {
    /// <summary>
    /// With no allowed ids, the request is returned as is. An empty request returns the allowed
    /// ids. Example with allowed {1,2,3}: request {2,5} gives {2}, while request {5} gives {1,2,3},
    /// or {0} when isRest.
    /// </summary>
    public static ICollection<int> GetIntersectedIds(
      ICollection<int> allowedGroupIds,
      ICollection<int> groupIds,
      bool isRest = false)
    {
      bool hasRights = allowedGroupIds != null && allowedGroupIds.Any();

      if (!hasRights)
        return groupIds;

      if (!groupIds.Any())
        return allowedGroupIds;

      groupIds = groupIds.Intersect(allowedGroupIds).ToList();

      if (isRest)
      {
        return groupIds.Any()
          ? groupIds
          : new List<int> { 0 };
      }

      return groupIds.Any()
          ? groupIds
          : allowedGroupIds;
    }

    /// <summary>
    /// When the user has any group ids, the requested flows are returned unintersected. Otherwise
    /// the same rules as for groups apply, with Guid.Empty as the isRest fallback.
    /// </summary>
    public static ICollection<System.Guid> GetIntersectedIds(
      ICollection<int> allowedGroupIds,
      ICollection<System.Guid> allowedStudyFlowIds,
      ICollection<System.Guid> studyFlowIds,
      bool isRest)
    {
      bool isGroupIdsNotEmpty = allowedGroupIds != null && allowedGroupIds.Any();

      if (isGroupIdsNotEmpty)
        return studyFlowIds;

      if (!studyFlowIds.Any())
        return allowedStudyFlowIds;

      if (allowedStudyFlowIds == null || !allowedStudyFlowIds.Any())
        return studyFlowIds;

      studyFlowIds = studyFlowIds.Intersect(allowedStudyFlowIds).ToList();

      if (isRest)
      {
        return studyFlowIds.Any()
          ? studyFlowIds
          : new List<System.Guid> { System.Guid.Empty };
      }

      return studyFlowIds.Any()
          ? studyFlowIds
          : allowedStudyFlowIds;
    }
  }
}
