/*
 * Base for a set of topics that will be written out under NewVersion. Questions flattens the
 * questions of every topic, in topic order, on each enumeration, so it includes topics and
 * questions added since.
 */
using System.Collections.Generic;
using System.Linq;
using Calvanex.Courses;
using Calvanex.Courses.Tickets;

namespace Calvanex.Courses.Generation.Aggregation
{
    public abstract class AggregatableFacade : IQuestionGroup<AggregatableQuestion>
    {
        public AggregatableFacade(int newVersion)
        {
            this.NewVersion = newVersion;
        }

        public int NewVersion { get; private set; }

        public abstract IList<AggregatableTopic> NewTopics { get; }

        public IEnumerable<AggregatableQuestion> Questions
        {
            get { return this.NewTopics.SelectMany(t => t.Questions); }
        }
    }
}
