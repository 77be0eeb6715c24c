namespace Calvanex.Package.Implementation;

/// <summary>
/// A question group (topic) can not give its share of a ticket. The owner is the topic number when
/// one group is short, and null when the groups together fall short.
/// </summary>
public class NotEnoughQuestionsForGroupException : Exception
{
    public NotEnoughQuestionsForGroupException()
        : this(null)
    {
    }

    public NotEnoughQuestionsForGroupException(string ownerName)
        : base("Not enough questions in group " + ownerName)
    {
        OwnerName = ownerName;
    }

    public string OwnerName { get; }
}
