/*
 * Declares the storage contract for NormativeExcerptTopic entities keyed by int and grouped under
 * an excerpt id. It adds creation, renaming, adding questions, and deletion of every topic for one
 * excerpt id.
 */
using System.Collections.Generic;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.Entities.Pseudo;
using Calvanex.Domain.Common;

namespace Calvanex.Domain.Catalogue.Normatives
{
    public interface INormativeExcerptTopicRepository : 
        IRepository<NormativeExcerptTopic, int>, 
        IInsertableRepository<NormativeExcerptTopic, int>, 
        IEntityProvider<NormativeExcerptTopic, int>
    {
        IEnumerable<NormativeExcerptTopic> GetByExcerptId(int id);

        NormativeExcerptTopic CreateTopic(int excerptId);

        /// <summary>
        /// This overload also sets the topic name at creation; the overload above takes only the
        /// excerpt id.
        /// </summary>
        NormativeExcerptTopic CreateTopic(int excerptId, string topicName);

        void Rename(int topicId, string topicName);

        /// <summary>
        /// Counterpart of INormativeExcerptRepository.RemoveQuestions, using the same request type
        /// and the same result type.
        /// </summary>
        NormativeQuestionsModifiedInfo AddQuestions(int topicId, ModifyNormativeQuestionsData addQuestionsData);

        void DeleteByExcerptId(int id);
    }
}
