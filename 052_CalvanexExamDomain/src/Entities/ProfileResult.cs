namespace Calvanex.Exam.Domain.Entities;

/// <summary>
/// The result of a profile completed by exam: the attempts that made it point to it.
/// </summary>
public class ProfileResult : Entity<int>
{
}
