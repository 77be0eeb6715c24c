/*
 * Runs the PolicyBase structure stage first, after a log line, and only then adds a Code text
 * column to the Briefing table.
 */
using Calvanex.Core.Update;
using JALNOTIX.Core.Data;
using NHibernate;
using JALNOTIX.Core.Data.NHibernate;
using NHibernate.Transform;
using NHibernate.Linq;

namespace Calvanex.Briefing.UpdatePolicies.From_3_1_3_To_3_1_7
{
    [Policy("3.1.3", "3.1.7")]
    public class Policy : PolicyBase
    {
        protected override void ModifyStructure(IRepositoryFactory repoFactory, ISessionManager sessionManager)
        {
            Log.Info("Applying sql script");
            base.ModifyStructure(repoFactory, sessionManager);

            Log.Info("Adding Code to briefing");
            ISession session = sessionManager.Get();

            // The 3.1.7 to 3.2.0 step selects Briefing.Code by name when it rebuilds the table, so
            // this column must exist before that step runs.
            AddColumnIfNotExist(session, "Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Briefing", "Code", "TEXT");
        }
    }
}
