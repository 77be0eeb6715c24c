/*
 * Applies ascending or descending ordering to an untyped query, with a flag marking the first
 * ordering.
 */
using System.Linq;
using System.Linq.Expressions;

namespace Calvanex.UI.ViewModels
{
	public interface IOrderByBuilder
	{
		IQueryable ApplyOrderingAsc(IQueryable query, bool first);
		IQueryable ApplyOrderingDesc(IQueryable query, bool first);
	}
}
