/*
 * Records whether one topic, identified by Guid, was successful within an Attempt.
 */
using System;

namespace Calvanex.Domain.LearningCenter.Entities
{
    using JALNOTIX.Core.Data;

    public class TopicResult : Entity<Int32>
    {
        public virtual bool IsSuccessful { get; set; }
        public virtual Attempt Attempt { get; set; }
        public virtual Guid TopicId { get; set; }

    }
}
