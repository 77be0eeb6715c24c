/*
 * Cached course topic that implements ITopic. It holds ids, a name, a description, a Number and
 * three counts: questions, ScormsCount and documents. CachedPrepareTopic extends it with a
 * preparation state.
 */
using System;
using System.ComponentModel;
using Calvanex.Domain.Common.Content;

namespace Calvanex.Domain.Exam.Entities
{
    /// <summary>
    /// Класс представляет кешированную тему курса
    /// </summary>
    public class CachedTopic : ITopic
    {
        public virtual int Id { get; set; }

        public virtual Guid UniqueId { get; set; }

        public virtual string Name { get; set; }

        public virtual string Description { get; set; }

        public virtual int QuestionsCount { get; set; }

        public virtual int ScormsCount { get; set; }

        public virtual int DocumentsCount { get; set; }

        public virtual int Number { get; set; }
    }
}
