/*
 * Moves the schema from 3.2.3 to 3.2.5 with no changes of its own: it logs a message, then runs
 * the base class structure step.
 */
using Calvanex.Core.Update;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Briefing.UpdatePolicies.From_3_2_3_To_3_2_5
{
    [PolicyAttribute("3.2.3", "3.2.5")]
    public class Policy : PolicyBase
    {
        protected override void ModifyStructure(IRepositoryFactory repoFactory, ISessionManager sessionManager)
        {
            Log.Info("Applying sql script");
            base.ModifyStructure(repoFactory, sessionManager);
        }
    }
}
