/*
 * Update step from 3.0.4 to 3.1.0. Before the module loads, it runs the current executable with
 * the MigrationModules.MigrateDbTo310 argument unless Calvanex.db2 already exists in the data
 * folder, and it fails the update on a non-zero exit code. After loading, ModifyData makes sure
 * three custom reports with fixed GUIDs exist, each replacing an older counterpart. All three use
 * one Report repository inside the base class's serializable unit of work.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Calvanex.Configuration;
using Calvanex.Core;
using Calvanex.Core.Update;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.I18N.Domain;
using Report = Calvanex.Domain.LearningCenter.Entities.Report;
using Calvanex.Reporting;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using JALNOTIX.Core.Logging;

namespace Calvanex.UpdatePolicies.From_3_0_4_To_3_1_0
{
    [Policy("3.0.4", "3.1.0")]
    public class Policy : PolicyBase
    {
        public override void BeforeModuleLoaded()
        {
            // An existing Calvanex.db2 is taken to mean the database migration has already been
            // done, so the child process is not started again.
            var dataPath = Path.Combine(PlatformPaths.Default.Data, "Calvanex.db2");
            if (File.Exists(dataPath))
            {
                return;
            }

            // The child is the running program itself, found in the platform root by process name
            // and started without a shell or window; the method blocks until it exits.
            var startInfo = new ProcessStartInfo(
                Path.Combine(PlatformPaths.Default.Root, Process.GetCurrentProcess().ProcessName),
                "MigrationModules.MigrateDbTo310")
                {
                    UseShellExecute = false,
                    CreateNoWindow = true,
                };
            var process = Process.Start(startInfo);
            process.WaitForExit();
            if (process.ExitCode != 0)
            {
                throw new Exception("MigrationModules.MigrateDbTo310 failed");
            }
        }

        /// <summary>
        /// Looks for the new report by GUID or by its Protocol07.xml template path; if either is
        /// found, nothing changes. Otherwise the report with the old GUID, if any, is deleted, and
        /// a new unlocked user-template report is saved.
        /// </summary>
        private static void ReplaceCertificateForCompanies(IRepository<Report, int> repo)
        {
            var certForCompaniesGuid = new Guid("ddfdefbb-d8a5-4be2-b76e-fb6be3b19fc2");

            var certForCompanies = repo.FirstOrDefault(r => r.Guid == certForCompaniesGuid || r.TemplatePath == "Protocol07.xml");
            if (certForCompanies == null)
            {
                var certForCompaniesOldGuid = new Guid("9d4b8e66-2999-4cca-b17d-ae204514630e");
                var certForCompaniesOld = repo.FirstOrDefault(r => r.Guid == certForCompaniesOldGuid);
                if (certForCompaniesOld != null)
                {
                    repo.Delete(certForCompaniesOld);
                }
                repo.Save(new Report
                {
                    Guid = certForCompaniesGuid,
                    Name = ReportNames.Protocol07,
                    ReportType = ReportType.Custom,
                    TemplatePath = "Protocol07.xml",
                    IsLocked = false,
                    IsUserTemplate = true,
                });
            }
        }

        private static void ReplaceCertificateForNadzor(IRepository<Report, int> repo)
        {
            var certForNadzorGuid = new Guid("7c98ceaa-28af-4dfc-87c2-ed8434f1e9b7");

            // Unlike the other two helpers, only the new GUID counts as done here. The
            // Protocol06.xml path is matched when looking for the old report, so a report with
            // that path under another GUID is deleted and recreated with the new one.
            var certForNadzor = repo.FirstOrDefault(r => r.Guid == certForNadzorGuid);
            if (certForNadzor == null)
            {
                var certForNadzorOldGuid = new Guid("124aa716-a593-4895-9178-d8e463917c82");
                var certForNadzorOld = repo.FirstOrDefault(r => r.Guid == certForNadzorOldGuid || r.TemplatePath == "Protocol06.xml");
                if (certForNadzorOld != null)
                {
                    repo.Delete(certForNadzorOld);
                }
                repo.Save(new Report
                {
                    Guid = certForNadzorGuid,
                    Name = ReportNames.Protocol06,
                    ReportType = ReportType.Custom,
                    TemplatePath = "Protocol06.xml",
                    IsLocked = false,
                    IsUserTemplate = true,
                });
            }
        }


        /// <summary>
        /// Same pattern as ReplaceCertificateForCompanies, for the Protocol08.xml report.
        /// </summary>
        private static void ReplaceCertificatesTable(IRepository<Report, int> repo)
        {
            var certTableGuid = new Guid("ef6914df-a48a-4a99-943a-70b4c350591f");

            var certTable = repo.FirstOrDefault(r => r.Guid == certTableGuid || r.TemplatePath == "Protocol08.xml");
            if (certTable == null)
            {
                var certTableOldGuid = new Guid("390d28ba-04e7-4dd2-a22c-61d5d2016975");
                var certTableOld = repo.FirstOrDefault(r => r.Guid == certTableOldGuid);
                if (certTableOld != null)
                {
                    repo.Delete(certTableOld);
                }
                repo.Save(new Report
                {
                    Guid = certTableGuid,
                    Name = ReportNames.Protocol08,
                    ReportType = ReportType.Custom,
                    TemplatePath = "Protocol08.xml",
                    IsLocked = false,
                    IsUserTemplate = true,
                });
            }
        }

        /// <summary>
        /// The three replacements run in this order on one repository; each checks for its own
        /// report first, so a rerun adds nothing.
        /// </summary>
        protected override void ModifyData(IRepositoryFactory repoFactory, ISessionManager sessionManager)
        {
            var repo = repoFactory.CreateFor<Report, int>();
            ReplaceCertificateForCompanies(repo);
            ReplaceCertificateForNadzor(repo);
            ReplaceCertificatesTable(repo);
        }
    }
}
