/*
 * Lists the kinds of answer a course question can take.
 */
namespace Calvanex.Courses {
	public enum CourseAnswerType {
		Single,
		Multiple,
		Sorted,
		Matched,
		HandWritten
	}
}
