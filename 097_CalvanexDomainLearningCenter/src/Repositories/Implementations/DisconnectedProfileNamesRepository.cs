/*
 * Reads profile names straight from the profile table, either those that demand an activation code
 * or, for checking a list of names, all of them. Nothing is cached between calls.
 */
using System.Collections.Generic;
using System.Linq;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter.Repositories.Implementations
{
    /// <summary>
    /// Names of the profiles (the Profile table), read natively.
    /// </summary>
    public class DisconnectedProfileNamesRepository : IDisconnectedProfileNamesRepository
    {
        private readonly INativeDbConnection _nativeDbConnection;

        public DisconnectedProfileNamesRepository(INativeDbConnection nativeDbConnection)
        {
            _nativeDbConnection = nativeDbConnection;
        }

        public ICollection<string> GetOnlyWithRequiredActivationCode()
        {
            return _nativeDbConnection.GetList<string>(
                "SELECT p.name FROM profile p WHERE p.isactivationcoderequired = true",
                new Dictionary<string, object>(),
                reader => reader.GetString(0)).ToList();
        }

        /// <summary>
        /// The given names that no profile has, compared without case and surrounding spaces.
        /// </summary>
        public ICollection<string> GetProfilesNotExistsByFilter(IEnumerable<string> profileNames)
        {
            // Stored names are trimmed and lower-cased once into a set, so each lookup is a hash
            // probe.
            var existing = new HashSet<string>(_nativeDbConnection.GetList<string>(
                "SELECT p.name FROM profile p WHERE p.name IS NOT NULL",
                new Dictionary<string, object>(),
                reader => reader.GetString(0).Trim().ToLowerInvariant()));
            // Each input gets the same trimming and lower-casing, with null taken as empty, while
            // the original strings are returned and duplicates are kept. With a stored "Safety ",
            // the input "SAFETY" is dropped and "Fire" is returned.
            return profileNames.Where(name => !existing.Contains((name ?? string.Empty).Trim().ToLowerInvariant())).ToList();
        }
    }
}
