using System.Collections.Generic;
using System.Web.Mvc;

namespace Calvanex.Profile.ViewModels
{
    /// <summary>
    /// The tags page: its filter by profile and by name.
    /// </summary>
    public class TagIndexViewModel
    {
        public string ProfileName { get; set; }

        public IEnumerable<SelectListItem> Profiles { get; set; }

        public string Filter { get; set; }
    }
}
