namespace Calvanex.Activity.ViewModels
{
    /// <summary>
    /// The current activity page (Activity/Current): its initial filter and what the user may see.
    /// </summary>
    public class ActivityCurrentViewModel
    {
        public string FullName { get; set; }

        public string SelectedLetter { get; set; }

        public string GroupName { get; set; }

        public bool ShowStudyFlow { get; set; }

        public bool AllowViewResults { get; set; }
    }
}
