/*
 * Declares two paged attempt queries that share an extended filter and grouping-paging input, one
 * returning grouped AttemptResult pages and the other extended grouped ExtendedAttemptResult
 * pages.
 */
using Calvanex.Domain.Common;
using Calvanex.Domain.Exam.Attempts;
using Calvanex.Domain.Exam.Entities.Pseudo;

namespace Calvanex.Domain.Exam.NHibernate.Repositories {
	public interface IDisconnectedAttemptRepository {
		GroupedEntitiesPage<AttemptResult> Filter(ExtendedAttemptFilter filter, GroupingPagingValues paging);
		ExtendedGroupedEntitiesPage<ExtendedAttemptResult> FetchAttempts(ExtendedAttemptFilter filter, GroupingPagingValues paging);
	}
}
