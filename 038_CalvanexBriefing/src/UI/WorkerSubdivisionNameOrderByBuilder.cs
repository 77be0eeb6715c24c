/*
 * Orders Worker queries by subdivision name, either as the primary sort or as a further key after
 * earlier orderings. The first flag chooses OrderBy over ThenBy. The input must be an
 * IQueryable<Worker>. When first is false, it must also be an IOrderedQueryable<Worker> for the
 * cast to succeed.
 */
using System.Linq;
using Calvanex.Briefing.Domain.Entities;
using Calvanex.UI.ViewModels;

namespace Calvanex.Briefing.UI
{
	public class WorkerSubdivisionNameOrderByBuilder : IOrderByBuilder
	{
		public IQueryable ApplyOrderingAsc(IQueryable query, bool first)
		{
			var baseQuery = (IQueryable<Worker>)query;

			if (!first)
			{
				return ((IOrderedQueryable<Worker>)baseQuery).ThenBy(w => w.Subdivision.Name);
			}

			return baseQuery.OrderBy(w => w.Subdivision.Name);
		}

		public IQueryable ApplyOrderingDesc(IQueryable query, bool first)
		{
			var baseQuery = (IQueryable<Worker>)query;

			if (!first)
			{
				return ((IOrderedQueryable<Worker>)baseQuery).ThenByDescending(w => w.Subdivision.Name);
			}

			return baseQuery.OrderByDescending(w => w.Subdivision.Name);
		}
	}
}
