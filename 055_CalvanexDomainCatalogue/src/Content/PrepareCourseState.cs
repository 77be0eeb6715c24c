/*
 * Holds the array of stateful topics that a course preparation works on.
 */
using Calvanex.Domain.Common.Prepare;

namespace Calvanex.Domain.Catalogue.Content
{
    public class PrepareCourseState
    {
        public virtual IStatefulTopic[] Topics { get; set; }
    }
}
