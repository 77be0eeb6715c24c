using System.Collections.Generic;
using System.Linq;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter.Repositories.Implementations
{
    /// <summary>
    /// Profile names read straight from the profile table (no session entities).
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
            return _nativeDbConnection.GetList(
                "SELECT p.name FROM profile p WHERE p.isactivationcoderequired = true ORDER BY p.name",
                new Dictionary<string, object>(),
                reader => reader.GetString(0))
                .ToList();
        }

        /// <summary>
        /// The names of the list that no profile bears, compared without case and surrounding spaces.
        /// </summary>
        public ICollection<string> GetProfilesNotExistsByFilter(IEnumerable<string> profileNames)
        {
            var names = profileNames.ToArray();
            if (names.Length == 0)
                return new List<string>();

            return _nativeDbConnection.GetList(
                "SELECT n.name FROM unnest(@names) AS n(name) " +
                "WHERE NOT EXISTS (SELECT 1 FROM profile p WHERE lower(trim(p.name)) = lower(trim(n.name)))",
                new Dictionary<string, object> { { "@names", names } },
                reader => reader.GetString(0))
                .ToList();
        }
    }
}
