/*
 * Holds a topic being copied into a new package: a fresh TopicDto with a new Guid and the given
 * name and description, the owning facade, and a list of question wrappers. WriteRemappedTopic
 * stores that DTO in the primary partition under "/topics/" plus its id; questions are written
 * separately.
 */
using System;
using System.Collections.Generic;
using Calvanex.Courses;
using Calvanex.Courses.Model.Dto;
using Calvanex.Courses.Package;
using Calvanex.Courses.Tickets;

namespace Calvanex.Courses.Generation.Aggregation
{
    public class AggregatableTopic : IQuestionGroup<AggregatableQuestion>
    {
        public AggregatableTopic(AggregatableFacade facade, string name, string description)
        {
            this.Facade = facade;

            this.Questions = new List<AggregatableQuestion>();

            this.NewTopic = new TopicDto
            {
                Id = Guid.NewGuid(),
                Name = name,
                Description = description
            };
        }

        /// <summary>
        /// Only name and description come from the stub; its id is replaced with a new one.
        /// </summary>
        public AggregatableTopic(AggregatableFacade facade, TopicDto stub)
            : this(facade, stub.Name, stub.Description)
        {
        }

        public AggregatableFacade Facade { get; private set; }

        public TopicDto NewTopic { get; private set; }

        public IList<AggregatableQuestion> Questions { get; protected set; }

        /// <summary>
        /// Exposes the mutable list as a plain sequence for the question-group interface.
        /// </summary>
        IEnumerable<AggregatableQuestion> IQuestionGroup<AggregatableQuestion>.Questions
        {
            get { return this.Questions; }
        }

        public TopicDto WriteRemappedTopic(ICoursePackageWriter writer)
        {
            writer.WriteObject(PackagePartitionType.PrimaryPartition, "/topics/" + NewTopic.Id, NewTopic);
            return NewTopic;
        }

        public override bool Equals(object obj)
        {
            var topic = obj as AggregatableTopic;
            if (topic == null) return false;
            // Equality uses the generated id, so two wrappers made from the same source topic
            // never compare equal.
            return topic.NewTopic.Id.Equals(this.NewTopic.Id);
        }

        public override int GetHashCode()
        {
            return this.NewTopic.Id.GetHashCode();
        }
    }
}
