/*
 * Keeps an attempt's ticket questions as a JSON string; GetQuestions deserializes that string anew
 * with Newtonsoft.Json on each call.
 */
using Newtonsoft.Json;

namespace Calvanex.Exam.Domain.Entities;

public class TicketQuestionsDump : Entity<int>
{
    public Guid AttemptId { get; set; }
    public Attempt Attepmt { get; set; }
    public string Questions { get; set; }

    public ICollection<CourseQuestion> GetQuestions()
        => JsonConvert.DeserializeObject<ICollection<CourseQuestion>>(Questions);
}
