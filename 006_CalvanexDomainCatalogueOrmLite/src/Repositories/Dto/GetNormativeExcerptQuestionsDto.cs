/*
 * Links a question's Guid to the integer id of its topic.
 */
using System;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto
{
    public class GetNormativeExcerptQuestionsDto
    {
        public Guid QuestionId { get; set; }
        public int TopicId { get; set; }
    }
}
