using Calvanex.Exam.Domain.Entities;

namespace Calvanex.Exam.Domain;

public interface ITicketGenerator
{
    /// <summary>
    /// Returns the ticket number, the mistakes the ticket allows and its questions.
    /// </summary>
    Task<(int number, int maxErrorsCount, ICollection<CourseQuestion> questions)> GenerateAsync(string filename,
        string serviceLink);
}
