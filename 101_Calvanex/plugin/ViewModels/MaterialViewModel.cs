namespace Calvanex.Prepare.ViewModels
{
    /// <summary>
    /// A document of a course: the course, the material and its version.
    /// </summary>
    public class MaterialViewModel
    {
        public int CourseId { get; set; }

        public int MaterialId { get; set; }

        public int Version { get; set; }
    }
}
