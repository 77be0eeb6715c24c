/*
 * Defines the reports editor role from thirteen permission codes, all but one under Reports.
 * TeacherMetaRole passes a new instance of it to AddPermissionsOfRole.
 */
using Calvanex.Domain.Catalogue.I18N;

namespace Calvanex.Domain.Catalogue.Security.IntegratedRoles
{
    /// <summary>
    /// A built-in role for every kind of report and protocol template.
    /// </summary>
    public class ReportsEditorRole : BaseRole
    {
        public const string RoleId = "ReportsEditor";

        /// <summary>
        /// ManageProtocolTemplates and ManageProtocolReportTemplates are also listed by
        /// ResponsibleForProcessingTestResultsRole. Removing a code here therefore does not take it
        /// from users who hold that role. The set compares codes without case, so a second constant
        /// with the same code, differing only in case, would add nothing.
        /// </summary>
        public ReportsEditorRole()
            : base(
                Security.Permissions.Reports.ManageProfilesReportTemplates,
                Security.Permissions.Reports.MonitoringReportTemplates,
                Security.Permissions.Reports.ManageProtocolTemplates,
                Security.Permissions.Reports.ManageProtocolReportTemplates,
                Security.Permissions.Reports.ManageReportTemplates,
                Security.Permissions.Reports.ManageProfilesProtocolTemplates,
                Security.Permissions.Reports.ManageProfileArchiveTemplates,
                Security.Permissions.Reports.ManageProtocolTemplatesEA,
                Security.Permissions.Reports.ManagePrepareResultsTemplates,
                Security.Permissions.Reports.ManagePreparationMonitoringTemplates,
                Security.Permissions.Reports.ManageStudyFlowsTemplates,
                Security.Permissions.Reports.ManageBriefingJournalTemplates,
                Security.Permissions.Reports.ShowRefReportTemplates
                )
        {
            Id = RoleId;
        }

        public override string Title => I18N.Roles.ReportsEditor;
    }
}
