using System.Collections.Generic;
using System.Web.Mvc;

namespace Calvanex.Companies.ViewModels
{
    /// <summary>
    /// Company/Index: the profile filter and its choices, and whether adding a company is refused.
    /// </summary>
    public class CompanyIndexViewModel
    {
        public int? ProfileId { get; set; }

        public IEnumerable<SelectListItem> Profiles { get; set; }

        public bool DisallowToAdd { get; set; }
    }
}
