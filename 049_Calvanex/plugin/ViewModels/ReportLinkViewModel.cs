namespace Calvanex.Activity.ViewModels
{
    /// <summary>
    /// The filter a followed link brings to Report/Report: the ids of its profiles, comma-separated.
    /// </summary>
    public class ReportLinkViewModel
    {
        public string Profiles { get; set; }

        public bool IsEmpty { get; set; }
    }
}
