namespace Calvanex.Normative.ViewModels
{
    /// <summary>
    /// The profession form of Profession/Edit.
    /// </summary>
    public class ProfessionEditViewModel
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }
}
