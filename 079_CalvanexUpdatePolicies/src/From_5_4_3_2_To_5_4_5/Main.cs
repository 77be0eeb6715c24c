using Calvanex.Core;
using Calvanex.Core.Update;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using ServiceStack.OrmLite;
using ServiceStack.Text;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;

namespace Calvanex.UpdatePolicies.From_5_4_3_2_To_5_4_5
{
    #region Сервисы

    /// <summary>
    /// Detached copy of a Profile row; ExamArea holds the areas as a JSON string array, or null
    /// when there are none.
    /// </summary>
    public class Profile_5_4_3_To_5_4_5
    {
        public int Id { get; set; }
        public string ExamArea { get; set; }
        public string Name { get; set; }

        public string[] FetchExamAreasAsArray()
        {
            // A blank ExamArea yields an empty array rather than null, so the strategies can loop
            // over it without checks.
            return string.IsNullOrWhiteSpace(ExamArea)
                ? new string[0]
                : JsonSerializer.DeserializeFromString<string[]>(ExamArea);
        }

        public void SetExamAreasFromArray(string[] areas)
        {
            // Null and empty arrays both store null, which mirrors FetchExamAreasAsArray; for
            // example, [] becomes null and ["A"] becomes the JSON ["A"].
            ExamArea = areas == null || areas.Length == 0 ? null : JsonSerializer.SerializeToString(areas);
        }
    }

    /// <summary>
    /// Drops every occurrence of one area, comparing trimmed values on both sides.
    /// </summary>
    public class RemoveExamAreaStrategy : IProfileExamAreasChangeStrategy
    {
        private readonly string _area;

        public RemoveExamAreaStrategy(string area)
        {
            _area = area.Trim();
        }

        public bool TryChanged(Profile_5_4_3_To_5_4_5 profile, ref string[] currentProfileAreas)
        {
            string[] newProfileAreas =
                currentProfileAreas.Where(a => a.Trim() != _area).ToArray();

            // Equal lengths mean no element matched, so the profile is left untouched and false
            // tells the caller nothing changed.
            if (newProfileAreas.Length == currentProfileAreas.Length)
            {
                return false;
            }

            // When the last area is removed, the name gets a fixed prefix; for example, ["Б.1.12"]
            // becomes [], and the areas are later saved as null.
            if (newProfileAreas.Length == 0)
            {
                profile.Name = "Недействующий (" + profile.Name + ")";
            }

            // Assigning the ref parameter hands the filtered array to the next strategy.
            currentProfileAreas = newProfileAreas;
            return true;
        }
    }

    public class ReplaceExamAreaStrategy : IProfileExamAreasChangeStrategy
    {
        private readonly string _oldArea;
        private readonly string _newArea;

        public ReplaceExamAreaStrategy(string oldArea, string newArea)
        {
            _oldArea = oldArea.Trim();
            _newArea = newArea.Trim();
        }

        public bool TryChanged(Profile_5_4_3_To_5_4_5 profile, ref string[] currentProfileAreas)
        {
            // Edits the caller's array in place and stops at the first match, so a duplicated old
            // area is replaced only once. If that area was the only one, the name gets the new
            // area as a prefix; for example, ["A"] with old A and new B becomes ["B"], and the
            // name X becomes "B (X)".
            for (var i = 0; i < currentProfileAreas.Length; i++)
            {
                var area = currentProfileAreas[i].Trim();
                if (area == _oldArea)
                {
                    currentProfileAreas[i] = _newArea;
                    if (currentProfileAreas.Length == 1)
                    {
                        profile.Name = _newArea + " (" + profile.Name + ")";
                    }
                    return true;
                }
            }

            return false;
        }
    }

    #endregion Сервисы

    #region Политика Calvanex_5_4_3_2_to_5_4_5

    [Policy("5.4.3.2", "5.4.5", 22, CatalogueSchemaVersion = 29, ExamSchemaVersion = 49)]
    public class Policy : PolicyBase
    {
        public Policy(IDbConnectionFactory connectionFactory)
            : base(connectionFactory)
        {
        }

        /// <summary>
        /// A missing or blank file is left as it is. Otherwise the file is always rewritten from
        /// the model, formatted by JsvFormatter, even when there is no Logging section to change.
        /// </summary>
        public override void ModifyConfigApplicationSettings(JALNOTIX.Core.IModule module)
        {
            var configPath = CalvanexPaths.CalvanexSubMicroserviceConfigPath;
            if (!File.Exists(configPath))
            {
                return;
            }
            var json = File.ReadAllText(configPath);
            if (string.IsNullOrWhiteSpace(json))
            {
                return;
            }
            var calvanexSubConfig = JsonSerializer.DeserializeFromString<CalvanexSubConfig>(json);
            if (calvanexSubConfig.Logging != null && calvanexSubConfig.Logging.LogLevel != null)
            {
                calvanexSubConfig.Logging.LogLevel.Default = "Warning";
            }
            File.WriteAllText(configPath, JsvFormatter.Format(JsonSerializer.SerializeToString(calvanexSubConfig)));
        }

        protected override void ModifyExamData(IRepositoryFactory repoFactory, ISessionManager sessionManager)
        {
            ChangeExamAreasInProfiles(sessionManager);
        }

        private static void ChangeExamAreasInProfiles(ISessionManager sessionManager)
        {
            var changeStrategies = new List<IProfileExamAreasChangeStrategy>
            {
                new RemoveExamAreaStrategy("Б.1.12"),
                new RemoveExamAreaStrategy("Б.1.13"),
                new RemoveExamAreaStrategy("Б.1.14"),
                new RemoveExamAreaStrategy("Б.1.15"),
                new RemoveExamAreaStrategy("Б.11.3"),
                new RemoveExamAreaStrategy("Г.2.5"),
            };

            var repo = new DisconnectedProfileRepository_5_4_3_To_5_4_5(new NativeDbConnectionBasedOnExternalSessionManager(sessionManager));
            var profilesToUpdate = new LinkedList<Profile_5_4_3_To_5_4_5>();
            foreach (var profile in repo.GetAll())
            {
                var profileAreas = profile.FetchExamAreasAsArray();

                // Every strategy runs even after an earlier one reports a change, so a profile
                // holding several of the listed areas loses all of them in one pass.
                var isNeedUpdate = false;
                foreach (var strategy in changeStrategies)
                {
                    if (strategy.TryChanged(profile, ref profileAreas))
                    {
                        isNeedUpdate = true;
                    }
                }

                if (isNeedUpdate)
                {
                    profile.SetExamAreasFromArray(profileAreas);
                    profilesToUpdate.AddLast(profile);
                }
            }

            // Update is skipped entirely when no profile changed.
            if (profilesToUpdate.Any())
            {
                repo.Update(profilesToUpdate);
            }
        }

        protected override void ModifyCatalogueData()
        {
            UpdateRoles();
        }

        private void UpdateRoles()
        {
            using (IDbConnection conn = ConnectionFactory.OpenDbConnection())
            {
                using (IDbTransaction t = conn.OpenTransaction())
                {
                    using (IDbCommand command = conn.CreateCommand())
                    {
                        // First pass: a user holding both roles loses GlobalBackupManager along
                        // with one adjacent comma; for example,
                        // 'LocalBackupManager,GlobalBackupManager' becomes 'LocalBackupManager'.
                        command.CommandText = "UPDATE users SET roles = CASE WHEN roles LIKE '%LocalBackupManager%' AND roles LIKE '%GlobalBackupManager%' THEN REGEXP_REPLACE(roles, ',GlobalBackupManager|GlobalBackupManager,', '', 'g') ELSE roles END;";
                        command.ExecuteNonQuery();

                        // Second pass renames any remaining LocalBackupManager or
                        // GlobalBackupManager to BackupManager, for example 'GlobalBackupManager'
                        // becomes 'BackupManager'. It must run after the first pass, or a user
                        // with both roles would end up with BackupManager twice.
                        command.CommandText = "UPDATE users SET roles = CASE WHEN roles LIKE '%LocalBackupManager%' OR roles LIKE '%GlobalBackupManager%' THEN REGEXP_REPLACE(roles, 'LocalBackupManager|GlobalBackupManager', 'BackupManager', 'g') ELSE roles END;";
                        command.ExecuteNonQuery();
                    }

                    // Commits both passes together, so a failure in either one leaves the roles
                    // unchanged.
                    t.Commit();
                }
            }
        }
    }

    #endregion Политика Calvanex_5_4_3_2_to_5_4_5
}
