using Calvanex.Exam.Domain.Entities;

namespace Calvanex.Exam.Domain;

public interface ITicketGenerator
{
    /// <summary>
    /// The question count is returned separately from the questions collection.
    /// </summary>
    Task<(int TicketNumber, int QuestionsCount, ICollection<CourseQuestion> Questions)> GenerateAsync(string filename,
        string serviceLink);
}
