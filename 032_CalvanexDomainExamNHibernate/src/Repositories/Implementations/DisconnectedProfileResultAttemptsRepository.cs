/*
 * Reads and writes the result/attempt link rows through raw SQL on the base class's native
 * connection, with no NHibernate session. GetAll turns a list of result ids into one parameterized
 * IN query and maps each row to a link; Insert writes one row per link, each as its own statement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Domain.Exam.NHibernate.Schema;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Domain.Exam.NHibernate.Repositories.Implementations
{
    /// <summary>
    /// The ProfileResultAttempts link table (ProfileResultSchemaMap's many-to-many of results and
    /// their attempts; key columns as the mapping's defaults name them): links of given results
    /// read, new links inserted.
    /// </summary>
    public class DisconnectedProfileResultAttemptsRepository : BaseDisconnectedEntityRepository<ProfileResultAttempts>,
        IDisconnectedEntityRepositoryWithInsert<ProfileResultAttempts>
    {
        public DisconnectedProfileResultAttemptsRepository(INativeDbConnection nativeDbConnection) : base(nativeDbConnection, "ProfileResultAttempts")
        {
        }

        /// <summary>
        /// The links of the given results; none for an empty list.
        /// </summary>
        public ICollection<ProfileResultAttempts> GetAll(IList<int> profileResultIds)
        {
            // An IN () list with no names is not valid SQL, so a null or empty id list returns an
            // empty list without querying.
            if (profileResultIds == null || profileResultIds.Count == 0)
                return new List<ProfileResultAttempts>();

            var arguments = new Dictionary<string, object>();
            var names = new List<string>();
            // Each id gets its own parameter, so ids [7, 9] give IN (@id0, @id1) with @id0=7 and
            // @id1=9; a duplicate id simply repeats a value.
            for (int i = 0; i < profileResultIds.Count; i++)
            {
                names.Add("@id" + i);
                arguments.Add("@id" + i, profileResultIds[i]);
            }

            // The SELECT's column order must match r[0] and r[1], and the attempt column must come
            // back as a Guid for the cast.
            return _nativeDbConnection.GetList(
                    $"SELECT ProfileResultSchema_id, ExamAttemptSchema_id FROM {_table} WHERE ProfileResultSchema_id IN ({string.Join(", ", names)})",
                    arguments,
                    r => new ProfileResultAttempts
                    {
                        ProfileResultSchemaId = Convert.ToInt32(r[0]),
                        ExamAttemptSchemaId = (Guid)r[1]
                    })
                .ToList();
        }

        public void Insert(params ProfileResultAttempts[] entities)
        {
            // Nothing here rolls back the rows already inserted if a later insert throws.
            foreach (var entity in entities)
            {
                var arguments = new Dictionary<string, object>
                {
                    { "@result", entity.ProfileResultSchemaId },
                    { "@attempt", entity.ExamAttemptSchemaId },
                };

                _nativeDbConnection.ExecuteUpdate(
                    $"INSERT INTO {_table} (ProfileResultSchema_id, ExamAttemptSchema_id) VALUES (@result, @attempt);", arguments);
            }
        }
    }
}
