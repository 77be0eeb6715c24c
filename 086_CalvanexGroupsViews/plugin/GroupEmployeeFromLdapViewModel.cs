using System.Collections.Generic;
using System.Web.Mvc;

namespace Calvanex.Groups.ViewModels
{
    /// <summary>
    /// The LDAP import form of the groups page: the authentication scheme to search and the filter.
    /// </summary>
    public class GroupEmployeeFromLdapViewModel
    {
        public int? AuthSchemeId { get; set; }

        public IEnumerable<SelectListItem> AuthSchemes { get; set; }

        public string LdapFilter { get; set; }
    }
}
