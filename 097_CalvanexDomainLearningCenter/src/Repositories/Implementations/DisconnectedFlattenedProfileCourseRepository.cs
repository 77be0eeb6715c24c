/*
 * Returns the profile-to-material pairs from the profilecourse table for the given profile ids,
 * one FlattenedProfileCourse per row.
 */
using System.Collections.Generic;
using System.Linq;
using Calvanex.Domain.LearningCenter.Views;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter.Repositories.Implementations
{
    /// <summary>
    /// The materials of profiles read straight from the ProfileCourse table.
    /// </summary>
    public class DisconnectedFlattenedProfileCourseRepository : IDisconnectedFlattenedProfileCourseRepository
    {
        private readonly INativeDbConnection _nativeDbConnection;

        public DisconnectedFlattenedProfileCourseRepository(INativeDbConnection nativeDbConnection)
        {
            _nativeDbConnection = nativeDbConnection;
        }

        public ICollection<FlattenedProfileCourse> GetAll(IReadOnlyCollection<int> profileIds)
        {
            // A null or empty id list returns a new empty list without querying the database.
            if (profileIds == null || profileIds.Count == 0)
                return new List<FlattenedProfileCourse>();

            // A profile with several materials yields one pair per material. Ids with no rows add
            // nothing. Rows come in no set order.
            return _nativeDbConnection.GetList(
                "SELECT pc.profileid, pc.materialid FROM profilecourse pc WHERE pc.profileid = ANY(@profileIds)",
                new Dictionary<string, object> { { "@profileIds", profileIds.ToArray() } },
                reader => new FlattenedProfileCourse { ProfileId = reader.GetInt32(0), MaterialId = reader.GetGuid(1) })
                .ToList();
        }
    }
}
