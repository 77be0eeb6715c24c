/*
 * Reads, inserts and deletes profilecourse rows. Each row is linked to a Profile taken from a
 * dictionary passed to GetAll, since profiles aren't loaded here. Insert writes one row per course
 * and stores the returned key, and Remove deletes a batch in one statement by id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Domain.LearningCenter.Entities;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter.Repositories.Implementations
{
    /// <summary>
    /// The course rows of profiles ("profilecourse") in a node's database. Reading takes the
    /// profiles by id the rows point at (a row whose profile is missing from it gets a null
    /// Profile); rows are removed by their Id.
    /// </summary>
    public class DisonnectedProfileCourseRepository : BaseReadDisconnectedEntityRepositoryWithParams<ProfileCourse>,
        IDisconnectedEntityRepositoryWithInsert<ProfileCourse>,
        IDisconnectedEntityRepositoryWithRemove<ProfileCourse>
    {
        public DisonnectedProfileCourseRepository(INativeDbConnection nativeDbConnection)
            : base(nativeDbConnection, "profilecourse")
        {
        }

        public override ICollection<ProfileCourse> GetAll(params object[] @params)
        {
            // Without a dictionary, every row gets a null Profile; so does a row whose ProfileId
            // is NULL or absent from it.
            var profilesById = TryGetDisorderedParamOrDefault<IDictionary<int, Profile>>(@params) ?? new Dictionary<int, Profile>();

            // Rows without a MaterialId are skipped, because GetGuid(1) has no null case.
            return _nativeDbConnection.GetList($"SELECT Id, MaterialId, ProfileId FROM {_table} WHERE MaterialId IS NOT NULL ORDER BY Id", new Dictionary<string, object>(), r => new ProfileCourse
                {
                    Id = r.GetInt32(0),
                    MaterialId = r.GetGuid(1),
                    Profile = !r.IsDBNull(2) && profilesById.TryGetValue(r.GetInt32(2), out var profile) ? profile : null
                })
                .ToList();
        }

        public void Insert(params ProfileCourse[] entities)
        {
            foreach (var course in entities)
            {
                // A course without a Profile is stored with a NULL ProfileId.
                course.Id = _nativeDbConnection.UniqueResult($"INSERT INTO {_table} (MaterialId, ProfileId) VALUES (@materialid, @profileid) RETURNING Id;",
                    new Dictionary<string, object> { { "@materialid", course.MaterialId }, { "@profileid", (object)course.Profile?.Id ?? DBNull.Value } });
            }
        }

        public void Remove(params ProfileCourse[] entities)
        {
            // An empty batch returns before any SQL is built, which would otherwise end in an
            // empty IN () list.
            if (entities.Length == 0)
                return;

            var parameters = new Dictionary<string, object>();
            // Duplicate ids are dropped first. parameters is filled through MakeWhereIN with
            // "@id"-based placeholders and then passed with the statement.
            _nativeDbConnection.ExecuteUpdate($"DELETE FROM {_table} WHERE Id IN ({MakeWhereIN(entities.Select(e => e.Id).Distinct(), "@id", parameters)})", parameters);
        }
    }
}
