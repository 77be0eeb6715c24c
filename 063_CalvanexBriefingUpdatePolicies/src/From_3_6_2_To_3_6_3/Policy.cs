/*
 * Adds a boolean allowloginfrommobile column, default false, to terminal through
 * AddColumnIfNotExist, and then runs this namespace's migration script.
 */
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using JALNOTIX.Core;
using Calvanex.Core.Update;

namespace Calvanex.Briefing.UpdatePolicies.From_3_6_2_To_3_6_3
{
    [PolicyAttribute(from: "3.6.2", to: "3.6.3")]
    public class Policy : PolicyBase
    {
        public override void ModifyStructureAndData(IUnitOfWorkFactory uowFactory, IRepositoryFactory repoFactory, ISessionManager sessionManager)
        {
            AddColumnIfNotExist(sessionManager.Get(), "terminal", "allowloginfrommobile", "BOOLEAN DEFAULT false");

            // Run script
            ModifyStructure(repoFactory, sessionManager);
        } 
    }
}
