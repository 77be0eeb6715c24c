/*
 * Upgrades the worker and instructor tables by adding a Guid, a CreateDate and an IsActive column,
 * then fills the new worker columns with real values. AfterModuleLoaded copies the distribution's
 * company name into _companyName, and ModifyData later uses it as the default department, so that
 * hook must run before ModifyData or the department would be set to null. Every existing worker
 * starts with the same default Guid, so the loop gives each one its own value before the unique
 * index on Guid is created.
 */
using System;
using System.Linq;
using Calvanex.Briefing.Domain.Entities;
using Calvanex.Configuration;
using Calvanex.Core.Update;
using Calvanex.Domain.LearningCenter;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using JALNOTIX.Core.Logging;

namespace Calvanex.Briefing.UpdatePolicies.From_2_0_8_To_3_0_0
{
    [Policy("2.0.8","3.0.0")]
    public class Policy : PolicyBase
    {
        private String _companyName;

        protected override void ModifyStructure(IRepositoryFactory repoFactory, ISessionManager sessionManager)
        {
            Log.Info("Adding table columns");
            var session = sessionManager.Get();
            // Existing rows all receive this shared default Guid, which is the value ModifyData
            // searches for when it assigns a unique one to each worker.
            AddColumnIfNotExist(session, "Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Worker", "Guid", "UNIQUEIDENTIFIER NOT NULL default '00000000-0000-0000-0000-000000000000'");
            // This placeholder default is the exact marker ModifyData matches when it stamps
            // existing workers with a creation date.
            AddColumnIfNotExist(session, "Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Worker", "CreateDate", "DATETIME NOT NULL DEFAULT '0000-00-00 00:00:00'");
            AddColumnIfNotExist(session, "Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Instructor", "IsActive", "BOOL NOT NULL default 1");

            Log.Info("Applying sql script");
            
            base.ModifyStructure(repoFactory, sessionManager);
          
        }

        protected override void ModifyData(IRepositoryFactory repoFactory, ISessionManager sessionManager)
        {
            var workerRepository = repoFactory.CreateFor<Worker, int>();

            Log.Info("Updating worker records - generating Guid");
            // Each matching worker is updated by its own statement with a fresh Guid, so no two
            // rows keep the same value.
            foreach (var id in workerRepository.Where(w => w.Guid == Guid.Empty).Select(w => w.Id))
            {
                Sql.ExecuteNonQuery($"UPDATE Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Worker SET Guid = '{Guid.NewGuid()}' WHERE Id = {id};", sessionManager);
            }

            Log.Info("Creating unique index on Worker.Guid");
            // This must come after the loop, because duplicate default Guids would make building a
            // unique index fail; IF NOT EXISTS lets the step run again without error.
            Sql.ExecuteNonQuery("CREATE UNIQUE INDEX IF NOT EXISTS UNQ_Worker_Guid on Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Worker (Guid);", sessionManager);

            // Only rows that still hold the placeholder are changed, so a date that is already set
            // is kept; the new value is today's date with no time part.
            var date = DateTime.Today.ToString("yyyy-MM-dd");
            Sql.ExecuteNonQuery($"UPDATE Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Worker SET CreateDate = '{date}' WHERE CreateDate = '{"0000-00-00 00:00:00"}';",
                sessionManager);

            Log.Info("Setting BriefingConfiguration.Department if empty");
            var config = Config.Get<CalvanexConfiguration>(sessionManager);

            // The department is replaced only when it is null, empty or whitespace, and a value
            // that is already configured is left alone.
            if (String.IsNullOrWhiteSpace(config.Department))
            {
                Log.Info("BriefingConfiguration.Department is empty");
                config.Department = _companyName;
                Config.Set(config, sessionManager);
                Log.Info("BriefingConfiguration.Department is set to " + _companyName);
            }
        }

        public override void AfterModuleLoaded(IModule module)
        {
            // The name is kept in a field because ModifyData receives no module from which to read
            // it.
            _companyName = module.Context.DistributionInfo.CompanyName;
            base.AfterModuleLoaded(module);
        }
    }
}
