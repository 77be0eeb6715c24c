/*
 * Declares the storage contract for NormativeExcerptQuestion entities keyed by int, adding bulk
 * deletion, bulk copying into a target topic, and paged reads.
 */
using System;
using Calvanex.Domain.Catalogue.Entities.Pseudo;
using Calvanex.Domain.Common;

namespace Calvanex.Domain.Catalogue.Normatives
{
    public interface INormativeExcerptTopicQuestionRepository :
        IRepository<NormativeExcerptQuestion, int>, 
        IInsertableRepository<NormativeExcerptQuestion, int>, 
        IEntityProvider<NormativeExcerptQuestion, int>
    {
        void DeleteManyById(params int[] ids);

        /// <summary>
        /// Both copy methods take their ids through params and return an int; CopyManyByGuid also
        /// takes the source topic id.
        /// </summary>
        int CopyManyById(int targetTopicId, params int[] ids);

        int CopyManyByGuid(int targetTopicId, int sourceTopicId, params Guid[] ids);

        /// <summary>
        /// A page is chosen by its size and its number.
        /// </summary>
        EntitiesPage<NormativeExcerptQuestion> GetPage(int pageSize, int pageNumber);
    }
}
