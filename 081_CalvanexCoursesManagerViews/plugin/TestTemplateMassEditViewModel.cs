using Calvanex.Domain.Catalogue.Entities;

namespace Calvanex.CoursesManager.ViewModels
{
    /// <summary>
    /// The ticket settings that GeneratorTests/MassEdit sets on the selected tests.
    /// </summary>
    public class TestTemplateMassEditViewModel : ITicketOptions
    {
        public int TicketsAmount { get; set; }

        public int QuestionsInTicket { get; set; }

        public int AllowedMistakesCount { get; set; }
    }
}
