namespace Calvanex.Package.Implementation;

/// <summary>
/// A ticket can not be filled: the course (or a group) holds fewer distinct questions than a ticket
/// needs.
/// </summary>
public class NotEnoughQuestionsException : Exception
{
    public NotEnoughQuestionsException(int questionsCount, int questionsInTicket)
        : base($"Not enough questions: {questionsCount} of {questionsInTicket}")
    {
        QuestionsCount = questionsCount;
        QuestionsInTicket = questionsInTicket;
    }

    public int QuestionsCount { get; }

    public int QuestionsInTicket { get; }
}
