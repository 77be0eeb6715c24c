/*
 * Defines the results viewer role from nineteen permission codes. TeacherMetaRole passes a new
 * instance of it to AddPermissionsOfRole.
 */
using Calvanex.Domain.Catalogue.I18N;

namespace Calvanex.Domain.Catalogue.Security.IntegratedRoles
{
    /// <summary>
    /// A built-in role for reading results: course activity, protocols, monitoring and the archive.
    /// </summary>
    public class ResultsViewerRole : BaseRole
    {
        public const string RoleId = "ResultsViewer";

        /// <summary>
        /// Nearly all codes sit under KnowledgeControl. One comes from Courses and one from
        /// Briefings.Intro. The three StudyFlow entries are separate constants under Monitoring,
        /// CurrentActivity and Protocol, and each has to be listed on its own. ReadActivity and
        /// Monitoring.View are shared with ResponsibleForTestingRole, and ReadProtocol, ViewResults
        /// and ProfileArchive with ResponsibleForProcessingTestResultsRole.
        /// </summary>
        public ResultsViewerRole()
            : base(
                Security.Permissions.KnowledgeControl.Courses.ReadActivity,
                Security.Permissions.KnowledgeControl.Courses.ReadProtocol,
                Security.Permissions.KnowledgeControl.Courses.ReadV2,
                Security.Permissions.KnowledgeControl.Courses.ViewResults,
                Security.Permissions.KnowledgeControl.Monitoring.View,
                Security.Permissions.KnowledgeControl.Monitoring.ProfileArchive,
                Security.Permissions.KnowledgeControl.Monitoring.PrepareResults,
                Security.Permissions.KnowledgeControl.Monitoring.PreparationMonitoring,
                Security.Permissions.KnowledgeControl.Monitoring.StudyFlowsMonitoring,
                Security.Permissions.KnowledgeControl.Monitoring.KnowledgeControlReasonMonitoring,
                Security.Permissions.KnowledgeControl.Monitoring.StudyFlow,
                Security.Permissions.KnowledgeControl.Monitoring.CheckboxOnlyUnscheduledProfiles,
                Security.Permissions.KnowledgeControl.Monitoring.ProfileTags,
                Security.Permissions.KnowledgeControl.Monitoring.AppointmentTable,
                Security.Permissions.KnowledgeControl.Monitoring.CurrentActivity.StudyFlow,
                Security.Permissions.KnowledgeControl.Monitoring.CurrentActivity.ExamArea,
                Security.Permissions.KnowledgeControl.Monitoring.Protocol.StudyFlow,
                Security.Permissions.Courses.CoursesTreeInfoOfPreparationResult,
                Security.Permissions.Briefings.Intro.ViewResults
                )
        {
            Id = RoleId;
        }

        /// <summary>
        /// An expression-bodied property, so it reads I18N.Roles again on every access.
        /// </summary>
        public override string Title => I18N.Roles.ResultsViewer;
    }
}
