/*
 * Tells the three kinds of material apart: course, normative and training.
 */
namespace Calvanex.Courses {
	public enum CourseType {
		Course,
		Normative,
		Training
	}
}
