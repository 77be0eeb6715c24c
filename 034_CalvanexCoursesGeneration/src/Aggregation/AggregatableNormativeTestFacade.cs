/*
 * Builds a test from scratch rather than from a stored course. Callers create it with code, name,
 * id, version and parent node, then call AddTopic and add questions to each returned topic.
 * AddTopic appends through NewTopics, which returns the list this facade owns, so topics show up
 * in Questions in the order they were added.
 */
using System;
using System.Collections.Generic;

namespace Calvanex.Courses.Generation.Aggregation
{
    public class AggregatableNormativeTestFacade : AggregatableFacade
    {
        private IList<AggregatableTopic> _topics;

        public AggregatableNormativeTestFacade(string code, string name, Guid uniqueId, int version, CourseAreaReference parentNode)
            : base(version)
        {
            this.NewUniqueId = uniqueId;
            this.ParentNode = parentNode;
            this.Code = code;
            this.Name = name;

            this._topics = new List<AggregatableTopic>();
        }

        public virtual Guid NewUniqueId { get; set; }

        public string Code { get; private set; }

        public string Name { get; private set; }

        public CourseAreaReference ParentNode { get; private set; }

        public AggregatableNormativeTestTopic AddTopic(string name, string description, double percent)
        {
            var topic = new AggregatableNormativeTestTopic(this, name, description, percent);
            this.NewTopics.Add(topic);
            return topic;
        }

        public override IList<AggregatableTopic> NewTopics
        {
            get { return this._topics; }
        }
    }
}
