/*
 * One row of the item-membership query: the link row id, the question id, and the owning topic's
 * id and name.
 */
using System;

namespace Calvanex.Domain.Catalogue.OrmLite.Normatives.Dto
{
    public class GetExcerptQuestionsInItemDto
    {
        public int Id { get; set; }

        public Guid QuestionId { get; set; }

        public int TopicId { get; set; }

        public string TopicName { get; set; }
    }
}
