/*
 * Update step from 5.4.1 to 5.4.3, run through the PolicyBase overrides. It edits configuration
 * files: the nginx node template, the Sink appsettings.json and the module's web.config. It
 * appends course sections to the Russian and English supervisor notification templates. On the
 * catalogue database it copies the default node's SMTP settings to activated nodes, rewrites
 * excluded permission paths to short codes, and recomputes each SCORM material's multimedia flag
 * from its package. On the exam database it inserts missing report templates and recomputes each
 * cached course's HasTickets from its package. A failure while reading one package is logged as a
 * warning, and the loop moves on to the next item.
 */
using Npgsql;
using Calvanex.Courses.Extensions;
using Calvanex.Core;
using Calvanex.Core.Update;
using Calvanex.Domain.Catalogue;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using ServiceStack.OrmLite;
using ServiceStack.Text;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Calvanex.UpdatePolicies._5_4_1_to_5_4_3;
using Calvanex.UpdatePolicies._5_4_1_to_5_4_3.Packages;
using Calvanex.I18N.Domain;
using Calvanex.Reporting;

namespace Calvanex.UpdatePolicies.From_5_4_1_To_5_4_3
{
    [Policy("5.4.1", "5.4.3", 20, CatalogueSchemaVersion = 29, ExamSchemaVersion = 47)]
    public class Policy : PolicyBase
    {
        /// <summary>
        /// Key of the global storage row that holds the serialized SMTP settings. Each node has its
        /// own row under this key, told apart by NodeId.
        /// </summary>
        private const string SmtpSettingsStorageKey =
            "Calvanex.Domain.Catalogue, Version=1.0.0.0, Culture=neutral, PublicKeyToken=bd83c7d5d855788a::Calvanex.Domain.Catalogue.Entities.SmtpSettings";

        public Policy(IDbConnectionFactory connectionFactory) : base(connectionFactory)
        {
        }

        /// <summary>
        /// Makes three edits in sequence: the nginx template through the base-class line and block
        /// helpers, then the Sink appsettings.json, then the web.config in the module's location
        /// folder.
        /// </summary>
        public override void ModifyConfigApplicationSettings(IModule module)
        {
            AddLinesAfterLine(new[] { "\t\tproxy_set_header X-Calvanex-Local-Proxy-IP $server_addr;" },
                "proxy_pass ", CalvanexPaths.Default.NginxNodeConfTemplate);

            // The block is passed as literal text, so {node_hostname} stays a placeholder in the
            // template and is not expanded here. 18000s is five hours for both read and send, and
            // 12288m is 12 GiB of request body, which suits large registry-file uploads.
            AddBlockAfterBlockDeleteOld(new[] {"\tlocation /Admin/ReportV2/UploadFromRegistryFile {",
                    "\t\tproxy_pass {node_hostname};" ,
                    "\t\tproxy_set_header X-Calvanex-Local-Proxy-IP $server_addr;",
                    "\t\tproxy_read_timeout 18000s;",
                    "\t\tproxy_send_timeout 18000s;",
                    "\t\tclient_max_body_size 12288m;",
                    "\t}" },
                "location /Admin/ExamsNotifications/ {", CalvanexPaths.Default.NginxNodeConfTemplate);

            ModifyCalvanexSinkConfig();

            UpMvcInConfig(Path.Combine(module.Context.Location, "web.config"));            
        }

        public override void ModifyNotificationTemplates(IModule module)
        {
            // Both language files get the same appended text. Each call skips its file when the
            // text is already present, so a second run writes nothing.
            ModifySupervisorsNotificationTemplate(CalvanexPaths.Default.SupervisorsNotificationTemplatesRuFilePath);
            ModifySupervisorsNotificationTemplate(CalvanexPaths.Default.SupervisorsNotificationTemplatesEnFilePath);
        }

        /// <summary>
        /// Each of the three steps opens its own connection. The SMTP and permission changes are
        /// committed in their own transactions before any material is touched.
        /// </summary>
        protected override void ModifyCatalogueData()
        {
            UpdateSmtpSettings();

            UpdatePermitions();

            var cryptoService = MakeCryptoServices4Courses();
            // Scorm packages are read through the course crypto service, while ScormExternal
            // packages use a service that applies no encryption.
            var noEncrytionCryptoService = new NoEncryptionCryptoService_5_4_3();

            using (var catalogue = ConnectionFactory.OpenDbConnection())
            {
                // Select loads every material row, and the filter runs in memory. ToList takes a
                // snapshot, so the Update calls inside the loop do not disturb the enumeration.
                foreach (var material in catalogue.Select<Material_5_4_1_To_5_4_3>()
                    .Where(m => m.CourseHasScorms.HasValue && m.CourseHasScorms.Value).ToList())
                {
                    // The try is per material, so a missing or unreadable package logs a warning
                    // and the remaining materials are still processed. A material of any other
                    // type with the SCORM flag set passes through the try without changes.
                    try
                    {
                        var coursePackagePath = Path.Combine(CalvanexPaths.Default.Courses, material.FileName);

                        if (material.MaterialType == MaterialType.Scorm)
                        {
                            using (var reader = new EcpCoursePackageReader_5_4_3(coursePackagePath, cryptoService))
                            {
                                SetCourseHasMultimediaFlagToMaterial(reader, catalogue, material);
                            }
                        }
                        else if (material.MaterialType == MaterialType.ScormExternal)
                        {
                            using (var reader = new EcpCoursePackageReader_5_4_3(coursePackagePath, noEncrytionCryptoService))
                            {
                                SetCourseHasMultimediaFlagToMaterial(reader, catalogue, material);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Warn(ex);
                    }
                }
            }
        }

        /// <summary>
        /// First inserts any missing report templates. Then, for each cached course, it sets
        /// HasTickets from the course's package and saves the course.
        /// </summary>
        protected override void ModifyExamData(IRepositoryFactory repoFactory, ISessionManager sessionManager)
        {
            TryAddTrainingRequestTemplate(sessionManager);

            // The repository works on the connection of the session manager passed in by the base
            // class.
            var courses = new DisconnectedCachedCourseRepository_5_4_1_To_5_4_3(new NativeDbConnectionBasedOnExternalSessionManager(sessionManager));
            var cryptoService = MakeCryptoServices4Courses();

            foreach (var course in courses.GetAll())
            {
                try
                {
                    var coursePath = Path.Combine(CalvanexPaths.Default.Courses, course.Filename);

                    // When the package file is absent, the course is skipped: HasTickets keeps its
                    // old value and no Update is issued.
                    if (!File.Exists(coursePath))
                    {
                        continue;
                    }

                    using (var reader = new EcpCoursePackageReader_5_4_3(coursePath, cryptoService))
                    {
                        var tickets = reader.OpenTicketsPartition();
                        // With the null-conditional chain, a package with no tickets partition
                        // gives null, an empty partition gives false, and one ticket or more gives
                        // true.
                        course.HasTickets = tickets?.Members?.Any();
                    }

                    // The update is written even when HasTickets came out null, so an earlier
                    // value is overwritten with null.
                    courses.Update(course);
                }
                catch (Exception ex)
                {
                    Log.Warn(ex);
                }
            }
        }

        /// <summary>
        /// Sets CourseHasMultimedia to true when the course partition has any file in the course
        /// images folder or with one of the listed audio, video or bin extensions, and false
        /// otherwise. OrmLite's Update then rewrites the whole material row, matched by its Id.
        /// </summary>
        private static void SetCourseHasMultimediaFlagToMaterial(
            EcpCoursePackageReader_5_4_3 reader, IDbConnection connection, Material_5_4_1_To_5_4_3 material)
        {
            var partition = reader.OpenCoursePartition();

            bool hasMultimedia = partition.AnyFilesByExtensions(MultimediaExtensions.courceimagesFolder, MultimediaExtensions.mp4Extension,
                                                                MultimediaExtensions.flvExtension, MultimediaExtensions.mp3Extension,
                                                                MultimediaExtensions.wavExtension, MultimediaExtensions.binExtension);
            material.CourseHasMultimedia = hasMultimedia;
            connection.Update(material);
        }

        /// <summary>
        /// Each call builds a new service. Callers build one per method and reuse it for every
        /// package in their loop.
        /// </summary>
        private static ICryptoService_5_4_3 MakeCryptoServices4Courses()
        {
            return new CryptoService_5_4_3(new FileSystemDistributionInfoProvider_5_4_3("Calvanex"));
        }

        /// <summary>
        /// Copies the default node's SMTP settings to every other activated node, but only when
        /// they are not already shared. The settings JSON gets ForAllNodes set to true; one copy is
        /// inserted for each other activated node; the default node's stored value is updated; and
        /// the matching SmtpSettings row gets its flag. Every early return comes before the first
        /// write, so leaving without Commit changes nothing.
        /// </summary>
        private void UpdateSmtpSettings()
        {
            using (var sqlConnection = ConnectionFactory.OpenDbConnection())
            {
                using (var transaction = sqlConnection.OpenTransaction())
                {
                    var smtpSettings = sqlConnection.FirstOrDefault<GlobalStoragePartition_5_4_1_To_5_4_3>(e => e.Key == SmtpSettingsStorageKey && e.NodeId == JALNOTIX.Core.Platform.DefaultNode.Id);
                    if (smtpSettings == null || string.IsNullOrWhiteSpace(smtpSettings.Value))
                        return;

                    var currentSmtpSettings = JsonSerializer.DeserializeFromString<SmtpSettings_5_4_1_To_5_4_3>(smtpSettings.Value);
                    // Settings already marked ForAllNodes count as migrated. This guard keeps a
                    // rerun from inserting copies a second time.
                    if (currentSmtpSettings == null || currentSmtpSettings.ForAllNodes)
                        return;

                    // An activated node is any node whose activation key is not null. The default
                    // node may be among them and is filtered out below.
                    var activateNodes = sqlConnection.Select<Node_5_4_1_To_5_4_3>(e => e.ActivatableNodeActivationKey != null);
                    if (activateNodes == null || activateNodes.Count == 0)
                        return;

                    currentSmtpSettings.ForAllNodes = true;
                    var value = JsonSerializer.SerializeToString(currentSmtpSettings);
                    // The default node is skipped here because its existing row is updated in
                    // place below rather than inserted again.
                    foreach (var node in activateNodes.Where(e => e.Id != JALNOTIX.Core.Platform.DefaultNode.Id))
                    {
                        sqlConnection.Insert(new GlobalStoragePartition_5_4_1_To_5_4_3
                        {
                            Key = SmtpSettingsStorageKey,
                            Value = value,
                            NodeId = node.Id,
                        });
                    }

                    // UpdateOnly writes only the Value column of the default node's row under the
                    // settings key, so that row carries the same JSON as the copies.
                    sqlConnection.UpdateOnly<GlobalStoragePartition_5_4_1_To_5_4_3, string>(
                        new GlobalStoragePartition_5_4_1_To_5_4_3 { Value = value },
                        e => e.Value,
                        e => e.NodeId == JALNOTIX.Core.Platform.DefaultNode.Id && e.Key == SmtpSettingsStorageKey);

                    // The Id comes from the deserialized JSON and names the SmtpSettings table row
                    // to flag. Only its ForAllNodes column is written.
                    sqlConnection.UpdateOnly<SimplestSmtpSettings_5_4_1_To_5_4_3, bool>(
                        new SimplestSmtpSettings_5_4_1_To_5_4_3 { ForAllNodes = true },
                        e => e.ForAllNodes,
                        e => e.Id == currentSmtpSettings.Id);

                    // The inserts and both updates become visible together, or none of them do.
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Runs one conditional insert per report template on the session's connection. Each
        /// statement inserts only when no report with that name exists, so running the method again
        /// adds no duplicates.
        /// </summary>
        private static void TryAddTrainingRequestTemplate(ISessionManager sessionManager)
        {
            JALNOTIX.Core.Data.Sql.ExecuteNonQuery(
                GetInsertReportSql(
                    ReportNames.TrainingRequestTemplate,
                    "TrainingRequestTemplate.xml",
                    ReportType.TrainingRequestTemplate) ?? "", sessionManager);

            JALNOTIX.Core.Data.Sql.ExecuteNonQuery(
                GetInsertReportSql(
                    ReportNames.BriefingResult06,
                    "BriefingResult06.xml",
                    ReportType.BriefingResult) ?? "", sessionManager);

            JALNOTIX.Core.Data.Sql.ExecuteNonQuery(
                GetInsertReportSql(
                    ReportNames.ProfilesProtocol06,
                    "ProfilesProtocol06.xml",
                    ReportType.ProfilesProtocol) ?? "", sessionManager);

            JALNOTIX.Core.Data.Sql.ExecuteNonQuery(
                GetInsertReportSql(
                    ReportNames.ProfilesProtocol07,
                    "ProfilesProtocol07.xml",
                    ReportType.ProfilesProtocol) ?? "", sessionManager);

            JALNOTIX.Core.Data.Sql.ExecuteNonQuery(
                GetInsertReportSql(
                    ReportNames.Protocol12,
                    "Protocol12.xml",
                    ReportType.ProfilesProtocol) ?? "", sessionManager);

            JALNOTIX.Core.Data.Sql.ExecuteNonQuery(
                GetInsertReportSql(
                    ReportNames.Protocol13,
                    "Protocol13.xml",
                    ReportType.ProfilesProtocol) ?? "", sessionManager);

            JALNOTIX.Core.Data.Sql.ExecuteNonQuery(
                GetInsertReportSql(
                    ReportNames.Protocol14,
                    "Protocol14.xml",
                    ReportType.ProfilesProtocol) ?? "", sessionManager);
        }

        /// <summary>
        /// Builds an INSERT ... SELECT guarded by NOT EXISTS on the name. Single quotes in the name
        /// are doubled, so a name such as O'Brien becomes O''Brien in both the value and the check.
        /// Each call generates a new Guid, writes the report type as its integer value, and writes
        /// isusertemplate as the text 'true'.
        /// </summary>
        private static string GetInsertReportSql(string name, string templatePath, ReportType reportType)
        {
            var escapedName = name?.Replace("'", "''");

            return string.Format("INSERT INTO reports(guid, name, reporttype, templatepath, isusertemplate)\r\n                SELECT '{0}', '{1}', {2}, '{3}', '{4}' WHERE NOT EXISTS(SELECT 1 FROM reports WHERE name = '{5}');",
                Guid.NewGuid(), escapedName, (int)reportType, templatePath, "true", escapedName);
        }

        /// <summary>
        /// Rewrites full permission paths in excludedpermissions to short codes in both users and
        /// LDAP rules, in one transaction. One path may expand to several codes, e.g.
        /// /Calvanex/Courses/TreeInfo becomes Q,2M,2N,2Q.
        /// </summary>
        private void UpdatePermitions()
        {
            var dictionary = new Dictionary<string, string>()
            {
                { "/Calvanex/ExamSettings", "0" },
                { "/Calvanex/Profiles", "1" },
                { "/Calvanex/Normative", "2" },
                { "/Calvanex/Competition", "3" },
                { "/Calvanex/About/Client", "4" },
                { "/Calvanex/About/Server", "5" },
                { "/Calvanex/Materials/Switch", "6" },
                { "/Calvanex/Admin/Users/AdminSystemUsers", "7" },
                { "/Calvanex/Admin/Users/AdminAllNodesUsers", "8" },
                { "/Calvanex/Admin/Users/CanChangeAuthMethod", "9" },
                { "/Calvanex/Admin/AdminAccessLevels", "A" },
                { "/Calvanex/Admin/ViewSecurityEventLog", "B" },
                { "/Calvanex/Admin/Activation", "C" },
                { "/Calvanex/Admin/Backup/CreateAndRestore", "D" },
                { "/Calvanex/Admin/LDAP/ManageSchemas", "E" },
                { "/Calvanex/Admin/LDAP/ManagePermissionRules", "F" },
                { "/Calvanex/Admin/SmtpSettings/ManageSmtpSettings", "G" },
                { "/Calvanex/Admin/UserSettings", "H" },
                { "/Calvanex/Admin/ImportData", "I" },
                { "/Calvanex/Admin/MonitoringServiceSettings/ManageMonitoringServiceSettings", "J" },
                { "/Calvanex/Admin/ProxyServerSettings/ManageProxyServerSettings", "K" },
                { "/Calvanex/Admin/AuthScheme/Switch", "L" },
                { "/Calvanex/Admin/LmsIntegration", "M" },
                { "/Calvanex/Admin/ShowNodeName", "N" },
                { "/Calvanex/Courses/DeleteTickets", "O" },
                { "/Calvanex/Courses/ViewTickets", "P" },
                { "/Calvanex/Courses/TreeInfo", "Q,2M,2N,2Q" },
                { "/Calvanex/Courses/ManageSubscription", "R" },
                { "/Calvanex/KnowledgeControl/Profiles/ScheduleMove", "S" },
                { "/Calvanex/KnowledgeControl/Profiles/FinishProfiles", "T" },
                { "/Calvanex/KnowledgeControl/Profiles/DeleteResults", "U" },
                { "/Calvanex/KnowledgeControl/Courses/ReadActivity", "V" },
                { "/Calvanex/KnowledgeControl/Courses/ReadProtocol", "W" },
                { "/Calvanex/KnowledgeControl/Courses/ReadV2", "X" },
                { "/Calvanex/KnowledgeControl/Courses/Write", "Y" },
                { "/Calvanex/KnowledgeControl/Courses/ViewResults", "Z" },
                { "/Calvanex/KnowledgeControl/Monitoring/ProfileArchive", "10" },
                { "/Calvanex/KnowledgeControl/Monitoring/ProtocolNumerators", "11" },
                { "/Calvanex/KnowledgeControl/Monitoring/PrepareResults", "12" },
                { "/Calvanex/KnowledgeControl/Monitoring/PreparationMonitoring", "13" },
                { "/Calvanex/KnowledgeControl/Monitoring/PrepareResultsDelete", "14" },
                { "/Calvanex/KnowledgeControl/Monitoring/StudyFlowsMonitoring", "15" },
                { "/Calvanex/KnowledgeControl/Monitoring/Reason", "16" },
                { "/Calvanex/KnowledgeControl/Monitoring/View", "17" },
                { "/O/K/M/sf", "18" },
                { "/O/K/M/OUP", "19" },
                { "/O/K/M/PT", "1A" },
                { "/Calvanex/KnowledgeControl/AppointmentTable/View", "1B" },
                { "/O/K/M/CA/Sf", "1C" },
                { "/O/K/M/CA/Ea", "1D" },
                { "/O/K/M/P/Sf", "1E" },
                { "/Calvanex/LocalCluster/Nodes/Manage", "1F" },
                { "/Calvanex/LocalCluster/Nodes/StartStop", "1G" },
                { "/Calvanex/LocalCluster/Nodes/AdminCluster", "1H" },
                { "/Calvanex/LocalCluster/UserCourses/Share", "1K" },
                { "/Calvanex/Registration/Commissions", "1L" },
                { "/Calvanex/Registration/Companies", "1M" },
                { "/Calvanex/Registration/Employees", "1N" },
                { "/Calvanex/Registration/Groups", "1O" },
                { "/Calvanex/Registration/Positions", "1P" },
                { "/Calvanex/Registration/Placements", "1Q" },
                { "/Calvanex/Registration/StudyFlows", "1R" },
                { "/Calvanex/Registration/LdapOperations", "1S" },
                { "/Calvanex/Registration/TransferEmployees", "1T" },
                { "/Calvanex/Registration/DeleteEmployees", "1U" },
                { "/Calvanex/Registration/Print", "1V" },
                { "/Calvanex/Registration/RegistrationStudyFlowsInEmployeePage", "1W" },
                { "/Calvanex/Registration/RegistrationKnowledgeControlReasonInEmployeePage", "1X" },
                { "/Calvanex/Registration/TransferProfiles", "1Y" },
                { "/Calvanex/Registration/AuthSchemesFilter", "1Z" },
                { "/Calvanex/Registration/EditVerifiedEmployees", "20" },
                { "/Calvanex/Registration/InheritIndirectProfiles", "21" },
                { "/Calvanex/Registration/StudyFlowsDelete", "22" },
                { "/Calvanex/Reports/ManageProfilesReportTemplates", "23" },
                { "/O/R/MRT", "24" },
                { "/Calvanex/Reports/ManageProtocolTemplates", "25" },
                { "/O/R/MPRT", "26" },
                { "/Calvanex/Reports/ManageReportTemplates", "27" },
                { "/Calvanex/Reports/ManageProfilesProtocolTemplates", "28" },
                { "/O/R/MPAT", "29" },
                { "/O/R/PEA", "2A" },
                { "/O/R/PR", "2B" },
                { "/O/R/PM", "2C" },
                { "/O/R/SF", "2D" },
                { "/O/R/BJ", "2E" },
                { "/O/R/SRRT", "2F" },
                { "/Calvanex/UserCourses/Create", "2G" },
                { "/Calvanex/UserTests/Generate", "2H" },
                { "/Calvanex/UserTests/ManageCategories", "2I" },
                { "/Calvanex/Briefings/Intro/Manage", "2J,2R" },
                { "/Calvanex/Briefings/Intro/ViewResults", "2K" },
            };

            using (var connection = ConnectionFactory.OpenDbConnection())
            {
                using (var transaction = connection.OpenTransaction())
                {
                    // One command object is reused, with its text replaced for each statement.
                    // Each dictionary entry issues two updates, one per table, all inside the
                    // single transaction.
                    using (var cmd = connection.CreateCommand())
                    {
                        foreach (var item in dictionary)
                        {
                            // \M is the PostgreSQL end-of-word anchor, so a path matches only
                            // where a word ends. This keeps
                            // /Calvanex/KnowledgeControl/Monitoring/PrepareResults from rewriting
                            // the start of PrepareResultsDelete. The LIKE test only narrows the
                            // rows, and the regex decides each replacement.
                            cmd.CommandText = "UPDATE users SET excludedpermissions= REGEXP_REPLACE(excludedpermissions,'" + Regex.Escape(item.Key) + @"\M','" + item.Value + "', 'g') WHERE excludedpermissions Like '%" + item.Key + "%';";
                            // Rows that do not contain the path are left alone by the WHERE
                            // clause. In the rows it does match, every occurrence ending at a word
                            // boundary is replaced, because of the 'g' flag.
                            cmd.ExecuteNonQuery();
                            
                            // The same rewrite is applied to the excluded permissions of LDAP
                            // permission rules, so users and rules use matching codes.
                            cmd.CommandText = "UPDATE ldappermissionrules SET excludedpermissions= REGEXP_REPLACE(excludedpermissions,'" + Regex.Escape(item.Key) + @"\M','" + item.Value + "', 'g') WHERE excludedpermissions Like '%" + item.Key + "%';";
                            cmd.ExecuteNonQuery();
                        }
                    }

                    // If any statement throws, Commit is never reached, and none of the rewrites
                    // across either table are kept.
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Reads the Sink appsettings.json under the platform root, clears the proxy address, login
        /// and password, and writes the file back. A missing or blank file is left untouched. The
        /// JSON is rebuilt from CalvanexSinkConfig, so only the keys modelled there are written
        /// back.
        /// </summary>
        private static void ModifyCalvanexSinkConfig()
        {
            string calvanexSinkConfigFilePath = Path.Combine(CalvanexPaths.Default.PlatformPaths.Root, "microservices/Calvanex.Sink/appsettings.json");

            if (!File.Exists(calvanexSinkConfigFilePath))
                return;

            string data = File.ReadAllText(calvanexSinkConfigFilePath);
            if (string.IsNullOrWhiteSpace(data))
                return;

            var calvanexSinkConfig = JsonSerializer.DeserializeFromString<CalvanexSinkConfig>(data);
            // Only the three proxy values are cleared. BypassProxyOnLocal, the URLs, logging and
            // connection strings keep their read values.
            calvanexSinkConfig.ProxyAddress = string.Empty;
            calvanexSinkConfig.ProxyLogin = string.Empty;
            calvanexSinkConfig.ProxyPassword = string.Empty;

            string newCalvanexSinkConfigData = JsonSerializer.SerializeToString(calvanexSinkConfig);

            // JsvFormatter indents the compact serialized text, so the rewritten file stays
            // readable.
            var formatCalvanexSinkConfigData = JsvFormatter.Format(newCalvanexSinkConfigData);

            File.WriteAllText(calvanexSinkConfigFilePath, formatCalvanexSinkConfigData);
        }

        /// <summary>
        /// Loads web.config, saves an unmodified backup next to it at the path PolicyBase chooses,
        /// then adds an appSettings entry that raises aspnet:MaxJsonDeserializerMembers to 150000
        /// and saves the file in place.
        /// </summary>
        private static void UpMvcInConfig(string filePath)
        {
            var webConfigDoc = XDocument.Load(filePath);
            var appSetting = webConfigDoc.Element("configuration").Element("appSettings");

            // The backup is written before the new element is added, so it holds the original
            // configuration.
            webConfigDoc.Save(PolicyBase.GetBackupConfigPath(filePath));

            appSetting.Add(XElement.Parse(@"<add key=""aspnet:MaxJsonDeserializerMembers"" value=""150000"" />"));

            webConfigDoc.Save(filePath);
        }

        /// <summary>
        /// Appends the profile-courses and course template sections to a supervisor notification
        /// template. The file is left alone when it is missing, blank, or already contains the
        /// exact block.
        /// </summary>
        private static void ModifySupervisorsNotificationTemplate(string templateFilePath)
        {
            string cFileData = ReadFile(templateFilePath);
            if (cFileData == string.Empty)
                return;

            var addCourseTemplatesData =
                "\r\n-----BEGIN PROFILE-COURSES TEMPLATE (for [profile-courses])-----" +
                "\r\n<ol>" +
                "\r\n\t[courses]" +
                "\r\n</ol>" +
                "\r\n-----END PROFILE-COURSES TEMPLATE-----" +
                "\r\n-----BEGIN COURSE TEMPLATE (for [courses])-----" +
                "\r\n<li><strong>[course-code]</strong> [course-name]</li>" +
                "\r\n-----END COURSE TEMPLATE-----";

            // The check is an exact substring match on the whole block, including its CRLF line
            // breaks. A copy with other line endings or spacing will not match, and the block
            // would be appended again.
            if (cFileData.Contains(addCourseTemplatesData))
                return;

            // The extra CRLF keeps the new block from running onto the last existing line. Because
            // the block itself starts with a CRLF, a blank line separates the old text from the
            // new.
            cFileData += "\r\n" + addCourseTemplatesData;

            File.WriteAllText(templateFilePath, cFileData);
        }

        /// <summary>
        /// Missing and whitespace-only files both come back as an empty string, which callers treat
        /// as nothing to edit.
        /// </summary>
        private static string ReadFile(string path)
        {
            if (!File.Exists(path))
                return string.Empty;

            var templateFileData = File.ReadAllText(path);

            return string.IsNullOrWhiteSpace(templateFileData)
                ? string.Empty
                : templateFileData;
        }
    }
}
