using System.Collections.Generic;
using System.Web.Mvc;

namespace Calvanex.Groups.ViewModels
{
    /// <summary>
    /// The groups page: the filter's choices and which of its LDAP and profile actions it offers.
    /// </summary>
    public class IndexViewModel
    {
        public bool IsAvailableLdap { get; set; }

        public IEnumerable<SelectListItem> AuthSchemes { get; set; }

        public IEnumerable<SelectListItem> Profiles { get; set; }

        public IEnumerable<SelectListItem> ExamSettings { get; set; }

        public bool AllowAssignedProfilesSynchronization { get; set; }
    }
}
