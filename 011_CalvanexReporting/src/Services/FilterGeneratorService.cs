/*
 * Builds the profile-result filter from an OrlModel's profiles protocol model. Three id lists are
 * parsed from delimited strings, and each is narrowed by FilterDataService against the ids the
 * user is allowed. The other criteria are copied across unchanged, and HasPreliminaryExam is
 * derived from ProfileType. With isRest false, an empty intersection widens to the full allowed
 * list rather than to a sentinel id.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Calvanex.Domain.Exam;
using Calvanex.Domain.Exam.NHibernate.Repositories.Implementations;
using Calvanex.Reporting.Orl;

namespace Calvanex.Reporting.Services
{
  public static class FilterGeneratorService
  {
    public static DisconnectedProfileResultSchemaFilter GenerateProfileResultSchemaFilter([NotNull] OrlModel orlModel)
    {
      // Group ids arrive split by '_' with empty pieces dropped, so "3__7" gives [3, 7]. A
      // non-numeric piece makes int.Parse throw FormatException.
      var groupIds = FilterDataService
                    .GetIntersectedIds(orlModel.GroupIdsForUser, 
                      !string.IsNullOrEmpty(orlModel.ProfilesProtocolModel?.GroupIdsString) 
                        ? orlModel.ProfilesProtocolModel.GroupIdsString.Split(new[] {'_'}, System.StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList()
                        : new List<int>(), 
                      isRest: false)
                   .ToList();

      // Study flows are split on the "#*#" token and parsed with Guid.Parse. Because
      // GroupIdsForUser is passed too, a user with group rights keeps the requested flows
      // unintersected.
      var studyFlowIds = FilterDataService
                        .GetIntersectedIds(
                          orlModel.GroupIdsForUser, orlModel.StudyFlowIdsForUser,
                          !string.IsNullOrEmpty(orlModel.ProfilesProtocolModel?.StudyFlowIdString) 
                            ? orlModel.ProfilesProtocolModel.StudyFlowIdString.Split(new[] {"#*#"}, System.StringSplitOptions.RemoveEmptyEntries).Select(System.Guid.Parse).ToList() 
                            : new List<System.Guid>(), 
                          isRest: false)
                        .ToList();

      // Profile ids are comma-separated and checked against ProfileIdsForUser, so "4,9" with
      // allowed {9} gives [9].
      var profileIds = FilterDataService
                      .GetIntersectedIds(orlModel.ProfileIdsForUser,
                        !string.IsNullOrEmpty(orlModel.ProfilesProtocolModel.ProfileIds)
                          ? orlModel.ProfilesProtocolModel.ProfileIds.Split(new[] {','}, System.StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList()
                          : new List<int>(),
                        isRest: false)
                      .ToList();

      // Apart from the three narrowed id lists and the proctoring status, every field is copied
      // straight from ProfilesProtocolModel.
      var filter = new DisconnectedProfileResultSchemaFilter
      {
        ProfileNames = orlModel.ProfilesProtocolModel.ProfileNames,
        ProfileIds = profileIds,
        EmployeeFullName = orlModel.ProfilesProtocolModel.EmployeeFullName,
        DateBegin = orlModel.ProfilesProtocolModel.DateBegin,
        DateEnd = orlModel.ProfilesProtocolModel.DateEnd,
        ProfileTags = orlModel.ProfilesProtocolModel.ProfileTags,
        ProtocolNumber = orlModel.ProfilesProtocolModel.ProtocolNumbers,
        ShowEmployeeWithoutGroup = orlModel.ProfilesProtocolModel.ShowEmployeeWithoutGroup,
        ProfileType = orlModel.ProfilesProtocolModel.ProfileType,
        RangeBegin = orlModel.ProfilesProtocolModel.RangeBegin,
        RangeEnd = orlModel.ProfilesProtocolModel.RangeEnd,
        GroupIds = groupIds,
        StudyFlowIds = studyFlowIds,
        ShowAttemptsExceeded = orlModel.ProfilesProtocolModel.ShowAttemptsExceeded,
        SortColumn = orlModel.ProfilesProtocolModel.SortColumn,
        SortAsc = orlModel.ProfilesProtocolModel.SortAsc,
        SnilsValue = orlModel.ProfilesProtocolModel.SnilsValue,
        IsPassed = orlModel.ProfilesProtocolModel.IsPassed,
        ProctoringStatusType = ProctoringStatusCastService.CastFromString(orlModel.ProfilesProtocolModel.ProctoringStatusTypes),
        WithoutProtocolNumber = orlModel.ProfilesProtocolModel.WithoutProtocolNumber,
        WithoutProtocolFile = orlModel.ProfilesProtocolModel.WithoutProtocolFile
      };

      // Preliminary sets true, Primary sets false, and any other profile type leaves
      // HasPreliminaryExam null.
      switch (orlModel.ProfilesProtocolModel.ProfileType)
      {
        case Domain.LearningCenter.Reporting.ProfileType.Preliminary:
          filter.HasPreliminaryExam = true;
          break;
        case Domain.LearningCenter.Reporting.ProfileType.Primary:
          filter.HasPreliminaryExam = false;
          break;
        default:
          filter.HasPreliminaryExam = null;
          break;
      }

      return filter;
    }
  }
}
