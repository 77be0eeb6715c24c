namespace Calvanex.Exam.Domain.ValueObjects;

/// <summary>
/// Values start at 1, so zero matches no member. The later members follow as 2 and 3.
/// </summary>
public enum ExamTimeLimit
{
    NoLimit = 1,
    TimeForTicket,
    TimeForQuestion,
    /// <summary>
    /// One limit for the whole ticket.
    /// </summary>
    CommonTimeLimit = TimeForTicket
}
