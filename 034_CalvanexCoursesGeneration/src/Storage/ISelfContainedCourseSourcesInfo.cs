/*
 * Course sources that can also build a CourseInfo themselves from a parsed InfoPath course DOM.
 */
using Calvanex.Courses.Generation.InfoPath;

namespace Calvanex.Courses.Generation.Storage
{
    public interface ISelfContainedCourseSourcesInfo : ICourseSourcesInfo
    {
        CourseInfo CreateCourseInfo(InfoPathCourseDom dom);
    }
}
