/*
 * Declares one operation that takes a course's topics with their questions and generator-document
 * topics with their tags. It returns nothing, so any result shows only through the passed
 * collections.
 */
using System.Collections.Generic;
using Calvanex.Courses.Generation.Tickets.Format;
using Topic = Calvanex.Courses.Generation.Tickets.Format.GeneratorDocument.Topic;

namespace Calvanex.Courses.Generation.Generators.Course
{
    public interface ICourseFilter
    {
        void FilterQuestionsByTagsForEachTopic(IList<CourseTopic> topicsWithQuestions, ICollection<Topic> topicsWithTags);
    }
}
