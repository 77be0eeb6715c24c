/*
 * Holds the array of stateful questions prepared for one topic.
 */
using Calvanex.Domain.Common.Prepare;

namespace Calvanex.Domain.Catalogue.Content
{
    public class PrepareTopicState
    {
        public IStatefulQuestion[] Questions { get; set; }
    }
}
