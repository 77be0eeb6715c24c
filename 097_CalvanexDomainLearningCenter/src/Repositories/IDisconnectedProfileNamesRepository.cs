using System.Collections.Generic;

namespace Calvanex.Domain.LearningCenter.Repositories
{
    /// <summary>
    /// Profile names: those that require an activation code, and those of a list that no profile
    /// has yet.
    /// </summary>
    public interface IDisconnectedProfileNamesRepository
    {
        ICollection<string> GetOnlyWithRequiredActivationCode();

        ICollection<string> GetProfilesNotExistsByFilter(IEnumerable<string> profileNames);
    }
}
