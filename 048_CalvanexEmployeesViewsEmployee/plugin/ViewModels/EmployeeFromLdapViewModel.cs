using System.Collections.Generic;
using System.Web.Mvc;

namespace Calvanex.Employees.ViewModels
{
    /// <summary>
    /// Employee/FromLdap: the group the directory's employees join, the authentication scheme and the
    /// directory filter.
    /// </summary>
    public class EmployeeFromLdapViewModel
    {
        public int? GroupId { get; set; }

        public int? AuthSchemeId { get; set; }

        public IEnumerable<SelectListItem> AuthSchemes { get; set; }

        public string LdapFilter { get; set; }
    }
}
