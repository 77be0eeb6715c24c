namespace Calvanex.CoursesCreator.ViewModels
{
    /// <summary>
    /// What CreateCourse/Index lets the user do: create, remove, generate and share courses.
    /// </summary>
    public class IndexViewModel
    {
        public bool AllowCreateCourses { get; set; }

        public bool AllowRemoveCourses { get; set; }

        public bool AllowGenerationTableAction { get; set; }

        public bool AllowShareTableAction { get; set; }

        public bool ExcludeForValritia { get; set; }
    }
}
