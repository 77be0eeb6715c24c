/*
 * Reads a question id and its concrete normative id from the NormativeExcerptTopicQuestions table.
 */
using System;
using ServiceStack.DataAnnotations;

namespace Calvanex.Domain.Catalogue.OrmLite.Normatives.Dto
{
    [Alias("NormativeExcerptTopicQuestions")]
    public class GetNormativeExcerptTopicQuestionDto
    {
        public Guid QuestionId { get; set; }
        public int ConcreteNormativeId { get; set; }
    }
}
