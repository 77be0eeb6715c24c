/*
 * Adds a boolean isprimary column, default false, to briefing___profession through
 * AddColumnIfNotExist, and then runs this namespace's migration script. The column is added before
 * the script runs.
 */
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using Calvanex.Core.Update;

namespace Calvanex.Briefing.UpdatePolicies.From_3_5_7_To_3_5_9
{
    [PolicyAttribute(from: "3.5.7", to: "3.5.9")]
    public class Policy : PolicyBase
    {
        public override void ModifyStructureAndData(IUnitOfWorkFactory uowFactory, IRepositoryFactory repoFactory, ISessionManager sessionManager)
        {
            AddColumnIfNotExist(sessionManager.Get(), "briefing___profession", "isprimary", "BOOLEAN DEFAULT false");

            // Run script
            ModifyStructure(repoFactory, sessionManager);
        } 
    }
}
