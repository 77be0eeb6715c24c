using Calvanex.Domain.Catalogue.I18N;

namespace Calvanex.Domain.Catalogue.Security.IntegratedRoles
{
    /// <summary>
    /// A built-in role for running the testing: employees, profiles, schedule moves and the monitoring view.
    /// </summary>
    public class ResponsibleForTestingRole : BaseRole
    {
        public const string RoleId = "ResponsibleForTesting";

        public ResponsibleForTestingRole()
            : base(
                Security.Permissions.Registration.Employees,
                Security.Permissions.Profiles,
                Security.Permissions.KnowledgeControl.Profiles.ScheduleMove,
                Security.Permissions.KnowledgeControl.Monitoring.View,
                Security.Permissions.KnowledgeControl.Courses.ReadActivity
                )
        {
            Id = RoleId;
        }

        public override string Title => I18N.Roles.ResponsibleForTesting;
    }
}
