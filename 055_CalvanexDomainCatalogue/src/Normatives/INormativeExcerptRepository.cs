/*
 * Declares the storage contract for NormativeExcerpt entities keyed by int. It joins the shared
 * repository, insert and entity provider interfaces with name checks, creation, renaming, a Guid
 * lookup per excerpt and branch, and question removal.
 */
using System;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.Entities.Pseudo;
using Calvanex.Domain.Common;

namespace Calvanex.Domain.Catalogue.Normatives
{
    public interface INormativeExcerptRepository : 
        IRepository<NormativeExcerpt, int>, 
        IInsertableRepository<NormativeExcerpt, int>, 
        IEntityProvider<NormativeExcerpt, int>
    {
        bool Exists(string name);

        NormativeExcerpt GetByTopicId(int topicId);

        NormativeExcerpt Create();

        NormativeExcerpt Create(string excerptName);

        void Rename(int excerptId, string excerptName);

        /// <summary>
        /// IEnumerable is written fully qualified here because this file has no using for
        /// System.Collections.Generic; both the excerpt and the branch are given as int ids.
        /// </summary>
        System.Collections.Generic.IEnumerable<Guid> GetNormativeContainerItemIds(int excerptId, int normativeBranchId);

        /// <summary>
        /// The removal request arrives as ModifyNormativeQuestionsData and the outcome comes back
        /// as NormativeQuestionsModifiedInfo.
        /// </summary>
        NormativeQuestionsModifiedInfo RemoveQuestions(int excerptId, ModifyNormativeQuestionsData removeQuestionsData);
    }
}
