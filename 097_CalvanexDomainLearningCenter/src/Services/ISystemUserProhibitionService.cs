using System;
using System.Collections.Generic;
using Calvanex.Domain.LearningCenter.Entities;

namespace Calvanex.Domain.LearningCenter.Services
{
    /// <summary>
    /// What a system user's access levels allow: the profiles, companies, commissions and study
    /// flows they see, the reports they may not open; and adding new items to their levels.
    /// </summary>
    public interface ISystemUserProhibitionService
    {
        ICollection<int> GetAllowedToSystemUserProfiles(string systemUser);

        ICollection<int> GetAllowedToSystemUserCompanies(string systemUser);

        ICollection<string> GetAllowedToSystemUserCompaniesNames(string systemUser);

        ICollection<int> GetAllowedToSystemUserCommissions(string systemUser);

        ICollection<Guid> GetAllowedToSystemUserStudyFlows(string systemUser);

        void AddProfileToAccessLevels(string systemUser, Profile profile);

        void AddCompanyToAccessLevels(string systemUser, Company company);

        void AddCompaniesToAccessLevels(string systemUser, ICollection<Company> companies);

        void AddCommissionToAccessLevels(string systemUser, Commission commission);

        void AddStudyFlowToAccessLevels(string systemUser, StudyFlow studyFlow);

        bool IsCompanyCreationRestrictedForUser(string systemUser);

        ICollection<Guid> GetOnlyAssignedToUserStudyFlowIds(ICollection<Guid> ids, string systemUser);

        bool IsStudyFlowsRequiredByAccessLevel(string systemUser);

        ICollection<Guid> GetRestrictedReportsForUser(string systemUser);
    }
}
