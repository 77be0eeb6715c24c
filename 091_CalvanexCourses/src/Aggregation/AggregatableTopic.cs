/*
 * Represents a topic in the output. Each construction creates a new topic stub with a fresh id and
 * the given name and description, and the topic holds the questions that will point to it.
 */
using System;
using System.Collections.Generic;
using Calvanex.Courses.Package;
using Calvanex.Courses.Stubs;
using Calvanex.Courses.Tickets;

namespace Calvanex.Courses.Aggregation
{
    public class AggregatableTopic : IQuestionGroup<AggregatableQuestion>
    {
        public AggregatableTopic(AggregatableFacade facade, string name, string description)
        {
            this.Facade = facade;
            this.Questions = new List<AggregatableQuestion>();
            // Only Id, Name and Description are set here; questions refer to the topic through the
            // Topic field set during remapping.
            this.NewTopic = new TopicStub { Id = Guid.NewGuid(), Name = name, Description = description };
        }

        /// <summary>
        /// Builds a new topic from a stub's name and description only. The stub's id and questions
        /// are not taken, and Questions starts empty.
        /// </summary>
        public AggregatableTopic(AggregatableFacade facade, TopicStub stub)
            : this(facade, stub.Name, stub.Description)
        {
        }

        public AggregatableFacade Facade { get; private set; }
        public TopicStub NewTopic { get; private set; }

        public TopicStub WriteRemappedTopic(ICoursePackageWriter writer)
        {
            // Written to the course partition under /topics/ plus the new id.
            writer.WriteObject(PackagePartitionType.Course, "/topics/" + NewTopic.Id, NewTopic);
            return NewTopic;
        }


        public IList<AggregatableQuestion> Questions { get; protected set; }
        /// <summary>
        /// Exposes the same list as an enumerable for the generic question-group contract.
        /// </summary>
        IEnumerable<AggregatableQuestion> IQuestionGroup<AggregatableQuestion>.Questions { get { return Questions; } }


        public override bool Equals(object obj)
        {
            var other = obj as AggregatableTopic;
            if (other == null)
                return false;
            // Identity is the new id, so two topics built from the same source stub are never
            // equal.
            return other.NewTopic.Id.Equals(NewTopic.Id);
        }

        public override int GetHashCode()
        {
            return NewTopic.Id.GetHashCode();
        }
    }
}
