using Calvanex.Domain.Catalogue.I18N;
using Calvanex.Domain.Catalogue;

namespace Calvanex.Domain.Catalogue.Security.IntegratedRoles
{
    /// <summary>
    /// A built-in role whose permissions cover employee registration, monitoring view, course
    /// activity and protocol reading, schedule moves, and protocol and monitoring report templates.
    /// </summary>
    public class ContractorTechnicalSpecialistRole : BaseRole
    {
        public const string RoleId = "ContractorTechnicalSpecialist";

        public ContractorTechnicalSpecialistRole()
            : base(
                Permissions.Registration.Employees,
                Permissions.Registration.DeleteEmployees,
                Permissions.Registration.Placements,
                Permissions.Registration.Positions,
                Permissions.KnowledgeControl.Monitoring.View,
                Permissions.KnowledgeControl.Courses.ReadActivity,
                Permissions.KnowledgeControl.Courses.ReadProtocol,
                Permissions.KnowledgeControl.Profiles.ScheduleMove,
                Permissions.Reports.ManageProtocolReportTemplates,
                Permissions.Reports.ManageProtocolTemplates,
                Permissions.Reports.MonitoringReportTemplates,
                Permissions.Reports.ManageProfilesReportTemplates
                )
        {
            // Id is set after the base constructor runs. RolesCatalogue reads it only after
            // construction, when the role is registered under this key.
            Id = RoleId;
        }

        /// <summary>
        /// The localized title comes from the I18N.Roles resource.
        /// </summary>
        public override string Title => I18N.Roles.ContractorTechnicalSpecialist;
    }
}
