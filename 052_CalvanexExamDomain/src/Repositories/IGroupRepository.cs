/*
 * Loads the LMS group for a scope string.
 */
using Calvanex.Exam.Domain.ValueObjects;

namespace Calvanex.Exam.Domain.Repositories;

public interface IGroupRepository
{
    Task<Group> GetLmsGroupAsync(string scope);
}
