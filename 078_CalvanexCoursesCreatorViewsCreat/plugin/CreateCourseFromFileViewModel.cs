using System.Web;

namespace Calvanex.CoursesCreator.ViewModels
{
    /// <summary>
    /// The course upload form of CreateCourse/FromFile: the course file and its category.
    /// </summary>
    public class CreateCourseFromFileViewModel
    {
        public string CategoryName { get; set; }

        public HttpPostedFileBase Course { get; set; }
    }
}
