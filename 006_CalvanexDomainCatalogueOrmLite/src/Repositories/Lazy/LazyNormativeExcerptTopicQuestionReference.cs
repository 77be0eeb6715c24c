/*
 * A question reference whose Normative comes from a Lazy supplied by the caller. Several
 * references given the same Lazy share one load.
 */
using System;
using Calvanex.Domain.Catalogue.Entities;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories.Lazy
{
    class LazyNormativeExcerptTopicQuestionReference : NormativeExcerptTopicQuestionReference
    {
        private Lazy<Normative> _normative;

        /// <summary>
        /// The question id is handled by the base constructor.
        /// </summary>
        public LazyNormativeExcerptTopicQuestionReference(Lazy<Normative> normative, Guid questionId) : base (questionId)
        {
            if (normative == null)
            {
                throw new ArgumentNullException("normative");
            }

            _normative = normative;
        }

        public override Normative Normative
        {
            get { return _normative.Value; }
        }
    }
}
