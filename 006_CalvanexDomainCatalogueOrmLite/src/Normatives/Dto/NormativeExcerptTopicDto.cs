/*
 * Topic entity with a settable Questions sequence. The parameterless constructor leaves Questions
 * null. The other constructor refuses a null list and stores the given list as Questions.
 */
using System;
using System.Collections.Generic;
using Calvanex.Domain.Catalogue.Entities;

namespace Calvanex.Domain.Catalogue.OrmLite.Normatives.Dto
{
    public class NormativeExcerptTopicDto : NormativeExcerptTopic
    {
        public NormativeExcerptTopicDto()
        { }

        public NormativeExcerptTopicDto(List<NormativeExcerptTopicQuestionReference> questions)
        {
            if (questions == null)
            {
                throw new ArgumentNullException("questions");
            }
            Questions = questions;
        }

        public override IEnumerable<NormativeExcerptTopicQuestionReference> Questions { get; protected set; }
    }
}
