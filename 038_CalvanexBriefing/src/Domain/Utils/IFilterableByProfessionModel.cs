/*
 * Filterable model with an optional profession id and the profession choices for a select list.
 */
using System.Collections.Generic;
using System.Web.Mvc;

namespace Calvanex.Briefing.Domain.Utils
{
    public interface IFilterableByProfessionModel : IFilterableModel
    {
        int? ProfessionId { get; set; }
        IEnumerable<SelectListItem> AllProfessions { get; set; }
    }
}
