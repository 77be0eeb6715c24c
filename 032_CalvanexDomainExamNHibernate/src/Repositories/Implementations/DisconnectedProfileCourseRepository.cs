/*
 * Loads the profile links of a set of materials. One query over profilecourse joined to profile
 * returns, for each link, the material id and its profile's id, name and alternative name.
 */
using Calvanex.Domain.LearningCenter.Entities;
using JALNOTIX.Core.Data;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Domain.Exam.NHibernate.Repositories.Implementations
{
    public class DisconnectedProfileCourseRepository : BaseDisconnectedEntityRepository<ProfileCourse>
    {
        public DisconnectedProfileCourseRepository(INativeDbConnection nativeDbConnection)
            : base(nativeDbConnection, "Profilecourse")
        {
        }

        public ICollection<ProfileCourse> GetAll(IReadOnlyCollection<Guid> materialIds)
        {
            // Empty input returns an empty list without querying, which also avoids building an IN
            // () with no items.
            if (materialIds.Count == 0)
            {
                return new List<ProfileCourse>();
            }

            var parameters = new Dictionary<string, object>();
            var inMaterialIds = MakeWhereIN(materialIds, "@materialid", parameters);

            string sql =
                $@"
SELECT materialid, profileid, p.Name, p.AlternativeName 
FROM profilecourse AS pc 
INNER JOIN profile AS p ON pc.profileid = p.id 
WHERE ProfileId IS NOT NULL AND MaterialId IS NOT NULL AND MaterialId IN ({inMaterialIds});";

            // The WHERE clause excludes NULL profile and material ids, so GetGuid and GetInt32
            // never read NULL here. NULL profile names become string.Empty. A material linked to
            // several profiles yields one ProfileCourse per link.
            var profileCourses = _nativeDbConnection.GetList(sql, parameters, (reader) =>
            {
                var profileCourse = new ProfileCourse
                {
                    MaterialId = reader.GetGuid(0)
                };

                profileCourse.Profile = new Profile
                {
                    Id = reader.GetInt32(1),
                    Name = !reader.IsDBNull(2) ? reader.GetString(2) : string.Empty,
                    AlternativeName = !reader.IsDBNull(3) ? reader.GetString(3) : string.Empty
                };
                return profileCourse;
            })
                .ToList();

            return profileCourses;
        }
    }
}
