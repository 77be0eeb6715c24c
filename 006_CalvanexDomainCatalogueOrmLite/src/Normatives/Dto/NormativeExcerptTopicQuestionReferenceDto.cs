/*
 * Question reference entity that passes the question id to the base constructor. It also keeps the
 * Normative given at construction and refuses null, so Normative always returns that same object.
 */
using System;
using Calvanex.Domain.Catalogue.Entities;

namespace Calvanex.Domain.Catalogue.OrmLite.Normatives.Dto
{
    public class NormativeExcerptTopicQuestionReferenceDto : NormativeExcerptTopicQuestionReference
    {
        private Normative _normative;

        public NormativeExcerptTopicQuestionReferenceDto(Normative normative, Guid questionId)
            : base(questionId)
        {
            if (normative == null)
            {
                throw new ArgumentNullException("normative");
            }
            _normative = normative;
        }

        public override Normative Normative
        {
            get { return _normative; }
        }
    }
}
