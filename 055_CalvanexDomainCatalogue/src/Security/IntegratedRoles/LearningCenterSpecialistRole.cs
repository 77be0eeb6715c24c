/*
 * Defines the learning center specialist role from 21 permission codes. TeacherMetaRole passes a
 * new instance of it to AddPermissionsOfRole. BaseRole keeps the codes in a case-insensitive set,
 * so two constants that held the same code would be stored once.
 */
using Calvanex.Domain.Catalogue.I18N;

namespace Calvanex.Domain.Catalogue.Security.IntegratedRoles
{
    /// <summary>
    /// A built-in role for the registration of the learning center: commissions, companies, employees, groups, positions, placements, study flows and their transfers.
    /// </summary>
    public class LearningCenterSpecialistRole : BaseRole
    {
        public const string RoleId = "LearningCenterSpecialist";

        /// <summary>
        /// Most codes sit under Registration. The last two sit under Briefings.Intro. Display and
        /// Edit codes for the same employee page field are separate entries, so each has to be
        /// listed on its own. Registration.Employees is also given by ResponsibleForTestingRole.
        /// Unlike ExamPlannerRole, this list has no StudyFlowsDelete.
        /// </summary>
        public LearningCenterSpecialistRole()
            : base(
                Security.Permissions.Registration.Commissions,
                Security.Permissions.Registration.Companies,
                Security.Permissions.Registration.Employees,
                Security.Permissions.Registration.Groups,
                Security.Permissions.Registration.Positions,
                Security.Permissions.Registration.Placements,
                Security.Permissions.Registration.StudyFlows,
                Security.Permissions.Registration.LdapOperations,
                Security.Permissions.Registration.TransferEmployees,
                Security.Permissions.Registration.DeleteEmployees,
                Security.Permissions.Registration.Print,
                Security.Permissions.Registration.StudyFlowsInEmployeePage,
                Security.Permissions.Registration.DisplayKnowledgeControlReasonInEmployeePage,
                Security.Permissions.Registration.EditKnowledgeControlReasonInEmployeePage,
                Security.Permissions.Registration.TransferProfilesInEmployeeEdit,
                Security.Permissions.Registration.AuthSchemesFilter,
                Security.Permissions.Registration.EditVerifiedEmployees,
                Security.Permissions.Registration.DisplayInheritIndirectProfilesInEmployeeEdit,
                Security.Permissions.Registration.EditInheritIndirectProfilesInEmployeeEdit,
                Security.Permissions.Briefings.Intro.Manage,
                Security.Permissions.Briefings.Intro.CoursesTreeInfoOfBriefingIntroMaterials
                )
        {
            // Runs in the constructor body, after the base constructor has already stored the
            // codes.
            Id = RoleId;
        }

        public override string Title => I18N.Roles.LearningCenterSpecialist;
    }
}
