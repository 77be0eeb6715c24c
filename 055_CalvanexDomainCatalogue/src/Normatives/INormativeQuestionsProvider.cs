/*
 * Declares reads of NormativeExcerptQuestion sequences by an item Guid within a chosen scope, and
 * of a single Question by Guid within a Normative.
 */
using System;
using System.Collections.Generic;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.Entities.Pseudo;

namespace Calvanex.Domain.Catalogue.Normatives
{
    public interface INormativeQuestionsProvider
    {
        IEnumerable<NormativeExcerptQuestion> GetQuestions(Normative normative, Guid itemId);

        /// <summary>
        /// The three GetQuestions overloads differ only in the scope passed with the Guid: a
        /// Normative, a Normative with an excerpt, or a topic with an excerpt.
        /// </summary>
        IEnumerable<NormativeExcerptQuestion> GetQuestions(Normative normative, NormativeExcerpt excerpt, Guid itemId);

        IEnumerable<NormativeExcerptQuestion> GetQuestions(NormativeExcerptTopic topic, NormativeExcerpt excerpt, Guid itemId);

        Question GetQuestion(Normative normative, Guid questionId);
    }
}
