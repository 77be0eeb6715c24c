/*
 * Values naming where a course comes from.
 */
namespace Calvanex.Courses {
	public enum CourseSource {
		Commercial,
		CreatedByUser,
		GeneratedByUser,
		GeneratedFromNormatives,
		Course,
		Courses,
		FormulatedCourse,
		Generate,
		Official,
		Radoc
	}
}
