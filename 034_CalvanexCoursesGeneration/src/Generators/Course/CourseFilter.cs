/*
 * Narrows each course topic's questions to those that share at least one tag with the matching
 * tagged topic, and replaces that topic's question list in place.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using static Calvanex.Courses.Generation.Tickets.Format.GeneratorDocument;

namespace Calvanex.Courses.Generation.Generators.Course
{
    public class CourseFilter : ICourseFilter
    {
        public void FilterQuestionsByTagsForEachTopic(IList<CourseTopic> topicsWithQuestions, ICollection<Topic> topicsWithTags)
        {
            foreach (Topic topicWithTags in topicsWithTags)
            {
                // A topic with null or empty tags keeps all of its questions unchanged.
                if (topicWithTags.Tags == null || topicWithTags.Tags.Count == 0)
                {
                    continue;
                }

                // Topic numbers are 1-based, so Number 3 selects topicsWithQuestions[2]; a number
                // outside the list fails on this lookup.
                CourseTopic topicWithQuestions = topicsWithQuestions[topicWithTags.Number - 1];
                Collection<CourseQuestion> filteredQuestionsCollection = new Collection<CourseQuestion>();
                foreach (CourseQuestion question in topicWithQuestions.Questions)
                {
                    // One shared tag is enough: topic tags {a, b} keep a question tagged {b, c}.
                    if (topicWithTags.Tags.Any(t => question.Tags.Contains(t)))
                    {
                        filteredQuestionsCollection.Add(question);
                    }
                }

                topicWithQuestions.Questions = new EnumerableProvider<CourseQuestion>(filteredQuestionsCollection);
            }
        }
    }
}
