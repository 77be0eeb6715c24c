/*
 * Works out what a system user may see and do by first resolving the user to a list of access
 * level ids, then querying one link repository per kind of entity for rows tied to those ids.
 * GetAccessLevelsIds is the shared first step. For a user who passes the LDAP check under the
 * current scheme, the ids come from the executing module node's permission rules matched against
 * the user's domain groups. Otherwise the ids are just the single access level of the local user
 * record. The Get methods return distinct linked ids. The Add methods extend only access levels
 * that already hold links of that kind.
 */
using Calvanex.Domain.Catalogue.Ldap;
using Calvanex.Domain.Catalogue.Security;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Domain.LearningCenter.Services;
using Calvanex.Ldap.Auth;
using JALNOTIX.Core.Data;
using JALNOTIX.Core;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calvanex.Ldap.Services
{
    public class SystemUserProhibitionService : ISystemUserProhibitionService
    {
        private readonly IUserRepository _userRepository;
        private readonly ILdapPermissionRulesRepository _ldapPermissionRulesRepository;
        private readonly ILdapAdminScopeUserGroupsProvider _ldapAdminScopeUserGroupsProvider;
        /// <summary>
        /// Not injected: the constructor builds it from the same user, permission rule, group
        /// provider and group repositories passed in here.
        /// </summary>
        private readonly ILdapSystemUserGroupService _ldapSystemUserGroupService;

        /// <summary>
        /// Each row ties an AccessLevelId to one profile, company, commission, study flow, group or
        /// forbidden report.
        /// </summary>
        private readonly IRepository<AccessLevelProfile, int> _accessLevelProfileRepo;
        private readonly IRepository<AccessLevelCompany, int> _accessLevelCompanyRepo;
        private readonly IRepository<AccessLevelCommission, int> _accessLevelCommissionRepo;
        private readonly IRepository<AccessLevelStudyFlow, int> _accessLevelStudyFlowRepo;
        private readonly IRepository<AccessLevelGroup, int> _accessLevelGroupRepo;
        private readonly IRepository<AccessLevelReport, int> _accessLevelReportRepo;
        private readonly IRepository<Group, int> _groupRepository;

        // The executing module's context (the node whose permission rules apply).
        private static IModuleContext Context => PContext.ExecutingModule.Context;

        public SystemUserProhibitionService(
            IUserRepository userRepository,
            ILdapPermissionRulesRepository ldapPermissionRulesRepository,
            ILdapAdminScopeUserGroupsProvider ldapAdminScopeUserGroupsProvider,
            IRepository<AccessLevelProfile, int> accessLevelProfileRepo,
            IRepository<AccessLevelCompany, int> accessLevelCompany,
            IRepository<AccessLevelCommission, int> accessLevelCommissionRepo,
            IRepository<AccessLevelStudyFlow, int> accessLevelStudyFlowRepo,
            IRepository<AccessLevelGroup, int> accessLevelGroupRepo,
            IRepository<AccessLevelReport, int> accessLevelReportRepo,
            IRepository<Group, int> groupRepository)
        {
            _userRepository = userRepository;
            _accessLevelProfileRepo = accessLevelProfileRepo;
            _accessLevelCompanyRepo = accessLevelCompany;
            _ldapPermissionRulesRepository = ldapPermissionRulesRepository;
            _ldapAdminScopeUserGroupsProvider = ldapAdminScopeUserGroupsProvider;
            _accessLevelCommissionRepo = accessLevelCommissionRepo;
            _accessLevelStudyFlowRepo = accessLevelStudyFlowRepo;
            _accessLevelGroupRepo = accessLevelGroupRepo;
            _accessLevelReportRepo = accessLevelReportRepo;
            _groupRepository = groupRepository;
            _ldapSystemUserGroupService = new LdapSystemUserGroupService(ldapPermissionRulesRepository, userRepository, ldapAdminScopeUserGroupsProvider, groupRepository);
        }

        /// <summary>
        /// Returns the distinct profile ids linked to any of the user's access levels, or an empty
        /// list if none are linked. For example, levels {3,7} with rows (3,P1), (7,P1), (7,P2) give
        /// [P1,P2].
        /// </summary>
        public ICollection<int> GetAllowedToSystemUserProfiles(string systemUser)
        {
            var accessLevelsIds = GetAccessLevelsIds(systemUser);

            return _accessLevelProfileRepo
                .Where(a => accessLevelsIds.Contains(a.AccessLevelId))
                .Select(a => a.Profile.Id)
                .Distinct()
                .ToList();
        }

        public ICollection<int> GetAllowedToSystemUserCompanies(string systemUser)
        {
            var accessLevelsIds = GetAccessLevelsIds(systemUser);

            return _accessLevelCompanyRepo
                .Where(a => accessLevelsIds.Contains(a.AccessLevelId))
                .Select(a => a.Company.Id)
                .Distinct()
                .ToList();
        }

        /// <summary>
        /// Distinct is applied to names, so two companies sharing a name appear once.
        /// </summary>
        public ICollection<string> GetAllowedToSystemUserCompaniesNames(string systemUser)
        {
            var accessLevelsIds = GetAccessLevelsIds(systemUser);

            return _accessLevelCompanyRepo
                .Where(a => accessLevelsIds.Contains(a.AccessLevelId))
                .Select(a => a.Company.Name)
                .Distinct()
                .ToList();
        }

        public ICollection<int> GetAllowedToSystemUserCommissions(string systemUser)
        {
            var accessLevelsIds = GetAccessLevelsIds(systemUser);

            return _accessLevelCommissionRepo
                .Where(a => accessLevelsIds.Contains(a.AccessLevelId))
                .Select(a => a.Commission.Id)
                .Distinct()
                .ToList();
        }

        public ICollection<Guid> GetAllowedToSystemUserStudyFlows(string systemUser)
        {
            var accessLevelsIds = GetAccessLevelsIds(systemUser);

            return _accessLevelStudyFlowRepo
                .Where(a => accessLevelsIds.Contains(a.AccessLevelId))
                .Select(a => a.StudyFlow.Id)
                .Distinct()
                .ToList();

        }

        /// <summary>
        /// Adds the profile only to access levels that already list at least one profile, and never
        /// duplicates an existing link. For example, if level 3 has P1 and level 7 has no profile
        /// rows, adding P2 saves (3,P2) only.
        /// </summary>
        public void AddProfileToAccessLevels(string systemUser, Profile profile)
        {
            var accessLevelIds = GetAccessLevelsIds(systemUser);
            foreach (var accessLevelId in accessLevelIds)
            {
                // An access level with no profile rows is left untouched.
                if (!_accessLevelProfileRepo.Any(a => a.AccessLevelId == accessLevelId))
                    continue;

                // Skips the save when this level already links a profile with the same id.
                if (!_accessLevelProfileRepo.Where(a => a.AccessLevelId == accessLevelId).Any(a => a.Profile.Id == profile.Id))
                    _accessLevelProfileRepo.Save(new AccessLevelProfile { AccessLevelId = accessLevelId, Profile = profile });
            }
        }

        public void AddCompanyToAccessLevels(string systemUser, Company company)
        {
            var accessLevelIds = GetAccessLevelsIds(systemUser);
            foreach (var accessLevelId in accessLevelIds)
            {
                if (!_accessLevelCompanyRepo.Any(a => a.AccessLevelId == accessLevelId))
                    continue;

                if (!_accessLevelCompanyRepo.Where(a => a.AccessLevelId == accessLevelId).Any(a => a.Company.Id == company.Id))
                    _accessLevelCompanyRepo.Save(new AccessLevelCompany { AccessLevelId = accessLevelId, Company = company });
            }
        }

        public void AddCompaniesToAccessLevels(string systemUser, ICollection<Company> companies)
        {
            var accessLevelIds = GetAccessLevelsIds(systemUser);
            foreach (var accessLevelId in accessLevelIds)
            {
                // The emptiness check repeats for each company but gives the same answer every
                // time, since saves only go to levels that already had rows.
                foreach (var company in companies)
                {
                    if (!_accessLevelCompanyRepo.Any(a => a.AccessLevelId == accessLevelId))
                        continue;

                    if (!_accessLevelCompanyRepo.Where(a => a.AccessLevelId == accessLevelId).Any(a => a.Company.Id == company.Id))
                        _accessLevelCompanyRepo.Save(new AccessLevelCompany { AccessLevelId = accessLevelId, Company = company });
                }
            }
        }

        public void AddCommissionToAccessLevels(string systemUser, Commission commission)
        {
            var accessLevelIds = GetAccessLevelsIds(systemUser);
            foreach (var accessLevelId in accessLevelIds)
            {
                if (!_accessLevelCommissionRepo.Any(a => a.AccessLevelId == accessLevelId))
                    continue;

                if (!_accessLevelCommissionRepo.Where(a => a.AccessLevelId == accessLevelId).Any(a => a.Commission.Id == commission.Id))
                    _accessLevelCommissionRepo.Save(new AccessLevelCommission { AccessLevelId = accessLevelId, Commission = commission });
            }
        }

        public void AddStudyFlowToAccessLevels(string systemUser, StudyFlow studyFlow)
        {
            var accessLevelIds = GetAccessLevelsIds(systemUser);
            foreach (var accessLevelId in accessLevelIds)
            {
                if (!_accessLevelStudyFlowRepo.Any(a => a.AccessLevelId == accessLevelId))
                    continue;

                if (!_accessLevelStudyFlowRepo.Where(a => a.AccessLevelId == accessLevelId).Any(a => a.StudyFlow.Id == studyFlow.Id))
                    _accessLevelStudyFlowRepo.Save(new AccessLevelStudyFlow { AccessLevelId = accessLevelId, StudyFlow = studyFlow });
            }
        }

        /// <summary>
        /// For an LDAP user, the answer is true if any matching permission's access level restricts
        /// company creation, and false if no permission matches. For a local user, it is the flag
        /// on that user's own access level. This repeats the branching of GetAccessLevelsIds
        /// because it needs the access level objects, not just their ids.
        /// </summary>
        public bool IsCompanyCreationRestrictedForUser(string systemUser)
        {
            if(_ldapSystemUserGroupService.IsValidLdapSystemUserWithCurrentScheme(systemUser))
            {
                var domainGroupsForUser = _ldapAdminScopeUserGroupsProvider.FetchUserGroups(systemUser);
                var permissions = _ldapPermissionRulesRepository.GetPermissions(Context.NodeData.Id, domainGroupsForUser);

                return permissions.Any(x => x.AccessLevel.CompanyCreationRestricted);
            }
            var sysUser = _userRepository.GetByLogin(systemUser, true);

            return sysUser.AccessLevel.CompanyCreationRestricted;
        }

        /// <summary>
        /// When the user has no allowed study flows, ids is returned unchanged. Otherwise,
        /// non-empty ids are intersected with the allowed set, and empty ids are replaced by the
        /// whole allowed set. For example, allowed {A,B} with ids {B,C} gives {B}, and with ids {}
        /// gives {A,B}.
        /// </summary>
        public ICollection<Guid> GetOnlyAssignedToUserStudyFlowIds(ICollection<Guid> ids, string systemUser)
        {
            ICollection<Guid> alowedStudyFlows = GetAllowedToSystemUserStudyFlows(systemUser);

            if (alowedStudyFlows != null && alowedStudyFlows.Any())
            {
                if (ids.Any())
                {
                    ids = ids
                        .Intersect(alowedStudyFlows)
                        .ToList();
                }
                else
                {
                    ids = alowedStudyFlows.ToList();
                }
            }

            return ids;
        }

        /// <summary>
        /// Requires study flows when study flows exists and all groups allowed for user
        /// </summary>
        public bool IsStudyFlowsRequiredByAccessLevel(string systemUser)
        {

            ICollection<Guid> allousedStudyflows = GetAllowedToSystemUserStudyFlows(systemUser);
            ICollection<int> allowedGroups = GetAllowedGroupsForSystemUser(systemUser);
            // Only active groups are counted. If a user's allowed groups include every active
            // group, they are treated as allowed all groups. With 5 active groups all among the
            // allowed, all are allowed.
            var activeGroupIds = _groupRepository.Where(g => g.IsActive).Select(g => g.Id).ToList();

            // True only when at least one study flow is linked to the user's access levels.
            var hasAllowedStudyflows = allousedStudyflows != null && allousedStudyflows.Count > 0;
            // An empty group list counts as all groups allowed. Allowed ids of inactive groups
            // have no effect: with active {1,2}, allowed {1,2,9} gives true, while allowed {1}
            // gives false.
            var allGroupsAllowed = allowedGroups == null || allowedGroups.Count == 0 || activeGroupIds.All(id => allowedGroups.Contains(id));

            return hasAllowedStudyflows && allGroupsAllowed;
        }

        /// <summary>
        /// Collects the forbidden report ids across all of the user's access levels. The HashSet
        /// drops a report forbidden by more than one level, so levels {3,7} both forbidding R yield
        /// one R.
        /// </summary>
        public ICollection<Guid> GetRestrictedReportsForUser(string systemUser)
        {
            var accessLevelsIds = GetAccessLevelsIds(systemUser);

            var restrictedReports = new HashSet<Guid>();

            foreach (AccessLevelReport accessLevelReport in _accessLevelReportRepo.Where(a => accessLevelsIds.Contains(a.AccessLevelId)))
            {
                restrictedReports.Add(accessLevelReport.ForbiddenReport);
            }

            return restrictedReports;
        }

        //private functions

        private ICollection<int> GetAllowedGroupsForSystemUser(string systemUser)
        {
            // Same pattern as the public Get methods, using the group links; this feeds
            // IsStudyFlowsRequiredByAccessLevel.
            var accessLevelsIds = GetAccessLevelsIds(systemUser);

            return _accessLevelGroupRepo
                .Where(a => accessLevelsIds.Contains(a.AccessLevelId))
                .Select(a => a.Group.Id)
                .Distinct()
                .ToList();
        }

        /// <summary>
        /// Every public method except IsCompanyCreationRestrictedForUser starts here, directly or
        /// through another method.
        /// </summary>
        private List<int> GetAccessLevelsIds(string systemUser)
        {
            if (_ldapSystemUserGroupService.IsValidLdapSystemUserWithCurrentScheme(systemUser))
            {
                var domainGroupsForUser = _ldapAdminScopeUserGroupsProvider.FetchUserGroups(systemUser);
                // Rules are filtered by the executing module's node id, so the same user can
                // resolve to different access levels in another module.
                var permissions = _ldapPermissionRulesRepository.GetPermissions(Context.NodeData.Id, domainGroupsForUser);
                // Ids are not deduplicated here. Several permissions may point to the same level,
                // but the Contains filters in callers are unaffected by repeats.
                return permissions
                    .Select(p => p.AccessLevel.Id)
                    .ToList();
            }
            // A local user always resolves to exactly one access level, the one on their user
            // record.
            return new List<int>() { _userRepository.GetByLogin(systemUser, true).AccessLevel.Id };
        }
    }
}
