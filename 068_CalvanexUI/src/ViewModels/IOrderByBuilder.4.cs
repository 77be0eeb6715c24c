/*
 * Contract for column handlers that apply ordering to the sequence themselves, instead of handing
 * back a key lambda; the IQueryable overloads are limited to entity classes.
 */
using System.Collections.Generic;
using System.Linq;
using JALNOTIX.Core.Data;

namespace Calvanex.UI.ViewModels
{
    public interface IOrderByBuilder
    {
        /// <summary>
        /// GetTablePage passes firstIndex as false for column sorting whenever the table is
        /// grouped, and leaves it true for the group-key ordering.
        /// </summary>
        IQueryable<T> ApplyOrderingAsc<T>(IQueryable<T> source, bool firstIndex = true) where T : class, IEntity;
        IQueryable<T> ApplyOrderingDesc<T>(IQueryable<T> source, bool firstIndex = true) where T : class, IEntity;

        IEnumerable<T> ApplyOrderingAsc<T>(IEnumerable<T> source, bool firstIndex = true);
        IEnumerable<T> ApplyOrderingDesc<T>(IEnumerable<T> source, bool firstIndex = true);
    }
}
