/*
 * Sorts appointment queries by group name, treating appointments without a group as having an
 * empty name. When first is true a new ordering starts. Otherwise the query must already be
 * ordered, since it is cast to IOrderedQueryable to add a secondary key.
 */
using System.Linq;
using Calvanex.Domain.LearningCenter.Entities;

namespace Calvanex.UI.ViewModels
{
public class AppointmentTableGroupOrderByHandler : IOrderByBuilder
{
    public IQueryable ApplyOrderingAsc(IQueryable query, bool first)
    {
        var q = (IQueryable<Appointment>) query;
        return first
            ? q.OrderBy(a => a.Group == null ? string.Empty : a.Group.Name)
            : ((IOrderedQueryable<Appointment>) q).ThenBy(a => a.Group == null ? string.Empty : a.Group.Name);
    }

    public IQueryable ApplyOrderingDesc(IQueryable query, bool first)
    {
        var q = (IQueryable<Appointment>) query;
        return first
            ? q.OrderByDescending(a => a.Group == null ? string.Empty : a.Group.Name)
            : ((IOrderedQueryable<Appointment>) q).ThenByDescending(a => a.Group == null ? string.Empty : a.Group.Name);
    }
}
}
