/*
 * Defines the exam planner role from eight permission codes. TeacherMetaRole passes a new instance
 * of it to AddPermissionsOfRole.
 */
using Calvanex.Domain.Catalogue.I18N;

namespace Calvanex.Domain.Catalogue.Security.IntegratedRoles
{
    /// <summary>
    /// A built-in role for planning knowledge control: exam settings, profiles, groups, study flows and schedule moves.
    /// </summary>
    public class ExamPlannerRole : BaseRole
    {
        public const string RoleId = "ExamPlanner";

        /// <summary>
        /// Registration.Groups and StudyFlows are also listed by LearningCenterSpecialistRole, but
        /// StudyFlowsDelete appears only here. ScheduleMove and Profiles are shared with
        /// ResponsibleForTestingRole, and FinishProfiles with
        /// ResponsibleForProcessingTestResultsRole.
        /// </summary>
        public ExamPlannerRole()
            : base(
                Security.Permissions.ExamSettings,
                Security.Permissions.Profiles,
                Security.Permissions.Registration.Groups,
                Security.Permissions.Registration.StudyFlows,
                Security.Permissions.Registration.StudyFlowsDelete,
                Security.Permissions.KnowledgeControl.Profiles.ScheduleMove,
                Security.Permissions.KnowledgeControl.Profiles.FinishProfiles,
                Security.Permissions.Courses.CoursesTreeInfoOfProfile
                )
        {
            Id = RoleId;
        }

        public override string Title => I18N.Roles.ExamPlanner;
    }
}
