/*
 * Builds a test by hand from normative questions. It starts with no topics, and topics are added
 * through AddTopic, each bound back to this facade; Name and ParentNode are stored as given.
 */
using System.Collections.Generic;
using Calvanex.Courses.Stubs;

namespace Calvanex.Courses.Aggregation
{
    public class AggregatableNormativeTestFacade : AggregatableFacade
    {
        private IList<AggregatableTopic> _topics;

        public AggregatableNormativeTestFacade(string name, int version, CourseAreaReference parentNode)
            : base(version)
        {
            this.ParentNode = parentNode;
            this.Name = name;
            this._topics = new List<AggregatableTopic>();
        }


        public string Name { get; private set; }
        public CourseAreaReference ParentNode { get; private set; }


        public AggregatableNormativeTestTopic AddTopic(string name, string description, double percent)
        {
            var result = new AggregatableNormativeTestTopic(this, name, description, percent);
            // Appends to the same list that NewTopics returns, so the new topic's questions appear
            // in the facade's Questions.
            NewTopics.Add(result);
            return result;
        }

        public override IList<AggregatableTopic> NewTopics { get { return _topics; } }
    }
}
