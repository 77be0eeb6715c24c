using System.Collections.Generic;
using System.Web.Mvc;

namespace Calvanex.ServerManagement.ViewModels
{
    /// <summary>
    /// The roles and permissions set on several system users at once.
    /// </summary>
    public class SysUsrMassEditViewModel
    {
        public IEnumerable<SelectListItem> AllRoles { get; set; }

        public IEnumerable<SelectListItem> AllExcludedPermissions { get; set; }

        public AuthSettingsViewModel GlobalModel { get; set; }
    }
}
