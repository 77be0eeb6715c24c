using System.Collections.Generic;
using System.Web.Mvc;
using Calvanex.Briefing.Domain.Entities;

namespace Calvanex.Professions.ViewModels
{
    /// <summary>
    /// Profession/Index, Edit and AddSubdivisions: the profession the form shows and posts (its
    /// subdivisions and briefings as separated lists), and the subdivision filter with its choices.
    /// </summary>
    public class ProfessionEditViewModel
    {
        public int Id { get; set; }

        public Profession Profession { get; set; }

        public string ProfessionName { get; set; }

        public string ProfessionAlternativeName { get; set; }

        public string SubdivisionsList { get; set; }

        public string BriefingsList { get; set; }

        public string PreshiftBriefing { get; set; }

        public int PreshiftBriefingQuestionsCount { get; set; }

        public string ListSeparator { get; set; }

        public string BriefingsSeparator { get; set; }

        public int? SubdivisionId { get; set; }

        public IEnumerable<SelectListItem> SubdivisionSelList { get; set; }
    }
}
