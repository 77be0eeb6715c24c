/*
 * Security event codes grouped by hundreds: 1xx service start and stop, 2xx login and logout of
 * system management, 3xx creating and changing system users and LDAP roles, 4xx deleting them, 5xx
 * failed authentication and denied access, 6xx personal card deletion. Within each group the LDAP
 * role code sits 10 above its system user counterpart, for example CreateNewSystemUser at 300 and
 * CreateNewLdapRole at 310. Each display name comes from the SecurityEventLog resources under the
 * key given in its Display attribute.
 */
using System.ComponentModel.DataAnnotations;
using Calvanex.Domain.Catalogue.I18N;

namespace Calvanex.Domain.Catalogue
{
    public enum SecurityEventType
    {
        [Display(Name = "ServiceStart", ResourceType = typeof(SecurityEventLog))]
        ServiceStart = 100,

        [Display(Name = "ServiceStop", ResourceType = typeof(SecurityEventLog))]
        ServiceStop = 110,

        [Display(Name = "LoginToSystemManagement", ResourceType = typeof(SecurityEventLog))]
        LoginToSystemManagement = 200,

        [Display(Name = "LogoutOfTheSystemManagement", ResourceType = typeof(SecurityEventLog))]
        LogoutOfTheSystemManagement = 210,

        [Display(Name = "CreateNewSystemUser", ResourceType = typeof(SecurityEventLog))]
        CreateNewSystemUser = 300,

        [Display(Name = "CreateNewLdapRole", ResourceType = typeof(SecurityEventLog))]
        CreateNewLdapRole = 310,

        [Display(Name = "ChangeSystemUserData", ResourceType = typeof(SecurityEventLog))]
        ChangeSystemUserData = 350,

        [Display(Name = "ChangeLDAPRole", ResourceType = typeof(SecurityEventLog))]
        ChangeLDAPRole = 360,

        [Display(Name = "SystemUserDeleted", ResourceType = typeof(SecurityEventLog))]
        SystemUserDeleted = 400,

        [Display(Name = "DeleteLdapRole", ResourceType = typeof(SecurityEventLog))]
        DeleteLdapRole = 410,

        /// <summary>
        /// AuthenticationFailed and MultipleInvalidInputPassword have the same names as the two
        /// event parameters of ISecurityEventRepository.CheckInvalidPasswordCount.
        /// </summary>
        [Display(Name = "AuthenticationFailed", ResourceType = typeof(SecurityEventLog))]
        AuthenticationFailed = 500,

        [Display(Name = "AccessDenied", ResourceType = typeof(SecurityEventLog))]
        AccessDenied = 510,

        [Display(Name = "MultipleInvalidInputPassword", ResourceType = typeof(SecurityEventLog))]
        MultipleInvalidInputPassword = 520,

        [Display(Name = "DeleteEmployeePersonalCard", ResourceType = typeof(SecurityEventLog))]
        DeleteEmployeePersonalCard = 600
    }
}
