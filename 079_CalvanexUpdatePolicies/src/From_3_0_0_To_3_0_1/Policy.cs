/*
 * Update step from 3.0.0 to 3.0.1. After the base script runs, it adds two INT count columns to
 * the Material table when they are missing, then replaces the report with the old GUID by a new
 * Protocol01 report.
 */
using System;
using System.Linq;
using Calvanex.Core;
using Calvanex.Core.Update;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.I18N.Domain;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using Report = Calvanex.Domain.LearningCenter.Entities.Report;

namespace Calvanex.UpdatePolicies.From_3_0_0_To_3_0_1
{
    [Policy("3.0.0", "3.0.1")]
    public class Policy : PolicyBase
    {
        protected override void ModifyStructure(IRepositoryFactory repoFactory, ISessionManager sessionManager)
        {
            // The embedded 3_0_0-to-3_0_1 script, if present, runs before the columns are added.
            base.ModifyStructure(repoFactory, sessionManager);

            var session = sessionManager.Get();

            // AddColumnIfNotExist skips a column that is already present, so the step can run
            // twice.
            AddColumnIfNotExist(session, "Calvanex_Domain__Calvanex_Domain_LearningCenter_Entities_Material", "QuestionsCount", "INT");
            AddColumnIfNotExist(session, "Calvanex_Domain__Calvanex_Domain_LearningCenter_Entities_Material", "ItemsCount", "INT");
        }

        protected override void ModifyData(IRepositoryFactory repoFactory, ISessionManager sessionManager)
        {
            var repo = repoFactory.CreateFor<Report, int>();

            var reportGuid = new Guid("706fb11d-354b-480e-933a-ce57a826d0cf");

            // don't create report again
            var report = repo.FirstOrDefault(r => r.Guid == reportGuid);
            if (report != null)
                return;

            // Nothing is created unless the old report exists; in that case it is deleted and the
            // new one is saved in its place, inside the unit of work opened by
            // ModifyStructureAndData.
            var oldGuid = new Guid("ca57baea-b8f6-4361-9d32-66a342102509");
            var oldReport = repo.FirstOrDefault(r => r.Guid == oldGuid);
            // delete old report
            if (oldReport != null)
                repo.Delete(oldReport);
            else
                return;
               
            report = new Report
                {
                    Guid = reportGuid,
                    Name = ReportNames.Protocol01,
                    ReportType = Reporting.ReportType.Custom,
                    TemplatePath = "Protocol01.xml",
                    IsLocked = false,
                    IsUserTemplate = true
                };

            repo.Save(report);
        }
    }
}
