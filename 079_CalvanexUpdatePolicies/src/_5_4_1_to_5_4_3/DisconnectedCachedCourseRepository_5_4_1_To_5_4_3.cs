/*
 * Reads and updates the cachedcourses table through raw SQL on an INativeDbConnection. GetAll
 * returns only courses whose hastickets is still NULL, each paired with its catalogue material
 * filename. Update writes a new hastickets value for one row by id.
 */
using System.Collections.Generic;
using System.Data;
using JALNOTIX.Core.Data;

namespace Calvanex.UpdatePolicies._5_4_1_to_5_4_3
{
    public class DisconnectedCachedCourseRepository_5_4_1_To_5_4_3
    {
        private readonly INativeDbConnection _nativeDbConnection;

        public DisconnectedCachedCourseRepository_5_4_1_To_5_4_3(INativeDbConnection nativeDbConnection)
        {
            _nativeDbConnection = nativeDbConnection;
        }

        public ICollection<CachedCourse_5_4_1_To_5_4_3> GetAll()
        {
            // The inner join on uniqueid and version drops cached courses that have no matching
            // catalogue material.
            string sql = @"
SELECT ccs.id, ms.filename 
FROM cachedcourses AS ccs
INNER JOIN ""CalvanexCatalogue"".materials AS ms ON ccs.uniqueid = ms.materialid AND ccs.version = ms.version
WHERE hastickets IS NULL;";

            LinkedList<CachedCourse_5_4_1_To_5_4_3> cachedCourses = new LinkedList<CachedCourse_5_4_1_To_5_4_3>();

            foreach (var course in _nativeDbConnection.GetList(sql, reader => new CachedCourse_5_4_1_To_5_4_3
            {
                Id = reader.GetInt32(0),
                Filename = reader.GetString(1)
            }))
            {
                cachedCourses.AddLast(course);
            }

            return cachedCourses;

        }

        public void Update(CachedCourse_5_4_1_To_5_4_3 entity)
        {
            // The nullable flag becomes a bare SQL literal (NULL, true or false) and is inlined
            // with the id.
            string nullableBoolean = entity.HasTickets == null
                ? "NULL"
                : (entity.HasTickets == true ? "true" : "false");

            _nativeDbConnection
                .ExecuteUpdate($"UPDATE cachedcourses SET hastickets = {nullableBoolean} WHERE id = {entity.Id};");
        }

    }
}
