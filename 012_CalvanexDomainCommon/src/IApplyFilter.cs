/*
 * Contracts for objects that transform a query value, with an optional separate paging step.
 */
namespace Calvanex.Domain.Common
{
	public interface IApplyFilterWithPaging<T> : IApplyFilter<T>
	{
		T ApplyPaging(T query);
	}

	public interface IApplyFilter<T>
	{
		T ApplyTo(T query);
	}
}
