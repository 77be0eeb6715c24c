/*
 * Upgrades 3.3.1 to 3.4.0 by adding a text Email column to the worker table when absent. After
 * that it runs the structure step, so the column exists before that step starts.
 */
using Calvanex.Core.Update;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Briefing.UpdatePolicies.From_3_3_1_To_3_4_0
{
    [PolicyAttribute("3.3.1", "3.4.0")]
    public class Policy : PolicyBase
    {
        public override void ModifyStructureAndData(IUnitOfWorkFactory uowFactory, IRepositoryFactory repoFactory, ISessionManager sessionManager)
        {
            /// Add "Email" column to "Worker" table if needed
            AddColumnIfNotExist(sessionManager.Get(), "Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Worker", "Email", "TEXT");

            ModifyStructure(repoFactory, sessionManager);
        }
    }
}
