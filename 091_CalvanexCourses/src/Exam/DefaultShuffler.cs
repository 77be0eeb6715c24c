/*
 * Produces random orderings of course tickets, questions and answers by sorting on random keys.
 * One shared Random serves most methods. Ticket question order instead uses a fresh Random built
 * from a caller-given seed, so the same seed gives the same order for the same ticket.
 */
using System.Collections.Generic;
using System.Linq;

namespace Calvanex.Courses.Exam
{
    public class DefaultShuffler : IShuffler
    {
        private System.Random _rand;

        public DefaultShuffler()
        {
            _rand = new System.Random();
        }

        public CourseTicket RandomTicket(ICourseFacade course)
        {
            // Returns null when the course has no tickets.
            return course.Tickets.OrderBy(t => _rand.Next()).FirstOrDefault();
        }

        public IEnumerable<CourseQuestion> ShuffleQuestions(CourseTicket ticket, int seed)
        {
            // Seeded so that a ticket's question order can be produced again from the same seed.
            var rand = new System.Random(seed);
            return ticket.Questions.OrderBy(q => rand.Next());
        }

        public IEnumerable<CourseQuestion> ShuffleQuestions(CourseTopic topic)
        {
            // The result is a deferred query: each enumeration draws new keys and may yield a
            // different order, so materialize it if one order must be kept.
            return topic.Questions.OrderBy(q => _rand.Next());
        }

        public IEnumerable<CourseQuestion> ShuffleQuestions(ICourseFacade course)
        {
            return course.Questions.OrderBy(q => _rand.Next());
        }

        public IEnumerable<CourseQuestionAnswer> ShuffleAnswers(CourseQuestion question)
        {
            return question.Answers.OrderBy(a => _rand.Next());
        }

        public ICollection<T> Shuffle<T>(ICollection<T> collection)
        {
            // Materialized into a new list, so the order is fixed once returned and the input
            // collection is left unchanged.
            return collection.OrderBy(e => _rand.Next()).ToList();
        }
    }
}
