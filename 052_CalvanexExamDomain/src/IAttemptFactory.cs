/*
 * Creates an exam or preliminary attempt for an employee, profile and material, returning the
 * attempt with its questions; the remaining details come in as strings.
 */
using Calvanex.Exam.Domain.Entities;

namespace Calvanex.Exam.Domain;

public interface IAttemptFactory
{
    Task<(Attempt Attempt, ICollection<CourseQuestion> Questions)> CreateAttemptAsync(Guid employeeId,
        int profileId,
        Guid materialId,
        string materialFilepath,
        string materialCode,
        string materialName,
        string knowledgeAreaName,
        string calvanexNodeName,
        string serviceLink,
        AttemptType attemptType);
}
