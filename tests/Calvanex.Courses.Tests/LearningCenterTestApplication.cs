using JALNOTIX.Core.Web.Mvc;

namespace CoursesTests
{
    /// <summary>
    /// The web application type of the learning-center module's own assembly (this test assembly
    /// stands in for it).
    /// </summary>
    public class LearningCenterTestApplication : PlatformMvcApplication
    {
    }
}
