using Calvanex.Domain.Catalogue;
using Calvanex.Domain.Catalogue.Entities;

namespace Calvanex.CoursesCreator.ViewModels
{
    /// <summary>
    /// The ticket settings form of CreateCourse/CreateTickets for one course branch.
    /// </summary>
    public class CreateTicketsViewModel : ITicketOptions
    {
        public int BranchId { get; set; }

        public int TicketsAmount { get; set; }

        public int QuestionsInTicket { get; set; }

        public int AllowedMistakesCount { get; set; }

        public bool IsQuestionnaire { get; set; }

        public TopicDistributionType TopicDistributionType { get; set; }
    }
}
