/*
 * Excerpt question bound to a single topic fixed at construction. Null is refused and Topic is
 * read-only afterwards. The questions provider creates it when it maps a document question.
 */
using System;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.Entities.Pseudo;

namespace Calvanex.Domain.Catalogue.OrmLite.Normatives.Dto
{
    public class SimpleNormativeExcerptQuestion : NormativeExcerptQuestion
    {
        public SimpleNormativeExcerptQuestion(NormativeExcerptTopic topic)
        {
            if (topic == null)
            {
                throw new ArgumentNullException("topic");
            }
            Topic = topic;
        }
        public override NormativeExcerptTopic Topic { get; }
    }
}
