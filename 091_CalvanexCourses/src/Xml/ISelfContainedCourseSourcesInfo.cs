/*
 * Course sources that can also build the course info from the parsed XML.
 */
namespace Calvanex.Courses.Xml {
	public interface ISelfContainedCourseSourcesInfo : ICourseSourcesInfo {
		CourseInfo CreateCourseInfo(XmlCourseDom dom);
	}
}
