/*
 * Computes a profile's completion state after an attempt finishes. TryFinalizeAsync loads the
 * employee's attempts from a window sized by the node's exam duration and adds the current
 * attempt. It keeps the newest attempt per profile material, then counts passed and awaiting
 * materials and correct answers to set Percent and Status. For a completed exam profile, it links
 * the kept attempts to one new ProfileResult.
 */
using Calvanex.Exam.Domain.Entities;
using Calvanex.Exam.Domain.Repositories;

namespace Calvanex.Exam.Domain.Implementations;

public class ProfileFinalizer : IProfileFinalizer
{
    private readonly ICourseRepository _courseRepository;
    private readonly IAttemptRepository _attemptRepository;
    private readonly IProfileRepository _profileRepository;
    private readonly IExamSettingsRepository _examSettingsRepository;

    public ProfileFinalizer(
        IAttemptRepository attemptRepository,
        ICourseRepository courseRepository,
        IProfileRepository profileRepository,
        IExamSettingsRepository examSettingsRepository)
    {
        _attemptRepository = attemptRepository;
        _courseRepository = courseRepository;
        _profileRepository = profileRepository;
        _examSettingsRepository = examSettingsRepository;
    }

    public async Task<ProfileState> TryFinalizeAsync(
        int profileId,
        int questionsCount,
        string calvanexNodeName,
        Guid calvanexNodeId,
        Attempt attempt,
        bool disableOneAttemptPerExamСheck
    )
    {
        var profileState = new ProfileState();
        // An unfinished attempt returns a ProfileState with default values, and nothing is loaded.
        if (!attempt.IsFinished())
        {
            return profileState;
        }

        var attempts = await GetAllProfileAttemptsAsync(calvanexNodeName, attempt);
        var profileMaterials = await GetProfileMaterials(profileId, calvanexNodeName, calvanexNodeId);

        var materialIds = profileMaterials.Distinct()
            .ToDictionary(e => e, e => e);
        var start = DateTime.Today;
        var end = start.AddDays(1);

        var passedExamsCount = 0;
        var awaitingExamsCount = 0;
        var correctAnswersCount = 0;

        // Keeps only attempts of the same type on profile materials and, for each material, only
        // the one with the latest CreatedBy.
        attempts = attempts
            .Where(a => a.AttemptType == attempt.AttemptType
                        && profileMaterials.Contains(a.MaterialId))
            .GroupBy(e => e.MaterialId)
            .Select(g => g.OrderByDescending(e => e.CreatedBy).First())
            .ToList();

        foreach (var at in attempts)
        {
            // Awaiting means the newest attempt was created today, is finished and was failed.
            var isAwaiting = materialIds.ContainsKey(at.MaterialId) &&
                             at.CreatedBy >= start && at.CreatedBy < end &&
                             !at.IsPassed && at.IsFinished();

            // Correct answers count for unfinished, passed and awaiting attempts; a failed attempt
            // from an earlier day adds nothing.
            if (!at.IsFinished() || at.IsPassed || isAwaiting)
            {
                correctAnswersCount += at.QuestionsCount - at.MistakesCount;
            }

            if (isAwaiting)
            {
                awaitingExamsCount++;
            }

            if (materialIds.ContainsKey(at.MaterialId) && at.IsPassed)
            {
                passedExamsCount++;
            }
        }

        // The percentage is truncated: 37 correct of 40 questions gives 3700 / 40 = 92.5, stored
        // as 92.
        profileState.Percent = (int)((double)correctAnswersCount * 100 / questionsCount);
        profileState.Attempts = attempts;

        if (awaitingExamsCount != 0)
        {
            // Example: with three materials, two passed and one awaiting, an enabled check gives
            // AlreadyPassed, while a disabled check gives InComplete.
            profileState.Status = passedExamsCount + awaitingExamsCount == profileMaterials.Count && !disableOneAttemptPerExamСheck
                ? ProfileStatus.AlreadyPassed
                : ProfileStatus.InComplete;
            return profileState;
        }

        // This compares against the raw material count, so an empty material list gives 0 == 0 and
        // Completed.
        if (passedExamsCount == profileMaterials.Count)
        {
            if (attempt.AttemptType == AttemptType.Exam)
            {
                var profileResult = new ProfileResult
                {
                    CreatedBy = DateTime.Now,
                };
                // All kept attempts share one ProfileResult instance.
                foreach (var at in attempts)
                {
                    at.ProfileResult = profileResult;
                }
            }

            profileState.Status = ProfileStatus.Completed;
            return profileState;
        }

        profileState.Status = ProfileStatus.InComplete;
        return profileState;
    }

    private async Task<ICollection<Guid>> GetProfileMaterials(int profileId, string calvanexNodeName,
        Guid calvanexNodeId)
    {
        var ecpMaterialIds = await _profileRepository.GetMaterialIdsAsync(profileId, calvanexNodeName);
        return await _courseRepository.GetPersonalMaterialIdsAsync(calvanexNodeId, ecpMaterialIds);
    }

    private async Task<ICollection<Attempt>> GetAllProfileAttemptsAsync(string calvanexNodeName,
        Attempt attempt)
    {
        var durationOfExam = await _examSettingsRepository.GetDurationOfExamAsync(calvanexNodeName);
        var end = DateTime.Today;
        // The window covers durationOfExam days ending today: with 3 days and today the 10th,
        // start is the 8th and end is midnight of the 11th.
        var start = end.AddDays(-(durationOfExam - 1));
        end = end.AddDays(1);
        var attempts =
            await _attemptRepository.GetAllAsync(attempt.Id, attempt.EmployeeId, end, start);
        // The current attempt is appended so it takes part in the newest-per-material selection.
        attempts.Add(attempt);
        return attempts;
    }
}
