/*
 * Filterable model with an optional work shift id and the work shift select list.
 */
using System.Web.Mvc;

namespace Calvanex.Briefing.Domain.Utils
{
    public interface IFilterableByWorkShiftModel : IFilterableModel, IGlobalContainingModel
    {
        SelectList AllWorkShifts { get; set; }
        int? WorkShiftId { get; set; }
    }
}
