using Calvanex.Domain.Catalogue.I18N;

namespace Calvanex.Domain.Catalogue.Security.IntegratedRoles
{
    /// <summary>
    /// A built-in role for the node's settings: access levels, security event log, activation, user and personal data settings, data import, SMTP, monitoring service and proxy server settings, materials switching, server information and the node name.
    /// </summary>
    public class SystemManagerRole : BaseRole
    {
        public const string RoleId = "SystemManager";

        public SystemManagerRole()
            : base(
                Security.Permissions.Admin.AdminAccessLevels,
                Security.Permissions.Admin.ViewSecurityEventLog,
                Security.Permissions.Admin.Activation,
                Security.Permissions.Admin.UserSettings,
                Security.Permissions.Admin.ProcessingPersonalDataSettings,
                Security.Permissions.Admin.ImportData,
                Security.Permissions.Admin.SmtpSettings.ManageSmtpSettings,
                Security.Permissions.Admin.MonitoringServiceSettings.ManageMonitoringServiceSettings,
                Security.Permissions.Admin.ProxyServerSettings.ManageProxyServerSettings,
                Security.Permissions.Admin.Materials.Switch,
                Security.Permissions.Admin.ShowNodeName,
                Security.Permissions.About.Client,
                Security.Permissions.About.Server,
                Security.Permissions.ViewAndEditActivationCode
                )
        {
            Id = RoleId;
        }

        public override string Title => I18N.Roles.SystemManager;
    }
}
