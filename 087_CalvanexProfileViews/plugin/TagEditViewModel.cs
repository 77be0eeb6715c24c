namespace Calvanex.Profile.ViewModels
{
    /// <summary>
    /// The form of Tag/Edit: a tag and the profiles it is given to, as text.
    /// </summary>
    public class TagEditViewModel
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string ProfilesList { get; set; }
    }
}
