/*
 * Loads a flat profile for a profile, employee and scope, or the profile's material ids within a
 * scope.
 */
using Calvanex.Exam.Domain.ValueObjects;

namespace Calvanex.Exam.Domain.Repositories;

public interface IProfileRepository
{
    Task<FlatProfile> GetFlatProfileAsync(int profileId, Guid employeeId, string scope);
    Task<ICollection<Guid>> GetMaterialIdsAsync(int profileId, string scope);
}
