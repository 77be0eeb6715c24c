/*
 * Carries out the upgrade step from 5.4.7 to 5.4.9. It clears DoNotOverwriteOnUpdate on four user
 * fields stored in a JSON setting row. It runs the CalvanexSub and CalvanexStat migration scripts
 * and a topic-numbering update inside one serializable PostgreSQL transaction. It edits two nginx
 * templates, the Calvanex.Exam appsettings and two XML configs. It also swaps a Cyrillic label for
 * an English one in two notification templates. The file edits skip missing or blank files, and
 * the template and XML edits stop early once their target text is already in place.
 */
using Calvanex.Core;
using Calvanex.Core.Update;
using JALNOTIX.Core.Data.NHibernate;
using ServiceStack.OrmLite;
using ServiceStack.Text;
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Calvanex.UpdatePolicies.From_5_4_7_To_5_4_9
{
    #region Модель настроек полей пользователей

    /// <summary>
    /// Display and edit flags for one user field. A new instance is hidden, non-editable and not
    /// required, so a field missing from the stored JSON comes back with those flags.
    /// </summary>
    public class Property_5_4_7_To_5_4_9
    {
        public Property_5_4_7_To_5_4_9()
        {
            NotDisplay = true;
            NotEdit = true;
            IsRequired = false;
            CanEditVerified = false;
            NotTransferToAnotherSystem = false;
            DoNotOverwriteOnUpdate = false;
        }

        public bool NotDisplay { get; set; }
        public bool NotEdit { get; set; }
        public bool IsRequired { get; set; }
        public bool CanEditVerified { get; set; }
        public bool NotTransferToAnotherSystem { get; set; }
        public bool DoNotOverwriteOnUpdate { get; set; }
    }

    /// <summary>
    /// Shape of the JSON under the setting id 'calvanex/user-settings/fields-permissions'. Every
    /// field is pre-created, so the policy can set flags without null checks. A field absent from
    /// the stored JSON is written back with the default flags.
    /// </summary>
    public class UserSettingsModel_5_4_7_To_5_4_9
    {
        public UserSettingsModel_5_4_7_To_5_4_9()
        {
            Surname = new Surname();
            Name = new Name();
            GivenName = new GivenName();
            Login = new Login();
            Password = new Password();
            Company = new CompanyName();
            Number = new Number();
            Placement = new PlacementName();
            Appointments = new AppointmentNames();
            Email = new Email();
            Snils = new Snils();
            Birthday = new Birthday();
            Group = new GroupName();
            StudyFlow = new StudyFlowName();
            AdditionalProperty_0 = new AdditionalProperty_0();
            AdditionalProperty_1 = new AdditionalProperty_1();
            AdditionalProperty_2 = new AdditionalProperty_2();
            AdditionalProperty_3 = new AdditionalProperty_3();
            AdditionalProperty_4 = new AdditionalProperty_4();
        }

        public Surname Surname { get; set; }

        public Name Name { get; set; }

        public GivenName GivenName { get; set; }

        public Login Login { get; set; }

        public Password Password { get; set; }

        public CompanyName Company { get; set; }

        public Number Number { get; set; }

        public PlacementName Placement { get; set; }

        public AppointmentNames Appointments { get; set; }

        public Email Email { get; set; }

        public Snils Snils { get; set; }

        public Birthday Birthday { get; set; }

        public GroupName Group { get; set; }

        public StudyFlowName StudyFlow { get; set; }

        public AdditionalProperty_0 AdditionalProperty_0 { get; set; }

        public AdditionalProperty_1 AdditionalProperty_1 { get; set; }

        public AdditionalProperty_2 AdditionalProperty_2 { get; set; }

        public AdditionalProperty_3 AdditionalProperty_3 { get; set; }

        public AdditionalProperty_4 AdditionalProperty_4 { get; set; }
    }

    /// <summary>
    /// These empty subclasses only give each field its own type; all of them share the same flags
    /// and defaults.
    /// </summary>
    public class Surname : Property_5_4_7_To_5_4_9
    {
    }

    public class Name : Property_5_4_7_To_5_4_9
    {
    }

    public class GivenName : Property_5_4_7_To_5_4_9
    {
    }

    public class Login : Property_5_4_7_To_5_4_9
    {
    }

    public class Password : Property_5_4_7_To_5_4_9
    {
    }

    public class CompanyName : Property_5_4_7_To_5_4_9
    {
    }

    public class Number : Property_5_4_7_To_5_4_9
    {
    }

    public class PlacementName : Property_5_4_7_To_5_4_9
    {
    }

    public class AppointmentNames : Property_5_4_7_To_5_4_9
    {
    }

    public class Email : Property_5_4_7_To_5_4_9
    {
    }

    public class Snils : Property_5_4_7_To_5_4_9
    {
    }

    public class Birthday : Property_5_4_7_To_5_4_9
    {
    }

    public class GroupName : Property_5_4_7_To_5_4_9
    {
    }

    public class StudyFlowName : Property_5_4_7_To_5_4_9
    {
    }

    public class AdditionalProperty_0 : Property_5_4_7_To_5_4_9
    {
    }

    public class AdditionalProperty_1 : Property_5_4_7_To_5_4_9
    {
    }

    public class AdditionalProperty_2 : Property_5_4_7_To_5_4_9
    {
    }

    public class AdditionalProperty_3 : Property_5_4_7_To_5_4_9
    {
    }

    public class AdditionalProperty_4 : Property_5_4_7_To_5_4_9
    {
    }

    #endregion Модель настроек полей пользователей

    #region Политика Calvanex_5_4_7_to_5_4_9

    [Policy("5.4.7", "5.4.9", 24, CatalogueSchemaVersion = 37, ExamSchemaVersion = 56)]
    public class Policy : PolicyBase
    {
        public Policy(IDbConnectionFactory connectionFactory)
            : base(connectionFactory)
        {
        }

        protected override void ModifyExamData(JALNOTIX.Core.Data.IRepositoryFactory repoFactory, ISessionManager sessionManager)
        {
            var dbConnection = new NativeDbConnectionBasedOnExternalSessionManager(sessionManager);
            // Requires the setting row to exist: with no row, ExecuteScalar yields null and the
            // ToString call throws.
            var settingsJson = dbConnection.CreateDbCommand(@"SELECT value FROM setting WHERE id = 'calvanex/user-settings/fields-permissions'").ExecuteScalar().ToString();
            var userSettingsModel = JsonSerializer.DeserializeFromString<UserSettingsModel_5_4_7_To_5_4_9>(settingsJson);

            // Only these four flags change. Every other flag in the model keeps its stored value,
            // and JSON keys the model does not declare are lost on serialization.
            userSettingsModel.Name.DoNotOverwriteOnUpdate = false;
            userSettingsModel.Surname.DoNotOverwriteOnUpdate = false;
            userSettingsModel.GivenName.DoNotOverwriteOnUpdate = false;
            userSettingsModel.Login.DoNotOverwriteOnUpdate = false;

            settingsJson = JsonSerializer.SerializeToString<UserSettingsModel_5_4_7_To_5_4_9>(userSettingsModel);
            // Single quotes in the JSON are doubled so the whole value fits inside one SQL string
            // literal.
            var cammand = "UPDATE setting SET value='" + settingsJson.Replace("'", "''") + "' WHERE id = 'calvanex/user-settings/fields-permissions'";

            dbConnection.Connection.ExecuteSql(cammand);
        }

        public override void ModifyServicesStores(JALNOTIX.Core.IModule module)
        {
            // Uses its own Npgsql connection rather than ConnectionFactory or the exam session.
            using (var conn = JALNOTIX.Core.Data.PostgreSQLConnectionService.GetNpgsqlConnection())
            {
                conn.Open();

                // Both store changes share one serializable transaction. If any command throws
                // before Commit, disposing the transaction discards all of them.
                using (var t = conn.BeginTransaction(IsolationLevel.Serializable))
                {
                    ChangeCalvanexSubStore(conn);
                    ChangeCalvanexStatStore(conn);

                    t.Commit();
                }
            }
        }

        /// <summary>
        /// Order: nginx templates first, then the exam appsettings, then the two XML configs.
        /// </summary>
        public override void ModifyConfigApplicationSettings(JALNOTIX.Core.IModule module)
        {
            ModifyNginxConfig();
            ModifyCalvanexExamConfig();
            ModifyWebAndInvokerConfig(module);
        }

        public override void ModifyNotificationTemplates(JALNOTIX.Core.IModule module)
        {
            ModifyStudyFlowResponsibleNotificationTemplates();
            ModifyStudyFlowEmployeeNotificationTemplates();
        }

        private void ChangeCalvanexSubStore(IDbConnection conn)
        {
            using (IDbCommand command = conn.CreateCommand())
            {
                command.CommandText = GetMigrationScript("CalvanexSub");
                command.ExecuteNonQuery();
            }
        }

        private void ChangeCalvanexStatStore(IDbConnection conn)
        {
            using (IDbCommand command = conn.CreateCommand())
            {
                command.CommandText = GetMigrationScript("CalvanexStat");
                command.ExecuteNonQuery();
            }

            using (IDbCommand command = conn.CreateCommand())
            {
                // A guarded DO block that runs only if olimpstat.Topics exists. Number becomes the
                // integer between a leading 'Тема ' and the first dot, otherwise 0; for example,
                // 'Тема 12. Safety' gives 12 and 'Intro' gives 0.
                command.CommandText = @"
DO $$
BEGIN
    IF EXISTS (SELECT FROM information_schema.tables WHERE table_schema = 'olimpstat' AND table_name = 'Topics') THEN
        UPDATE olimpstat.""Topics"" SET ""Number"" = CASE WHEN ""Name"" ~ '^Тема [0-9]+\.' THEN CAST(SUBSTRING(""Name"" FROM '^Тема ([0-9]+)\.') AS INTEGER) ELSE 0 END;
    END IF;
END $$;
";
                command.ExecuteNonQuery();
            }
        }

        private void ModifyNginxConfig()
        {
            // Each edit targets a template file from CalvanexPaths and is anchored on a line
            // already in that template. {node_hostname} is passed through as literal text inside
            // the block.
            AddBlockAfterBlockDeleteOld(new[] {
                "	location /Admin/LocalClusterManagement/Add {",
                "		proxy_pass {node_hostname};",
                "		proxy_set_header X-Calvanex-Local-Proxy-IP $server_addr;",
                "		proxy_read_timeout 600s;",
                "		proxy_send_timeout 600s;",
                "	}",
            }, "location /Admin/SubscriptionPage/StartUpdateCoursesViaZipArchive {",
                CalvanexPaths.Default.NginxNodeConfTemplate);
            AddLinesAfterLine(new[] {
                "	large_client_header_buffers 4 32k;",
            },
                "limit_req_zone $binary_remote_addr zone=limit_upload:10m rate=1r/s;",
                CalvanexPaths.Default.NginxConfTemplate);
            AddBlockAfterBlockDeleteOld(new[] {
                "	location /Admin/UserActivity/Track {",
                "		proxy_pass http://127.0.0.1:9049/api/useractivity/track;",
                "		client_body_buffer_size 16k;",
                "		proxy_set_header Host $host;",
                "		proxy_set_header X-Real-IP $remote_addr;",
                "		proxy_set_header X-Forwarded-For $proxy_add_x_forwarded_for;",
                "		proxy_set_header X-Calvanex-Local-Proxy-IP $server_addr;",
                "	}",
            }, "location ~* /api-exam/([\\w\\W]+) {",
                CalvanexPaths.Default.NginxNodeConfTemplate);
        }

        private void ModifyCalvanexExamConfig()
        {
            // The path is resolved under the platform root. A missing or blank file means nothing
            // is written.
            var configPath = Path.Combine(CalvanexPaths.Default.PlatformPaths.Root, "microservices/Calvanex.Exam/appsettings.json");
            if (!File.Exists(configPath))
            {
                return;
            }

            var json = File.ReadAllText(configPath);
            if (string.IsNullOrWhiteSpace(json))
            {
                return;
            }

            // Only keys modelled by CalvanexExamConfig survive this rewrite. The file is always
            // rewritten, even when the limit already has this value.
            var examConfig = JsonSerializer.DeserializeFromString<_5_4_7_to_5_4_9.CalvanexExamConfig>(json);
            // Kestrel and Limits are created when absent, so the limit can always be set.
            if (examConfig.Kestrel == null)
            {
                examConfig.Kestrel = new _5_4_7_to_5_4_9.Kestrel();
            }
            if (examConfig.Kestrel.Limits == null)
            {
                examConfig.Kestrel.Limits = new _5_4_7_to_5_4_9.Limits();
            }
            // 32768 = 32 × 1024, the same size as the 32k header buffers added to the nginx
            // template above.
            examConfig.Kestrel.Limits.MaxRequestLineSize = 32768;
            File.WriteAllText(configPath, JsvFormatter.Format(JsonSerializer.SerializeToString(examConfig)));
        }

        private void ModifyWebAndInvokerConfig(JALNOTIX.Core.IModule module)
        {
            var invokerConfigPath = Path.Combine(CalvanexPaths.Default.PlatformPaths.Root, "JALNOTIX.Invoker.exe.config");
            // The invoker config sits under the platform root, while web.config sits in the
            // module's own location.
            var webConfigPath = Path.Combine(module.Context.Location, "web.config");

            UpdateCleanSchedulerSection(invokerConfigPath);
            UpdateCleanSchedulerSection(webConfigPath);
        }

        /// <summary>
        /// Renames the setting attribute from CourseCleanJobScheduleTime to CleanJobScheduleTime
        /// and keeps its value. The file is saved only when the old name is found, so running it
        /// again changes nothing. XDocument.Load throws for a missing file, and SingleOrDefault
        /// throws when more than one setting has the old name.
        /// </summary>
        private void UpdateCleanSchedulerSection(string filePath)
        {
            var xml = XDocument.Load(filePath);
            var oldPropertyElement = xml.Elements("configuration")?
                .Elements("applicationSettings")?
                .Elements("JALNOTIX.Core.Properties.Settings")?
                .Descendants("setting")?
                .SingleOrDefault(os => (string)os.Attribute("name") == "CourseCleanJobScheduleTime");

            if (oldPropertyElement != null)
            {
                oldPropertyElement.Attribute("name").SetValue("CleanJobScheduleTime");
                xml.Save(filePath);
            }
        }

        /// <summary>
        /// Skips a missing or blank file and returns before writing when the English Profile block
        /// is already present. Otherwise it swaps the Cyrillic-labelled block for the English one.
        /// If neither block is found, Replace changes nothing, but the file is still rewritten with
        /// identical text.
        /// </summary>
        private static void ModifyStudyFlowEmployeeNotificationTemplates()
        {
            var filePath = CalvanexPaths.Default.StudyFlowEmployeeNotificationTemplatesEnFilePath;
            var content = ReadFile(filePath);
            if (content == string.Empty)
            {
                return;
            }

            if (content.Contains(@"
-----BEGIN PROFILE TEMPLATE (for [profiles])-----
<li>Profile ""[profile-name]""</li>
-----END PROFILE TEMPLATE-----"))
            {
                return;
            }

            var result = content.Replace(@"
-----BEGIN PROFILE TEMPLATE (for [profiles])-----
<li>Профиль ""[profile-name]""</li>
-----END PROFILE TEMPLATE-----",
                                         @"
-----BEGIN PROFILE TEMPLATE (for [profiles])-----
<li>Profile ""[profile-name]""</li>
-----END PROFILE TEMPLATE-----");

            File.WriteAllText(filePath, result);
        }

        /// <summary>
        /// Follows the same pattern as the employee template, but for the [unassigned-profiles]
        /// block and the Course label.
        /// </summary>
        private static void ModifyStudyFlowResponsibleNotificationTemplates()
        {
            var filePath = CalvanexPaths.Default.StudyFlowResponsibleNotificationTemplatesEnFilePath;
            var content = ReadFile(filePath);
            if (content == string.Empty)
            {
                return;
            }

            if (content.Contains(@"
-----BEGIN PROFILE TEMPLATE (for [unassigned-profiles])-----
<li>Course ""[profile-name]""</li>
-----END PROFILE TEMPLATE-----"))
            {
                return;
            }

            var result = content.Replace(@"
-----BEGIN PROFILE TEMPLATE (for [unassigned-profiles])-----
<li>Курс ""[profile-name]""</li>
-----END PROFILE TEMPLATE-----",
                                         @"
-----BEGIN PROFILE TEMPLATE (for [unassigned-profiles])-----
<li>Course ""[profile-name]""</li>
-----END PROFILE TEMPLATE-----");

            File.WriteAllText(filePath, result);
        }

        /// <summary>
        /// Returns string.Empty both for a missing file and for one holding only whitespace, so
        /// callers need to test just one value.
        /// </summary>
        private static string ReadFile(string path)
        {
            if (!File.Exists(path))
            {
                return string.Empty;
            }

            var content = File.ReadAllText(path);
            if (!string.IsNullOrWhiteSpace(content))
            {
                return content;
            }

            return string.Empty;
        }
    }

    #endregion Политика Calvanex_5_4_7_to_5_4_9
}
