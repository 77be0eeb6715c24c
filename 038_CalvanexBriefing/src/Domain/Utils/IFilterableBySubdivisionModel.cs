/*
 * Filterable model with an optional subdivision id and the subdivision select list.
 */
using System.Web.Mvc;

namespace Calvanex.Briefing.Domain.Utils
{
    public interface IFilterableBySubdivisionModel : IFilterableModel, IGlobalContainingModel
    {
        SelectList AllSubdivisions { get; set; }
        int? SubdivisionId { get; set; }
    }
}
