/*
 * Ticket settings: a read-only ticket count, questions per ticket and allowed mistakes.
 */
namespace Calvanex.Domain.Catalogue.Entities
{
    public interface ITicketOptions
    {
        int TicketsAmount { get; }
        
        int QuestionsInTicket { get; set; }
        int AllowedMistakesCount { get; set; }
    }
}
