using System.Collections.Generic;
using System.Web.Mvc;

namespace Calvanex.ServerManagement.ViewModels
{
    /// <summary>
    /// The access levels page: the access level chosen and the filter's profiles and restrictions.
    /// </summary>
    public class AccessLevelViewModel
    {
        public int AccessLevelId { get; set; }

        public string AccessLevelName { get; set; }

        public IEnumerable<SelectListItem> Profiles { get; set; }

        public RestrictedStatus GroupCreationRestrictedStatus { get; set; }

        public RestrictedStatus RootGroupDeletionRestrictedStatus { get; set; }

        public RestrictedStatus AppointmentCreationRestrictedStatus { get; set; }

        public RestrictedStatus CompanyCreationRestrictedStatus { get; set; }
    }
}
