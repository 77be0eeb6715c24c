/*
 * Plain property bag with no logic; its lists are SelectListItem sequences for MVC drop-downs,
 * filled by the caller before the view renders.
 */
using System.Collections.Generic;
using System.Web.Mvc;

namespace Calvanex.ServerManagement.ViewModels
{
    /// <summary>
    /// The authentication settings: the LDAP schemes of system users and employees and the choices of the user and rule forms.
    /// </summary>
    public class AuthSettingsViewModel
    {
        public IEnumerable<SelectListItem> AllSchemes { get; set; }

        public bool CanChangeAuthMethod { get; set; }

        public bool CanChangeLdapPermissionRules { get; set; }

        public string DisplayText { get; set; }

        public bool ExcludeForValritia { get; set; }

        public bool ExcludeForOlimpoks { get; set; }

        /// <summary>
        /// Both scheme ids are nullable, so an unset id stays null rather than 0.
        /// </summary>
        public int? LdapSchemeIdForEmployees { get; set; }

        public int? LdapSchemeIdForSystemUsers { get; set; }

        /// <summary>
        /// Plain strings, null until the caller or the model binder sets them.
        /// </summary>
        public string TestLogin { get; set; }

        public string TestPassword { get; set; }

        public IEnumerable<SelectListItem> AllNodes { get; set; }

        public IEnumerable<SelectListItem> AllPermissions { get; set; }

        public IEnumerable<SelectListItem> AllRoles { get; set; }

        public IEnumerable<SelectListItem> AccessLevels { get; set; }

        public bool CanManageGlobal { get; set; }

        /// <summary>
        /// Held as a string, unlike the int scheme ids above.
        /// </summary>
        public string CurrentNodeId { get; set; }
    }
}
