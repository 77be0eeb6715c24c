/*
 * Looks up course questions by Guid through the common entity provider, and also returns the
 * questions carrying a tag or belonging to a topic id.
 */
using System;
using System.Collections.Generic;
using Calvanex.Domain.Catalogue.Entities.Pseudo;
using Calvanex.Domain.Common;

namespace Calvanex.Domain.Catalogue.Content
{
    public interface ICourseQuestionProvider : IEntityProvider<Question, Guid>
    {
        IEnumerable<Question> GetQuestionsByTag(string tag);
        IEnumerable<Question> GetQuestionsByTopic(Guid topicId);
    }
}
