/*
 * Reads exam settings for a scope and profile, and an exam duration for a scope.
 */
using Calvanex.Exam.Domain.ValueObjects;

namespace Calvanex.Exam.Domain.Repositories;

public interface IExamSettingsRepository
{
    Task<ExamSettings> GetLmsExamSettingsAsync(string scope, int profileId);
    Task<int> GetDurationOfExamAsync(string scope);
}
