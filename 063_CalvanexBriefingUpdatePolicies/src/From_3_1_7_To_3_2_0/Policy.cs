/*
 * Moves the schema from 3.1.7 to 3.2.0 by overriding the whole ModifyStructureAndData stage and
 * calling the PolicyBase version only at the end. It adds two columns and then turns three single
 * ProfessionId or SubdivisionId columns into link tables. Each block copies the existing pairs
 * into a new table and rebuilds the source table without the old column. A block runs only while
 * its old column still exists, so a database that was already rebuilt skips it. Finally it
 * recreates view_BriefingMatrix over the new briefing-profession link table and reindexes.
 */
using Calvanex.Core.Update;
using JALNOTIX.Core.Data;
using NHibernate;
using JALNOTIX.Core.Data.NHibernate;
using NHibernate.Transform;
using NHibernate.Linq;
using System.IO;

namespace Calvanex.Briefing.UpdatePolicies.From_3_1_7_To_3_2_0
{
    [Policy("3.1.7", "3.2.0")]
	public class Policy : PolicyBase
    {
        public override void ModifyStructureAndData(IUnitOfWorkFactory uowFactory, IRepositoryFactory repoFactory, ISessionManager sessionManager)
        {
            ISession session = sessionManager.Get();

            Log.Info("Adding AlternativeName to briefing");
            AddColumnIfNotExist(session, "Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Profession", "AlternativeName", "Text");

            // The NOT NULL column needs DEFAULT 0, because SQLite cannot add a NOT NULL column to
            // existing rows without a non-null default.
            AddColumnIfNotExist(session, "Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Subdivision", "OrderInSubdivisionsStructure", "INTEGER NOT NULL DEFAULT 0");

            // The SubdivisionId column acts as the marker: once the rebuild below has removed it,
            // this block no longer runs.
            if (IsColumnExists(session, "Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_SystemUser", "SubdivisionId"))
            {
                // Copies each user's non-null SubdivisionId into the link table before rebuilding
                // SystemUser without that column. The INSERT into SystemUser_2 has no column list,
                // so the SELECT order must match its CREATE order. Foreign keys are switched off
                // around the DROP so that removing a table the link table references does not trip
                // the checks. The renamed table then takes over the referenced name.
                Sql.ExecuteNonQuery(@"
CREATE TABLE Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Subdivision___Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_SystemUser (
	SystemUserId INT NOT NULL, 
	SubdivisionId INT NOT NULL, 
	CONSTRAINT FKAD0085A87FD71AE FOREIGN KEY (SubdivisionId) REFERENCES Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Subdivision, 
	CONSTRAINT FKAD0085A8C23AECB4 FOREIGN KEY (SystemUserId) REFERENCES Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_SystemUser
);

INSERT INTO Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Subdivision___Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_SystemUser (SystemUserId, SubdivisionId)
SELECT Id, SubdivisionId 
FROM Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_SystemUser
WHERE SubdivisionId IS NOT NULL;

CREATE TABLE Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_SystemUser_2 (
	Id integer PRIMARY KEY AUTOINCREMENT, 
	Password TEXT, 
	Login TEXT, 
	PasswordHash TEXT, 
	Role TEXT, 
	FullName TEXT, 
	Company TEXT, 
	Email TEXT, 
	DateChanged DATETIME, 
	IsLoginAllowed BOOL, 
	IsGlobal BOOL
);

INSERT INTO Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_SystemUser_2 
SELECT Id, Password, Login, PasswordHash, Role, FullName, Company, Email, DateChanged, IsLoginAllowed, IsGlobal 
FROM Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_SystemUser;

PRAGMA foreign_keys = off;

DROP TABLE Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_SystemUser;

ALTER TABLE Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_SystemUser_2 RENAME TO Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_SystemUser;

PRAGMA foreign_keys = on;
" , sessionManager);
            }

            if(IsColumnExists(session, "Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Briefing", "ProfessionId"))
            {
                // Briefing rows are copied to TEMP first. The link table is then filled only from
                // active briefings that have a profession, so inactive briefings lose their
                // profession link. The link table's foreign keys name Briefing, which after the
                // drop and rename is the rebuilt table. It declares no primary key, and the view
                // below reads it through SELECT DISTINCT so that repeated pairs count once.
                Sql.ExecuteNonQuery(@"
CREATE TABLE Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Briefing_TEMP(
    Id integer PRIMARY KEY AUTOINCREMENT,
    Name TEXT,
    UniqueId UNIQUEIDENTIFIER,
    Code TEXT,
    Path TEXT,
    QuestionsInTicket INT,
    IsActive BOOL,
    IsLocked BOOL
);

INSERT INTO Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Briefing_TEMP
SELECT Id, Name, UniqueId, Code, Path, QuestionsInTicket, IsActive, IsLocked
FROM Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Briefing;

CREATE TABLE Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Briefing___Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Profession (
    ProfessionId INT NOT NULL,
    BriefingId INT NOT NULL,
    CONSTRAINT FKD9A04EE98DB316F4 FOREIGN KEY (BriefingId) REFERENCES Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Briefing,
    CONSTRAINT FKD9A04EE9504838D4 FOREIGN KEY (ProfessionId) REFERENCES Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Profession
);

INSERT INTO Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Briefing___Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Profession (BriefingId, ProfessionId)
SELECT Id, ProfessionId
FROM Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Briefing
WHERE IsActive = 1 AND ProfessionId IS NOT NULL;

PRAGMA foreign_keys = off;

DROP TABLE Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Briefing;

ALTER TABLE Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Briefing_TEMP RENAME TO Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Briefing;

PRAGMA foreign_keys = on;
" , sessionManager);
            }

            if(IsColumnExists(session, "Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Internship", "ProfessionId"))
            {
                // Unlike the briefing block, every internship with a non-null ProfessionId gets a
                // link row whatever its IsActive value. The rebuilt Internship keeps every column
                // except ProfessionId, copied by position.
                Sql.ExecuteNonQuery(@"
CREATE TABLE Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Internship___Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Profession (
    InternshipId INT NOT NULL, 
    ProfessionId INT NOT NULL, 
    CONSTRAINT FK688BC08F504838D4 FOREIGN KEY (ProfessionId) REFERENCES Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Profession, 
    CONSTRAINT FK688BC08F547096F4 FOREIGN KEY (InternshipId) REFERENCES Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Internship
);

INSERT INTO Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Internship___Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Profession (InternshipId, ProfessionId)
SELECT Id, ProfessionId 
FROM Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Internship
WHERE ProfessionId IS NOT NULL;

CREATE TABLE Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Internship_2 (
	Id integer PRIMARY KEY AUTOINCREMENT, 
	StartDate DATETIME, 
	EndDate DATETIME, 
	ExamPlannedDate DATETIME, 
	ShiftCount INT, 
	IsActive BOOL, 
	BriefingTestResultId INT, 
	WorkerId INT, 
	MentorId INT, 
	ResponsibleInstructorId INT
);

INSERT INTO Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Internship_2 
SELECT Id, StartDate, EndDate, ExamPlannedDate, ShiftCount, IsActive, BriefingTestResultId, WorkerId, MentorId, ResponsibleInstructorId 
FROM Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Internship;

PRAGMA foreign_keys = off;

DROP TABLE Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Internship;

ALTER TABLE Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Internship_2 RENAME TO Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Internship;

PRAGMA foreign_keys = on;
" , sessionManager);
            }

            // The view has a row for each active briefing and active worker joined through a
            // profession linked to both. LastPassed is the latest ActualDate among passed Primary
            // or Repeated results, and IsPassed is 1 once one exists. ActualDate comes from an
            // unpassed Scheduled result, and because it is in GROUP BY, two unpassed Scheduled
            // results for one briefing give the worker two rows.
            Sql.ExecuteNonQuery(@"
DROP VIEW IF EXISTS `view_BriefingMatrix`;
CREATE VIEW `view_BriefingMatrix` AS
          SELECT BriefingId, WorkerId, ProfessionId, LastPassed IS NOT NULL AS IsPassed, LastPassed, ActualDate,
              -- Хардкод логики следующая дата проставляется датой создания работника если не было сдач.
              CASE WHEN ActualDate IS NULL AND LastPassed IS NULL THEN WorkerCreateDate
              ELSE ActualDate
              END AS NextDate
          FROM (
              SELECT
                  b.Id AS BriefingId,
                  w.Id AS WorkerId,
                  bp.ProfessionId AS ProfessionId,
                  MAX(CASE WHEN brb.Id IS NULL THEN NULL ELSE br.ActualDate END) AS LastPassed,
                  bse.ActualDate AS ActualDate,
                  w.CreateDate AS WorkerCreateDate
              FROM
	              Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Briefing b,
	              Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Worker w
                  INNER JOIN Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_ProfessionReference pr ON pr.WorkerId = w.Id
                  INNER JOIN (SELECT DISTINCT * FROM Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Briefing___Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Profession) bp
                      ON bp.ProfessionId = pr.ProfessionId AND b.Id = bp.BriefingId
                  LEFT OUTER JOIN Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_BriefingTestResult br
                      ON b.Id = br.BriefingId AND br.WorkerId = w.Id AND br.IsPassed = 1 AND (br.BriefingType = 'Primary' OR br.BriefingType = 'Repeated')
                  LEFT OUTER JOIN Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Briefing brb
                      ON brb.Id = br.BriefingId
                  LEFT OUTER JOIN Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_BriefingTestResult bse
                      ON bse.BriefingId = b.Id AND bse.WorkerId = w.Id AND bse.BriefingType = 'Scheduled' AND bse.IsPassed = 0
              WHERE
                  b.IsActive = 1
                  AND w.IsActive = 1
              GROUP BY w.Id, w.CreateDate, b.Id, bp.ProfessionId, bse.ActualDate
              ) as q1;
", sessionManager);

            // Rebuilds every index in the database after the table rebuilds above.
            Sql.ExecuteNonQuery(@"REINDEX", sessionManager);


            // The PolicyBase stage runs last, once every structural change above is in place.
            base.ModifyStructureAndData(uowFactory, repoFactory, sessionManager);
        }
    }
}
