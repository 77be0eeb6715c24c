
/*
 * Pairs a course's info with a question count as settable properties.
 */
namespace Calvanex.Courses.Generation.Generators.Course
{
	public class TestGenerationResult
	{
		public CourseInfo CourseInfo { get; set; }

		public int QuestionsCount { get; set; }
	}
}
