/*
 * Randomizes exam content. It picks a random ticket from a course, and orders the questions of a
 * ticket (seeded, with a questionnaire flag), of a topic (seeded) or of a whole course. It also
 * shuffles a question's cached answers or any generic collection.
 */
using System.Collections.Generic;
using Calvanex.Courses;
using Calvanex.Domain.Exam.Entities;

namespace Calvanex.Domain.Exam.NHibernate
{
    public interface IShuffler
    {
        CourseTicket RandomTicket(ICourseFacade course);

        IEnumerable<CourseQuestion> ShuffleQuestions(CourseTicket ticket, int seed, bool isQuestionnaire = false);

        IEnumerable<CourseQuestion> ShuffleQuestions(CourseTopic topic, int seed);

        IEnumerable<CourseQuestion> ShuffleQuestions(ICourseFacade course);

        IEnumerable<CachedAnswer> ShuffleAnswers(CachedQuestion question);
        ICollection<T> Shuffle<T>(ICollection<T> collection);
    }
}
