using Calvanex.Domain.Catalogue;
using Calvanex.Domain.Catalogue.Entities.Filters;

namespace Calvanex.CoursesManager.ViewModels
{
    /// <summary>
    /// The generated tests page GeneratorTests/Index: the user's rights and the filter's status and
    /// course type.
    /// </summary>
    public class GeneratorTestsIndexViewModel
    {
        public bool AllowGenerateUserTests { get; set; }

        public bool AllowRemoveUserTests { get; set; }

        public bool AllowViewCourses { get; set; }

        public bool ExcludeForOlimpoks { get; set; }

        public TestStatus Status { get; set; }

        public MaterialCourseType CourseType { get; set; }
    }
}
