namespace Calvanex.Prepare.ViewModels
{
    /// <summary>
    /// One crumb of the breadcrumb: its text, its link and whether it can be followed.
    /// </summary>
    public class BreadcrumbViewModel
    {
        public string Text { get; set; }

        public string Link { get; set; }

        public bool IsAvailable { get; set; }
    }
}
