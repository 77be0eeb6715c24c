/*
 * Puts tickets, questions and answers into random order by sorting on random keys. Question
 * shuffles obey the ShuffleTicketTopic setting. The ticket and topic overloads use a Random seeded
 * per call, while the other methods share one unseeded instance.
 */
namespace Calvanex.Domain.Exam.NHibernate
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Calvanex.Domain.Exam.Entities;
    using Calvanex.Courses;

    using JALNOTIX.Core.Properties;

    public class DefaultShuffler : IShuffler
    {
        private Random _rand;

        public DefaultShuffler()
        {
            _rand = new Random();
        }

        /// <summary>
        /// Returns null when the course has no tickets.
        /// </summary>
        public CourseTicket RandomTicket(ICourseFacade course)
        {
            return course.Tickets
                .OrderBy(t => _rand.Next())
                .FirstOrDefault();
        }

        /// <summary>
        /// The returned sequence is lazy and captures rand, so only its first enumeration follows
        /// the seed; enumerating it again draws further numbers and gives another order.
        /// Questionnaires keep the ticket's order.
        /// </summary>
        public IEnumerable<CourseQuestion> ShuffleQuestions(CourseTicket ticket, int seed, bool isQuestionnaire = false)
        {
            if (!Settings.Default.ShuffleTicketTopic | isQuestionnaire)
            {
                return ticket.Questions;
            }
            var rand = new Random(seed);
            return ticket.Questions
                .OrderBy(q => rand.Next());
        }

        public IEnumerable<CourseQuestion> ShuffleQuestions(CourseTopic topic, int seed)
        {
            if (!Settings.Default.ShuffleTicketTopic)
            {
                return topic.Questions;
            }
            var rand = new Random(seed);
            return topic.Questions
                .OrderBy(q => rand.Next());
        }

        public IEnumerable<CourseQuestion> ShuffleQuestions(ICourseFacade course)
        {
            if (!Settings.Default.ShuffleTicketTopic)
            {
                return course.Questions;
            }
            return course.Questions
                .OrderBy(q => _rand.Next());
        }

        /// <summary>
        /// Does not check the setting, so answers are shuffled on every call.
        /// </summary>
        public IEnumerable<CachedAnswer> ShuffleAnswers(CachedQuestion question)
        {
            return question.Answers.OrderBy(a => _rand.Next());
        }


        /// <summary>
        /// The result is materialized into a list, so its order stays fixed however often it is
        /// read.
        /// </summary>
        public ICollection<T> Shuffle<T>(ICollection<T> collection)
        {
            return collection.OrderBy(e => _rand.Next()).ToList();
        }
    }
}
