/*
 * Upgrades 3.3.0 to 3.3.1 by adding a nullable integer SyncProfileId column to both the
 * integration profile reference and profile tables, each only when missing. This override does not
 * call ModifyStructure, so these two column additions are its only work.
 */
using NHibernate;
using Calvanex.Core.Update;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Briefing.UpdatePolicies.From_3_3_0_To_3_3_1
{
    [PolicyAttribute("3.3.0", "3.3.1")]
    public class Policy : PolicyBase
    {
        public override void ModifyStructureAndData(IUnitOfWorkFactory uowFactory, IRepositoryFactory repoFactory, ISessionManager sessionManager)
        {
            var session = sessionManager.Get();
            /// Add "SyncProfileId" column to "IntegrationProfileReference" table if needed
            AddColumnIfNotExist(session, "Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_IntegrationProfileReference", "SyncProfileId", "INTEGER");
            /// Add "SyncProfileId" column to "Profile" table if needed
            AddColumnIfNotExist(session, "Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Profile", "SyncProfileId", "INTEGER");
        }
    }
}
