namespace Calvanex.Subdivisions.ViewModels
{
    /// <summary>
    /// The subdivision that Subdivision/Edit shows and posts.
    /// </summary>
    public class SubdivisionEditViewModel
    {
        public int? Id { get; set; }

        public string Name { get; set; }

        public int OrderInSubdivisionsStructure { get; set; }

        public string Terminals { get; set; }

        public int PreshiftBriefingsPerDay { get; set; }
    }
}
