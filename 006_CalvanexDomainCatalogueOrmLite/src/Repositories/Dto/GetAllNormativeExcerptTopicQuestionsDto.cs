/*
 * Reads NormativeExcerptTopicQuestions rows, giving each question's Guid, its file name and an
 * integer material id.
 */
using ServiceStack.DataAnnotations;
using System;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto
{
    [Alias("NormativeExcerptTopicQuestions")]
    public class GetAllNormativeExcerptTopicQuestionsDto
    {
        public int Id { get; set; }
        public Guid QuestionId { get; set; }
        public string FileName { get; set; }
        public int MaterialId { get; set; }
    }
}
