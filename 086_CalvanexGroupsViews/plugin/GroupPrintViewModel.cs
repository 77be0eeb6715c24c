namespace Calvanex.Groups.ViewModels
{
    /// <summary>
    /// The printable list of groups: the groups serialized for the page's script, which fills the table.
    /// </summary>
    public class GroupPrintViewModel
    {
        public string Groups { get; set; }
    }
}
