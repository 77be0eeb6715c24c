namespace Calvanex.Prepare.ViewModels
{
    /// <summary>
    /// The content page of a course's documents (its views read no member of it).
    /// </summary>
    public class ContentShowDocsViewModel
    {
    }
}
