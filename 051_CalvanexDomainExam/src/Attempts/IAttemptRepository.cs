/*
 * Declares attempt storage. It joins the shared repository, insert and provider contracts keyed by
 * Guid with queries for protocols, bulk deletion, paged or grouped filtering, and today's attempts
 * by group and study flow.
 */
using System;
using System.Collections.Generic;
using Calvanex.Domain.Common;
using Calvanex.Domain.Exam.Entities;
using Calvanex.Domain.Exam.Entities.Pseudo;

namespace Calvanex.Domain.Exam.Attempts
{
    public interface IAttemptRepository : IRepository<Attempt, Guid>, IInsertableRepository<Attempt, Guid>, IEntityProvider<Attempt, Guid>
    {
        ProtocolData GetProtocol(Guid id);

        void Delete(IEnumerable<Guid> ids);

        EntitiesPage<AttemptResult> Filter(AttemptsFilter filter, PagingValues paging);

        /// <summary>
        /// The overload is chosen by paging type: GroupingPagingValues gives grouped pages and
        /// PagingValues gives flat pages.
        /// </summary>
        GroupedEntitiesPage<AttemptResult> Filter(AttemptsFilter filter, GroupingPagingValues paging);

        ExtendedGroupedEntitiesPage<ExtendedAttemptResult> FetchAttempts(ExtendedAttemptFilter filter, GroupingPagingValues paging);

        IEnumerable<Attempt> GetAllForToday(ICollection<int> groupIds, ICollection<Guid> studyFlowsIds);

        List<Guid> GetFirstAttemptIdHasAnswer(List<Guid> ids);
    }
}
