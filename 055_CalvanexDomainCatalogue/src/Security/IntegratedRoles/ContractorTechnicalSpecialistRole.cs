/*
 * A built-in role that grants a fixed list of permission codes, mostly registration,
 * knowledge-control viewing and report-template codes, through the BaseRole constructor. It sets
 * Id to RoleId so RolesCatalogue, which keys roles by Role.Id, stores it under that string, and
 * its Title comes from the localized Roles resources.
 */
using Calvanex.Domain.Catalogue.I18N;
using Calvanex.Domain.Catalogue;

namespace Calvanex.Domain.Catalogue.Security.IntegratedRoles
{
    public class ContractorTechnicalSpecialistRole : BaseRole
    {
        /// <summary>
        /// This is the key under which RolesCatalogue stores the role and the id that
        /// IntegratedRolesProvider.GetById accepts, so changing it changes how stored role ids
        /// resolve.
        /// </summary>
        public const string RoleId = "ContractorTechnicalSpecialist";

        public ContractorTechnicalSpecialistRole()
            : base(
                Security.Permissions.Registration.Employees,
                Security.Permissions.Registration.DeleteEmployees,
                Security.Permissions.Registration.Placements,
                Security.Permissions.Registration.Positions,
                Security.Permissions.KnowledgeControl.Monitoring.View,
                Security.Permissions.KnowledgeControl.Courses.ReadActivity,
                Security.Permissions.KnowledgeControl.Courses.ReadProtocol,
                Security.Permissions.KnowledgeControl.Profiles.ScheduleMove,
                Security.Permissions.Reports.ManageProtocolReportTemplates,
                Security.Permissions.Reports.ManageProtocolTemplates,
                Security.Permissions.Reports.MonitoringReportTemplates,
                Security.Permissions.Reports.ManageProfilesReportTemplates
                )
        {
            // Id is set after the base constructor has run. RolesCatalogue.Add reads Id
            // immediately after construction, so it must be set here and not later.
            Id = RoleId;
        }

        public override string Title => I18N.Roles.ContractorTechnicalSpecialist;
    }
}
