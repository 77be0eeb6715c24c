using Calvanex.Domain.LearningCenter.Entities;
using JALNOTIX.Core.Data;
using System;

namespace Calvanex.Domain.LearningCenter.DbCaching
{
    /// <summary>
	/// Item of cache of normative-question relations.
	/// It is table view of many-to-many relation between normatives and questions.
	/// </summary>
    public class NormativeQuestionCacheEntry : JALNOTIX.Core.Data.Entity<int>
    {
        public virtual Guid NormativeId { get; set; }

        public virtual int NormativeVersion { get; set; }

        public virtual Guid QuestionId { get; set; }

        public virtual Guid ParentItemId { get; set; }
    }
}
