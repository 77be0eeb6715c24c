/*
 * Upgrades the schema from 3.2.5 to 3.3.0 in one overridden step. It first adds five missing
 * columns to the subdivision, given answer and worker tables. Next it reshapes the
 * briefing–profession link table and the profession table. Last it runs the structure step. Each
 * AddColumnIfNotExist call acts only when its column is absent. The larger SQL block is guarded by
 * the absence of Period on the link table, which is the column it adds, so a rerun after success
 * skips it.
 */
using Calvanex.Core.Update;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Briefing.UpdatePolicies.From_3_2_5_To_3_3_0
{
    [PolicyAttribute("3.2.5", "3.3.0")]
    public class Policy : PolicyBase
    {
        public override void ModifyStructureAndData(IUnitOfWorkFactory uowFactory, IRepositoryFactory repoFactory, ISessionManager sessionManager)
        {
            // One session is fetched and shared by all the column checks below.
            var session = sessionManager.Get();
            /// Add "PreshiftBriefingsPerDay" column to "Subdivision" table if needed
            AddColumnIfNotExist(session, "Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Subdivision", "PreshiftBriefingsPerDay", "INTEGER DEFAULT 0");
            /// Add "QuestionTextHash" column to "GivenAnswers" table if needed
            AddColumnIfNotExist(session, "Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_GivenAnswer", "QuestionTextHash", "TEXT");
            /// Add "IsTemporarilyAbsent" column to "Workers" table if needed
            AddColumnIfNotExist(session, "Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Worker", "IsTemporarilyAbsent", "BOOL DEFAULT 0");
            /// Add "QuestionText" column to "GivenAnswers" table if needed
            AddColumnIfNotExist(session, "Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_GivenAnswer", "QuestionText", "TEXT");
            /// Add "InstructionReferenceInfo" column to "GivenAnswers" table if needed
            AddColumnIfNotExist(session, "Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_GivenAnswer", "InstructionReferenceInfo", "TEXT");
            // Period on the link table doubles as the sign that the script below has already run.
            if (!IsColumnExists(session, "Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Briefing___Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Profession", "Period"))
            {
                // Duplicate link rows for the same ProfessionId and BriefingId are deleted first,
                // keeping the lowest RowId: rows 4, 9 and 15 for one pair leave only 4. Period is
                // then added with default 6. Profession is rebuilt by renaming it to
                // Profession_Temp, creating a new table without Period but with preshift columns,
                // and copying five columns across, with foreign keys off meanwhile. Link rows then
                // take Period from their profession in Profession_Temp, so this UPDATE must stay
                // before the DROP; a link row whose profession is missing gets NULL.
                Sql.ExecuteNonQuery(@"
DELETE FROM Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Briefing___Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Profession
WHERE RowId NOT IN (
    SELECT MIN(RowId)
    FROM Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Briefing___Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Profession
    GROUP BY ProfessionId, BriefingId
);

ALTER TABLE Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Briefing___Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Profession ADD COLUMN Period INT DEFAULT 6;

PRAGMA foreign_keys=off;

ALTER TABLE Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Profession RENAME TO Profession_Temp;

CREATE TABLE Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Profession (
	Id integer PRIMARY KEY AUTOINCREMENT,
	Name TEXT,
	IsActive BOOL,
	IsLocked BOOL,
	AlternativeName TEXT,
    PreshiftBriefingPeriod INTEGER,
    PreshiftBriefingId INTEGER CONSTRAINT FKA13C406E2BC493F5 REFERENCES Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Briefing (Id),
    PreshiftBriefingQuestionsCount INTEGER
);

INSERT INTO Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Profession (Id, Name, IsActive, IsLocked, AlternativeName)
	SELECT Id, Name, IsActive, IsLocked, AlternativeName FROM Profession_Temp;

PRAGMA foreign_keys=on;

UPDATE Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Briefing___Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Profession
SET Period = (
	SELECT Period
	FROM Profession_Temp p
	WHERE 
	Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Briefing___Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Profession.ProfessionId = p.Id
   );
 
DROP TABLE IF EXISTS Profession_Temp;
", sessionManager);
            }

            Log.Info("Applying sql script");
            // The structure step runs last, after the columns and the profession reshape above.
            ModifyStructure(repoFactory, sessionManager);
        }
    }
}
