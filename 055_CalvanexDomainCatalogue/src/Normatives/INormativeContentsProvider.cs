/*
 * Declares lookups that return untyped object contents for a Normative, a NormativeExcerptTopic,
 * or a Normative with a question Guid.
 */
using System;
using Calvanex.Domain.Catalogue.Entities;

namespace Calvanex.Domain.Catalogue.Normatives
{
    public interface INormativeContentsProvider
    {
        object GetContents(Normative n);

        object GetContentsForTopic(NormativeExcerptTopic topic);

        object GetDocumentTreeForQuestion(Normative normative, Guid questionId);
    }
}
