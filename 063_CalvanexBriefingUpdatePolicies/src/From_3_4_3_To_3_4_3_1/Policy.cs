/*
 * Upgrades the briefing database from 3.4.3 to 3.4.3.1. It first adds the session Destination and
 * instruction QuestionsCount columns if they are missing. If the profession table still has its
 * Period column, the table is rebuilt without it. NULL QuestionsCount values are then set to zero.
 * After the base structure update, the service port moves from the Win32 service startup file into
 * the briefing-port setting, and that file is removed.
 */
using System;
using System.IO;
using System.Linq;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using Calvanex.Core.Cluster.Local;
using Calvanex.Core.Update;

namespace Calvanex.Briefing.UpdatePolicies.From_3_4_3_To_3_4_3_1
{
    [Policy("3.4.3", "3.4.3.1")]
    public class Policy : PolicyBase
    {
        #region overrides of PolicyBase

        public override void ModifyStructureAndData(IUnitOfWorkFactory uowFactory, IRepositoryFactory repoFactory, ISessionManager sessionManager)
        {
            AddColumnIfNotExist(sessionManager.Get(), "Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Session", "Destination", "INT");
            AddColumnIfNotExist(sessionManager.Get(), "Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Instruction", "QuestionsCount", "INT");

            // The rebuild runs only while Period still exists, so running the policy again after a
            // successful rebuild leaves the table alone.
            if (IsColumnExists(sessionManager.Get(), "Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Profession", "Period"))
            {
                // Rows are copied to a temporary table. The table is dropped, recreated with only
                // the listed columns and refilled from the copy, which leaves Period out.
                // Foreign-key enforcement is off during the drop and recreate so references cannot
                // block them.
                JALNOTIX.Core.Data.Sql.ExecuteNonQuery(@"
PRAGMA foreign_keys = 0;
CREATE TABLE Profession_Temp AS SELECT * FROM Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Profession;
DROP TABLE Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Profession;
CREATE TABLE Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Profession (
    Id                             INTEGER PRIMARY KEY AUTOINCREMENT,
    Name                           TEXT,
    IsActive                       BOOL,
    IsLocked                       BOOL,
    AlternativeName                TEXT,
    PreshiftBriefingPeriod         INTEGER,
    PreshiftBriefingId             INTEGER CONSTRAINT FKA13C406E2BC493F5 REFERENCES Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Briefing (Id),
    PreshiftBriefingQuestionsCount INTEGER,
    CONSTRAINT FKA13C406E2BC493F5 FOREIGN KEY (
        PreshiftBriefingId
    )
    REFERENCES Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Briefing (Id) 
);
INSERT INTO Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Profession (
    Id,
    Name,
    IsActive,
    IsLocked,
    AlternativeName,
    PreshiftBriefingPeriod,
    PreshiftBriefingId,
    PreshiftBriefingQuestionsCount
)
SELECT Id,
        Name,
        IsActive,
        IsLocked,
        AlternativeName,
        PreshiftBriefingPeriod,
        PreshiftBriefingId,
        PreshiftBriefingQuestionsCount
FROM Profession_Temp;
DROP TABLE Profession_Temp;
PRAGMA foreign_keys = 1;
", sessionManager);
            }

            // The zero fill has to follow the QuestionsCount column add above. It runs over a
            // connection built on the same session manager.
            var connection = new NativeDbConnectionBasedOnExternalSessionManager(sessionManager);
            var repos = new DisconnectedInstractionRepository(connection);
            repos.Update();

            ModifyStructure(repoFactory, sessionManager);

            SavePortIfExist(sessionManager);
        }

        /// <summary>
        /// The file is deleted only after the optional setting update, so the move happens once. If
        /// reading, key building or the update throws, the file stays for the next run.
        /// </summary>
        private void SavePortIfExist(ISessionManager sessionManager)
        {
            var serviceStartupPath = Path.Combine(PlatformPaths.Default.Modules, "Win32Service", "startup.xml");
            if (File.Exists(serviceStartupPath))
            {
                var nodesDictionary = new System.Collections.Generic.Dictionary<string, NodeInfo>(StringComparer.OrdinalIgnoreCase);
                using (var stream = new FileStream(serviceStartupPath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    var nodes =ServiceStack.Text.XmlSerializer.DeserializeFromStream<NodeInfo[]>(stream);
                    // Node names must be unique ignoring case, or ToDictionary throws. Only the
                    // first entry's port is written to the setting.
                    nodesDictionary = nodes.ToDictionary(k => k.Name, StringComparer.OrdinalIgnoreCase);
                }
                if (nodesDictionary.Count > 0)
                {
                    JALNOTIX.Core.Data.Sql.ExecuteNonQuery(
                        string.Format("UPDATE {0} SET Value = '{1}' WHERE Id = '{2}';",
                            "Calvanex_Core__Calvanex_Configuration_Setting",
                            nodesDictionary.First().Value.Port,
                            "briefing/briefing-port"),
                        sessionManager);
                }
                File.Delete(serviceStartupPath);
                
            }
            
        }

        #endregion
    }
}
