namespace Calvanex.UI.ViewModels
{
    using System.Linq;
    using System.Linq.Expressions;

    public interface IOrderByBuilder
    {
        IQueryable ApplyOrderingAsc(IQueryable query, bool first);

        IQueryable ApplyOrderingDesc(IQueryable query, bool first);
    }
}
