/*
 * Holds the filter for Internship/Index: each chosen value sits beside the list it is picked from,
 * and the two interfaces let shared subdivision and work-shift filtering code fill them.
 */
using System.Collections.Generic;
using System.Web.Mvc;
using Calvanex.Briefing.Domain.Utils;

namespace Calvanex.Internship.Models
{
    /// <summary>
    /// The internships list's filter (Internship/Index): its lists and chosen values.
    /// </summary>
    public class GetInternshipsViewModel : IFilterableBySubdivisionModel, IFilterableByWorkShiftModel
    {
        public string Profession { get; set; }

        public IEnumerable<SelectListItem> AllProfessions { get; set; }

        /// <summary>
        /// Nullable, so the form can post no subdivision at all; WorkShiftId works the same way.
        /// </summary>
        public int? SubdivisionId { get; set; }

        public SelectList AllSubdivisions { get; set; }

        public int? WorkShiftId { get; set; }

        public SelectList AllWorkShifts { get; set; }

        public bool IsGlobal { get; set; }

        public bool OnlyActive { get; set; }

        public string ListSeparator { get; set; }
    }
}
