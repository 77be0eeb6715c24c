using Calvanex.Briefing.Domain.Entities;

namespace Calvanex.Instructors.ViewModels
{
    /// <summary>
    /// Instructors/Index and its Edit form: an instructor, with the names of its subdivisions as one
    /// text joined by the separator.
    /// </summary>
    public class InstructorEditViewModel
    {
        public int Id { get; set; }

        public string FullName { get; set; }

        public Instructor Instructor { get; set; }

        public string SubdivisionsList { get; set; }

        public string SubdivisionsSeparator { get; set; }
    }
}
