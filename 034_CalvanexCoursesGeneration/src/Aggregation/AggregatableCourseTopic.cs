/*
 * Topic wrapper for a wrapped course: keeps the stored topic's name and description under a fresh
 * id, and wraps each listed question id, in order, as an AggregatableCourseQuestion.
 */
using System.Linq;
using Calvanex.Courses.Model.Dto;
using Calvanex.Courses.Package;

namespace Calvanex.Courses.Generation.Aggregation
{
    public class AggregatableCourseTopic : AggregatableTopic
    {
        public AggregatableCourseTopic(AggregatableCourseFacade facade, TopicDto newTopic)
            : base(facade, newTopic)
        {
            this.Questions = newTopic.Questions.Select(id => (AggregatableQuestion)new AggregatableCourseQuestion(id, this)).ToList();
        }
    }
}
