namespace Calvanex.Prepare.ViewModels
{
    /// <summary>
    /// A document of a course with its introduction, for the heading with links.
    /// </summary>
    public class MaterialViewModelWithParagraphIds : MaterialViewModel
    {
        public string Intro { get; set; }
    }
}
