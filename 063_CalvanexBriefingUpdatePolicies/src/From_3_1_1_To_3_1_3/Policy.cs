/*
 * Brings the database from 3.1.1 to 3.1.3. The structure stage adds two Terminal columns and then
 * delegates to PolicyBase. The data stage runs raw SQL through the NHibernate session: it marks
 * one primary profession per worker, clears terminal keys while no Advert table exists, and merges
 * the Document and Incident tables into Advert tables. It then renames profession and subdivision
 * names that clash. Because the Advert-table check and the merge depend on each other, their order
 * in ModifyData matters.
 */
using System.Collections;
using System.Linq;
using Calvanex.Core.Update;
using JALNOTIX.Core.Data;
using NHibernate;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Briefing.UpdatePolicies.From_3_1_1_To_3_1_3
{
    [Policy("3.1.1", "3.1.3")]
    public class Policy : PolicyBase
    {
        protected override void ModifyStructure(IRepositoryFactory repoFactory, ISessionManager sessionManager)
        {
            Log.Info("Adding table columns");
            ISession session = sessionManager.Get();

            AddColumnIfNotExist(session, "Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Terminal", "BindingKey", "TEXT");
            // The definition includes DEFAULT 5001, which SQLite applies to rows that already
            // exist when a column is added.
            AddColumnIfNotExist(session, "Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Terminal", "ServicePort", "INT DEFAULT 5001");

            Log.Info("Applying sql script");
            base.ModifyStructure(repoFactory, sessionManager);
        }

        protected override void ModifyData(IRepositoryFactory repoFactory, ISessionManager sessionManager)
        {
            Log.Info("Set primary profession");
            // For a worker whose ProfessionReference rows all have IsPrimary = 0, the lowest-Id
            // row is marked primary, and workers that already have a primary row are left alone.
            // Example: rows 12 and 15 of one worker, both 0, give MAX 0 and MIN 12, so row 12
            // becomes primary.
            Sql.ExecuteNonQuery(@"
UPDATE Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_ProfessionReference SET IsPrimary = 1  WHERE Id in 
(Select Id From (
SELECT
       WorkerId,
       MAX(IsPrimary) as Pr,
       MIN(Id) as Id
FROM Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_ProfessionReference Group By WorkerId
)
where Pr = 0)", sessionManager);

            ISession session = sessionManager.Get();

            // This must run before the migration: it acts only while the Advert table is missing,
            // and the migration creates that table, so swapping the two calls would skip the
            // reset.
            NullifyTerminals(session);
            MigrateAllDocumentsAndIncidentsToAdvertsIfAllTablesExist(session);

            var connection = new NativeDbConnectionBasedOnExternalSessionManager(sessionManager);

            // Professions are handled first, and only active ones, because the profession reader
            // filters on IsActive. Every subdivision row is read.
            ResolveDuplicateNamesConflict(new DisconnectedProfessionRepository(connection));
            ResolveDuplicateNamesConflict(new DisconnectedNamedEntityRepository(connection, "Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Subdivision"));
        }

        /// <summary>
        /// Finds names that clash when case is ignored and gives every member of each clashing
        /// group a numbered suffix built on the first member's spelling. Only those entities are
        /// written back.
        /// </summary>
        private static void ResolveDuplicateNamesConflict(IDisconnectedNamedEntityRepository repository)
        {
            // Because of ToLower, 'Welder' and 'welder' fall into one group. NULL names arrive as
            // empty strings, so several unnamed rows also form a group. Each key is the lowercased
            // name and each value holds the group's entities in read order.
            var duplicates = repository.GetAll()
                .GroupBy(e => e.Name.ToLower())
                .Where(g => g.Count() > 1)
                .ToDictionary(g => g.Key, g => g.ToArray());

            foreach (var group in duplicates)
            {
                int number = 1;
                string name = group.Value.First().Name;

                foreach (var entity in group.Value)
                {
                    // Example: 'Welder' then 'welder' become 'Welder (1)' and 'Welder (2)'. The
                    // first member gets a suffix too, so no row keeps the bare name, and numbering
                    // restarts at 1 for each group.
                    entity.Name = name + string.Format(" ({0})", number++);
                }
            }

            // The renamed entities of all groups go into one Update call, and rows without a clash
            // are not written.
            repository.Update(duplicates.SelectMany(g => g.Value).ToArray());
        }

        /// <summary>
        /// Runs the merge only when all four old tables are present, so a database that no longer
        /// has them is left untouched.
        /// </summary>
        private static void MigrateAllDocumentsAndIncidentsToAdvertsIfAllTablesExist(ISession session)
        {
            IList result = session.CreateSQLQuery(@"
SELECT count(*) AS Count 
FROM sqlite_master 
WHERE type='table' AND (
    name ='Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Document' OR 
    name ='Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Incident' OR
    name ='Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_DocumentResult' OR
    name ='Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_IncidentResult'
)")
                .AddScalar("Count", NHibernateUtil.Int32)
                .List();

            // The count comes back as one Int32 scalar. A value of 4 means every listed table was
            // found, and any smaller count skips the whole script.
            if (result.Count > 0 && (int)result[0] == 4)
            {
                // Documents and incidents are staged in Advert_Migrate, whose AUTOINCREMENT Id
                // gives each row a new unique Id while OldId and Type record its source. Advert
                // copies those Ids, and results are remapped by joining on OldId and Type, which
                // keeps a document and an incident with the same old Id apart. Migrated adverts
                // get ForAllWolkers 1 and PassUntil set to the time of migration. The old tables
                // and the staging table are dropped, and the views are rebuilt over Advert and
                // AdvertResult.
                session.CreateSQLQuery(@"
CREATE TABLE IF NOT EXISTS Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Advert_Migrate (
    Id            INTEGER  PRIMARY KEY AUTOINCREMENT,
    ForAllWolkers BOOL DEFAULT 0 NOT NULL,
    Type          TEXT,
    Name          TEXT,
    Path          TEXT,
    UploadDate    DATETIME,
    PassUntil     DATETIME,
    IsActive      BOOL,
	OldId         INTEGER
);

CREATE TABLE IF NOT EXISTS Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Advert (
    Id            INTEGER  PRIMARY KEY AUTOINCREMENT,
    ForAllWolkers BOOL DEFAULT 0 NOT NULL,
    Type          TEXT,
    Name          TEXT,
    Path          TEXT,
    UploadDate    DATETIME,
    PassUntil     DATETIME,
    IsActive      BOOL
);

CREATE TABLE IF NOT EXISTS Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Advert___Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Subdivision (
    AdvertId      INT NOT NULL,
    SubdivisionId INT NOT NULL,
    PRIMARY KEY (SubdivisionId, AdvertId),
    CONSTRAINT FKDF956EF47FD71AE FOREIGN KEY (SubdivisionId) REFERENCES Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Subdivision,
    CONSTRAINT FKDF956EF4A0DFEC74 FOREIGN KEY (AdvertId) REFERENCES Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Advert
);

CREATE TABLE IF NOT EXISTS Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_AdvertResult (
    Id         INTEGER  PRIMARY KEY AUTOINCREMENT,
    Evidence   TEXT,
    ActualDate DATETIME,
    AdvertId   INT,
    WorkerId   INT,
    LoginId    INT,
    CONSTRAINT FK7D04003A0DFEC74 FOREIGN KEY (AdvertId) REFERENCES Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Advert,
    CONSTRAINT FK7D0400399F96654 FOREIGN KEY (WorkerId) REFERENCES Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Worker,
    CONSTRAINT FK7D040033BAB015D FOREIGN KEY (LoginId) REFERENCES Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_LoginResult
);

INSERT INTO Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Advert_Migrate(ForAllWolkers, Type, Name, Path, UploadDate, PassUntil, IsActive, OldId)
SELECT 1, 'Document', Name, Path, UploadDate, datetime('now'), IsActive, Id AS OldId
FROM Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Document;

INSERT INTO Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Advert_Migrate(ForAllWolkers, Type, Name, Path, UploadDate, PassUntil, IsActive, OldId)
SELECT 1, 'Incident', Name, Path, UploadDate, datetime('now'), IsActive, Id AS OldId
FROM Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Incident;

INSERT INTO Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Advert(Id, ForAllWolkers, Type, Name, Path, UploadDate, PassUntil, IsActive)
SELECT Id, ForAllWolkers, Type, Name, Path, UploadDate, PassUntil, IsActive 
FROM Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Advert_Migrate;

INSERT INTO Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_AdvertResult(Evidence, ActualDate, AdvertId, WorkerId, LoginId)
SELECT dr.Evidence, dr.ActualDate, am.Id, dr.WorkerId, dr.LoginId
FROM Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_DocumentResult dr
INNER JOIN Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Advert_Migrate am ON dr.DocumentId = am.OldId AND am.Type = 'Document';

INSERT INTO Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_AdvertResult(Evidence, ActualDate, AdvertId, WorkerId, LoginId)
SELECT ir.Evidence, ir.ActualDate, am.Id, ir.WorkerId, ir.LoginId
FROM Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_IncidentResult ir
INNER JOIN Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Advert_Migrate am ON ir.IncidentId = am.OldId AND am.Type = 'Incident';

DROP TABLE Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_DocumentResult;
DROP TABLE Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_IncidentResult;
DROP TABLE Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Document;
DROP TABLE Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Incident;
DROP TABLE Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Advert_Migrate;

DROP VIEW IF EXISTS view_AdvertMatrix;
CREATE VIEW view_AdvertMatrix AS
	SELECT a.PassUntil, w.Id AS WorkerId, a.Id AS AdvertId, a.Type AS AdvertType, CASE WHEN ar.AdvertId = a.Id THEN 1 ELSE 0 END AS IsPassed
	FROM Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Advert a, Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Worker w
	LEFT OUTER JOIN Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_AdvertResult ar ON ar.WorkerId = w.Id AND ar.AdvertId = a.Id
	WHERE a.IsActive = 1 AND w.IsActive = 1;

DROP VIEW IF EXISTS view_AdvertSchedule;
CREATE VIEW view_AdvertSchedule AS
	SELECT am.AdvertId AS AdvertId, am.WorkerId as WorkerId, s.Id AS SessionId, am.AdvertType
	FROM view_AdvertMatrix am
	INNER JOIN Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_LoginResult lr ON am.WorkerId = lr.WorkerId
	INNER JOIN Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Session s ON lr.SessionId = s.Id
	WHERE NOT (am.IsPassed = 1)
	GROUP BY am.AdvertId, s.Id;
").ExecuteUpdate();
            }
        }

        /// <summary>
        /// Clears RegistrationKey, BindingKey and ClientHostInfo on every terminal, but only while
        /// the Advert table does not exist; a count of 1 skips the update.
        /// </summary>
        private static void NullifyTerminals(ISession session)
        {
            IList result = session.CreateSQLQuery(@"
SELECT count(*) AS Count
FROM sqlite_master
WHERE type = 'table' AND name = 'Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Advert'
")
                .AddScalar("Count", NHibernateUtil.Int32)
                .List();

            if (result.Count > 0 && (int)result[0] == 0)
            {
                session.CreateSQLQuery(@"
UPDATE Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Terminal
SET RegistrationKey = NULL, BindingKey = NULL, ClientHostInfo = NULL
").ExecuteUpdate();
            }
        }
    }
}
