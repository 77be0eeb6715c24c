/*
 * Inserts flattened workers one at a time. Each Worker insert returns its new id through
 * RETURNING, and that id is then used to insert the worker's ProfessionReference rows and
 * profile___worker link rows. The link rows depend on that id, so the worker insert must come
 * first.
 */
using Calvanex.Briefing.Domain.NotPersisted;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Briefing.Domain.Repositories
{
    public class DisconnectedFlattendWorkerRepository : BaseDisconnectedEntityRepository<FlattendWorker>,
        IDisconnectedEntityRepositoryWithInsert<FlattendWorker>
    {
        public DisconnectedFlattendWorkerRepository(INativeDbConnection nativeDbConnection) : base(nativeDbConnection, "Worker")
        {
        }

        public void Insert(params FlattendWorker[] entities)
        {
            foreach (var entity in entities)
            {
                // Booleans pass through (x ? 1 : 0) == 1, which yields a C# bool rendered as True
                // or False, and PostgreSQL reads these unquoted as boolean keywords. A missing
                // BirthDate is written as SQL null. Number is formatted to text before its quotes
                // are doubled.
                string sql = $@"
INSERT INTO Worker(Guid, CreateDate, Name, SecondName, ThirdName, BirthYear, Number, IsActive, IsTemporarilyAbsent, SubdivisionId, Email, Birthdate) 
VALUES ('{entity.Guid}', '{entity.CreateDate.ToString("yyyy-MM-dd HH:mm:ss")}', '{Escape(entity.Name)}', '{Escape(entity.SecondName)}', '{Escape(entity.ThirdName)}', {entity.BirthYear}, '{Escape($"{entity.Number}")}', {(entity.IsActive ? 1 : 0) == 1}, {(entity.IsTemporarilyAbsent ? 1 : 0) == 1}, {entity.SubdivisionId}, '{Escape(entity.Email)}', {(entity.BirthDate.HasValue ? $"'{entity.BirthDate.Value.ToString("yyyy-MM-dd HH:mm:ss")}'" : "null")})
RETURNING id;";
                // The id returned by RETURNING becomes the WorkerId of every link row inserted
                // below.
                var id = this._nativeDbConnection.UniqueResult(sql);
                foreach (var profession in entity.WorkerProfessions)
                {
                    string insertSql = $@"
INSERT INTO ProfessionReference (IsPrimary, WorkerId, ProfessionId) 
VALUES ({profession.IsPrimary}, {id}, {profession.Id});";
                    // Each profession link is written with its own statement, carrying the worker
                    // id and the profession's IsPrimary flag.
                    this._nativeDbConnection.ExecuteUpdate(insertSql);
                }

                foreach (var profile in entity.Profiles)
                {
                    string insertSql = $@"
INSERT INTO profile___worker (WorkerId, ProfileId) 
VALUES ({id}, {profile.Id});";
                    this._nativeDbConnection.ExecuteUpdate(insertSql);
                }
            }
        }

        /// <summary>
        /// Doubles single quotes for use inside a quoted SQL literal. A null input stays null, and
        /// interpolating null gives an empty string, so a null name is stored as ''.
        /// </summary>
        private static string Escape(string value)
        {
            return value?.Replace("'", "''");
        }
    }
}
