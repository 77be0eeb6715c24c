using Calvanex.Exam.Domain.Entities;

namespace Calvanex.Exam.Domain;

public interface IProfileFinalizer
{
    Task<ProfileState> TryFinalizeAsync(int profileId, int questionsCount, string calvanexNodeName,
        Guid calvanexNodeId, Attempt attempt, bool disableOneAttemptPerExamСheck);
}

/// <summary>
/// None is zero and so is the default. Members have implicit values.
/// </summary>
public enum ProfileStatus
{
    None,
    Completed,
    Failed,
    InComplete,
    /// <summary>
    /// Every material of the profile is finished today, some failed: no further attempt today.
    /// </summary>
    AlreadyPassed,
    /// <summary>
    /// The name the exam answer uses for a completed (passed) profile.
    /// </summary>
    Pass = Completed
}
