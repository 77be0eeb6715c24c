/*
 * Moves system users from stored passwords to SHA-256 hashes and introduces subdivisions for users
 * and workers. ModifyStructure first runs the inherited step and then adds the PasswordHash,
 * IsGlobal and SubdivisionId columns. ModifyData hashes every non-empty password, clears the
 * password, and makes that user a global administrator. It then makes sure a default subdivision
 * setting exists and assigns that subdivision to every worker that has none.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Security.Cryptography;
using Calvanex.Briefing.Domain.Entities;
using Calvanex.Core.Update;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using JALNOTIX.Core.Logging;

namespace Calvanex.Briefing.UpdatePolicies.From_3_0_5_To_3_1_0
{
    [Policy("3.0.5", "3.1.0")]
    public class Policy : PolicyBase
    {
        protected override void ModifyStructure(IRepositoryFactory repoFactory, ISessionManager sessionManager)
        {
            Log.Info("Applying sql script");

            // In this policy the inherited step runs before the columns are added, which is the
            // reverse of the order used in the other policies.
            base.ModifyStructure(repoFactory, sessionManager);

            Log.Info("Adding SystemUser table columns");
            var session = sessionManager.Get();

            AddColumnIfNotExist(session, "Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_SystemUser", "PasswordHash", "TEXT");
            AddColumnIfNotExist(session, "Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_SystemUser", "IsGlobal", "BOOL");

            // A SubdivisionId column with a foreign key to the subdivision table is added to
            // system users only when the briefing–profession link table does not exist.
            if (!IsTableExist(session, "Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Briefing___Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Profession"))
            {                
                AddColumnIfNotExist(session, "Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_SystemUser", "SubdivisionId",
                    "INT REFERENCES Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Subdivision (Id) ");
            }

            AddColumnIfNotExist(session, "Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Worker", "SubdivisionId", "INT");
        }


        protected override void ModifyData(IRepositoryFactory repoFactory, ISessionManager sessionManager)
        {
            var systemUserRepo = repoFactory.CreateFor<SystemUser, int>();

            Log.Info("Hash the system user passwords");
            var reader = Sql.ExecuteReader("SELECT Id, Password FROM Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_SystemUser " +
                                           "WHERE Password IS NOT NULL AND Password != '';", sessionManager);

            // All rows are buffered and the reader is disposed before any UPDATE runs, so reading
            // is finished before any writes go through the same session manager.
            var passwordStore = new Dictionary<int, string>();
            while (reader.Read())
            {
                passwordStore.Add(reader.GetInt32(0), reader.GetString(1));
            }
            reader.Dispose();

            // Each user is updated separately: the password is set to null, the lower-case hex
            // hash is stored, the role becomes Administrator and IsGlobal is set to 1.
            foreach (var keyValuePair in passwordStore)
            {
                Sql.ExecuteNonQuery($@"
UPDATE Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_SystemUser
   SET Password = Null,
       PasswordHash = '{GetPasswordHash(keyValuePair.Value)}',
       Role = 'Administrator',
       IsGlobal = 1
WHERE Id = {keyValuePair.Key}", sessionManager);
            }

            Log.Info("Checking if DefaultSubdivisionId is set");
            var value = Sql.ExecuteScalar<string>("SELECT Value FROM Calvanex_Core__Calvanex_Configuration_Setting WHERE Id = 'calvanex/config-subdivision/default';",
                sessionManager);

            var existingSubdivision = 0;
            // A null or non-numeric value makes TryParse leave the result at 0, which the code
            // treats as unset, and an explicit 0 is treated the same way.
            int.TryParse(value, out existingSubdivision);

            if (existingSubdivision == 0)
            {
                Log.Info("DefaultSubdivisionId is not set. Changing value to: " + 1);
                Sql.ExecuteNonQuery(
                    $"INSERT OR REPLACE INTO Calvanex_Core__Calvanex_Configuration_Setting(Id, Type, Value) VALUES('calvanex/config-subdivision/default', 'System.Int32', {1})",
                    sessionManager);
            }

            // For example, if the setting holds "5", workers with no subdivision get 5; if the
            // setting was unset, they get 1, which matches the value just inserted.
            var sqlCommand = $"UPDATE Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Worker SET SubdivisionId = {(existingSubdivision == 0 ? 1 : existingSubdivision)} WHERE SubdivisionId IS NULL";

            Log.Info("Set default SubdivisionId for workers");
            Sql.ExecuteNonQuery(sqlCommand, sessionManager);
        }

        /// <summary>
        /// SHA-256 produces 32 bytes, which become 64 lower-case hex characters once the dashes
        /// from BitConverter are removed; the input bytes come from Encoding.Default.
        /// </summary>
        public static string GetPasswordHash(string password)
        {
            using (var hasher = new SHA256Managed())
            {
                return BitConverter.ToString(hasher.ComputeHash(System.Text.Encoding.Default.GetBytes(password)))
                    .Replace("-", "")
                    .ToLower();
            }
        }
    }
}
