/*
 * Loads the LmsContext for a scope string.
 */
using Calvanex.Exam.Domain.ValueObjects;

namespace Calvanex.Exam.Domain.Repositories;

public interface ILmsContextRepository
{
    Task<LmsContext> GetAsync(string scope);
}
