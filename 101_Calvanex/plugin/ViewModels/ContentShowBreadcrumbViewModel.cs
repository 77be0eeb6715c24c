using System.Collections.Generic;

namespace Calvanex.Prepare.ViewModels
{
    /// <summary>
    /// The breadcrumb of a preparation page.
    /// </summary>
    public class ContentShowBreadcrumbViewModel
    {
        public IList<BreadcrumbViewModel> Breadcrumbs { get; set; }
    }
}
