/*
 * Copies a source topic's name and description into a new topic with a fresh id, and wraps each
 * question id it lists as a course question tied to this topic.
 */
using System.Linq;

namespace Calvanex.Courses.Aggregation
{
    public class AggregatableCourseTopic : AggregatableTopic
    {
        public AggregatableCourseTopic(AggregatableCourseFacade facade, Stubs.TopicStub newTopic) 
            : base(facade, newTopic)
        {
            this.Questions = newTopic.Questions.Select(id => (AggregatableQuestion) new AggregatableCourseQuestion(id, this)).ToList();
        }
    }
}
