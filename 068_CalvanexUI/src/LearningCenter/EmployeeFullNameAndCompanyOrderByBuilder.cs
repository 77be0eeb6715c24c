/*
 * Sorts AggregatedAttemptView queries by employee surname, then name, given name and company name,
 * all in one direction; when first is false, the surname key extends the ordering already on the
 * query.
 */
using Calvanex.Domain.LearningCenter.Reporting;
using Calvanex.UI.ViewModels;
using System.Linq;

namespace Calvanex.UI.LearningCenter
{
	public class EmployeeFullNameAndCompanyOrderByBuilder : IOrderByBuilder
	{
		public IQueryable ApplyOrderingAsc(IQueryable query, bool first)
		{
			// The cast throws if the query's elements are not AggregatedAttemptView.
			var q = (IQueryable<AggregatedAttemptView>)query;
			// With first false, the query must already be ordered, or the IOrderedQueryable cast
			// throws.
			var orderedQuery =
				first
					? q.OrderBy(a => a.Employee.Surname)
					: ((IOrderedQueryable<AggregatedAttemptView>)q).ThenBy(a => a.Employee.Surname);

			return orderedQuery
				.ThenBy(a => a.Employee.Name)
				.ThenBy(a => a.Employee.GivenName)
				.ThenBy(a => a.Employee.Company.Name);
		}

		public IQueryable ApplyOrderingDesc(IQueryable query, bool first)
		{
			var q = (IQueryable<AggregatedAttemptView>)query;
			var orderedQuery =
				first
					? q.OrderByDescending(a => a.Employee.Surname)
					: ((IOrderedQueryable<AggregatedAttemptView>)q).ThenByDescending(a => a.Employee.Surname);

			return orderedQuery
				.ThenByDescending(a => a.Employee.Name)
				.ThenByDescending(a => a.Employee.GivenName)
				.ThenByDescending(a => a.Employee.Company.Name);
		}
	}
}
