/*
 * Serves as the base for a source of questions at a target version: subclasses supply the topics,
 * and the questions are the topics' questions flattened.
 */
using System.Collections.Generic;
using System.Linq;
using Calvanex.Courses.Tickets;
using Calvanex.Courses.Xml;

namespace Calvanex.Courses.Aggregation
{
    public abstract class AggregatableFacade : IQuestionGroup<AggregatableQuestion>
    {
        public abstract IList<AggregatableTopic> NewTopics { get; }

        /// <summary>
        /// Flattened lazily in topic order and re-evaluated on every enumeration, so questions
        /// added to a topic later are included.
        /// </summary>
        public IEnumerable<AggregatableQuestion> Questions { get { return NewTopics.SelectMany(t => t.Questions); } }

    

        public AggregatableFacade(int newVersion)
        {
            NewVersion = newVersion;
        }

        /// <summary>
        /// Target version; the base image-link pattern and every rewritten prefix use it.
        /// </summary>
        public int NewVersion { get; private set; }

    }
}
