using System.Collections.Generic;
using System.Web.Mvc;
using Calvanex.Domain.Catalogue.Entities;

namespace Calvanex.Normative.ViewModels
{
    /// <summary>
    /// The normative test form of NormativeTest/Edit: name, code, sample, profession and ticket settings.
    /// </summary>
    public class NormativeTestEditViewModel : ITicketOptions
    {
        public string TemplateName { get; set; }

        public string TemplateCode { get; set; }

        public int? SelectionId { get; set; }

        public IEnumerable<SelectListItem> Selections { get; set; }

        public string ProfessionName { get; set; }

        public int TicketsAmount { get; set; }

        public int QuestionsInTicket { get; set; }

        public int AllowedMistakesCount { get; set; }
    }
}
