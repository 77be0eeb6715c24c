using System.Linq;

namespace JALNOTIX.Core.Data
{
	public interface ILinqProvider
	{
		IQueryable<T> AsQueryable<T>();
	}
}
