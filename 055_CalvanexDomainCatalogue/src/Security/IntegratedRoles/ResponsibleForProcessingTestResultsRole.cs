/*
 * Defines the test results processing role from eight permission codes. No meta role shown passes
 * it to AddPermissionsOfRole.
 */
using Calvanex.Domain.Catalogue.I18N;

namespace Calvanex.Domain.Catalogue.Security.IntegratedRoles
{
    /// <summary>
    /// A built-in role for processing the test results: protocols, results, the archive and their templates.
    /// </summary>
    public class ResponsibleForProcessingTestResultsRole : BaseRole
    {
        public const string RoleId = "ResponsibleForProcessingTestResults";

        /// <summary>
        /// Each code is also listed by a role that TeacherMetaRole passes to AddPermissionsOfRole.
        /// The first four appear in ResultsViewerRole, ProtocolNumerators in ResultsEditorRole,
        /// FinishProfiles in ExamPlannerRole, and the two template codes in ReportsEditorRole.
        /// </summary>
        public ResponsibleForProcessingTestResultsRole()
            : base(
                Security.Permissions.KnowledgeControl.Courses.ReadProtocol,
                Security.Permissions.KnowledgeControl.Courses.ViewResults,
                Security.Permissions.KnowledgeControl.Monitoring.View,
                Security.Permissions.KnowledgeControl.Monitoring.ProfileArchive,
                Security.Permissions.KnowledgeControl.Monitoring.ProtocolNumerators,
                Security.Permissions.KnowledgeControl.Profiles.FinishProfiles,
                Security.Permissions.Reports.ManageProtocolTemplates,
                Security.Permissions.Reports.ManageProtocolReportTemplates
                )
        {
            Id = RoleId;
        }

        public override string Title => I18N.Roles.ResponsibleForProcessingTestResults;
    }
}
