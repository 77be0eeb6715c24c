/*
 * Adds a nullable integer Period column to the profession table when it is missing, then runs the
 * inherited structure step, so that step already sees the column.
 */
using Calvanex.Briefing.Domain.Entities;
using Calvanex.Core.Update;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using JALNOTIX.Core.Logging;

namespace Calvanex.Briefing.UpdatePolicies.From_3_0_1_To_3_0_3
{
    [Policy("3.0.1", "3.0.3")]
    public class Policy : PolicyBase
    {

        protected override void ModifyStructure(IRepositoryFactory repoFactory, ISessionManager sessionManager)
        {
            Log.Info("Check for 'Period' table column");
            var session = sessionManager.Get();
            // The column is declared without NOT NULL, so existing professions get null for
            // Period.
            AddColumnIfNotExist(session, "Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Profession", "Period", "INT");

            Log.Info("Applying sql script");

            base.ModifyStructure(repoFactory, sessionManager);

        }
    }
}
