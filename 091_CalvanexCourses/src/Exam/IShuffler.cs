/*
 * Picks a random ticket from a course and puts questions, answers or any collection into random
 * order. Only the ticket overload takes a seed.
 */
using System.Collections;
using System.Collections.Generic;

namespace Calvanex.Courses.Exam {
	public interface IShuffler {
		CourseTicket RandomTicket(ICourseFacade course);
		
		IEnumerable<CourseQuestion> ShuffleQuestions(CourseTicket ticket, int seed);
		IEnumerable<CourseQuestion> ShuffleQuestions(CourseTopic topic);
		IEnumerable<CourseQuestion> ShuffleQuestions(ICourseFacade course);

		IEnumerable<CourseQuestionAnswer> ShuffleAnswers(CourseQuestion question);

		ICollection<T> Shuffle<T>(ICollection<T> collection);
	}
}
