namespace Calvanex.CoursesManager.ViewModels
{
    /// <summary>
    /// The course tree page Info/TreeInfo and its course dialog: whether the user may delete tickets.
    /// </summary>
    public class InfoViewModel
    {
        public bool CanDeleteTickets { get; set; }
    }
}
