/*
 * Upgrades the briefing schema from 3.4.1 to 3.4.3. It adds a PreviousQuestions column to briefing
 * history and a non-null Type column to terminals, each only if missing, then runs the base
 * structure update.
 */
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using Calvanex.Core.Update;

namespace Calvanex.Briefing.UpdatePolicies.From_3_4_1_To_3_4_3
{
    [Policy("3.4.1", "3.4.3")]
    public class Policy : PolicyBase
    {
        #region overrides of PolicyBase
        
        public override void ModifyStructureAndData(IUnitOfWorkFactory uowFactory, IRepositoryFactory repoFactory, ISessionManager sessionManager)
        {
            AddColumnIfNotExist(sessionManager.Get(), "Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_BriefingHistory", "PreviousQuestions", "TEXT");
            // Existing terminal rows get the default value when the non-null column is added.
            AddColumnIfNotExist(sessionManager.Get(), "Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Terminal", "Type", "TEXT NOT NULL DEFAULT Calvanex");
            
            ModifyStructure(repoFactory, sessionManager);
        }
        
        #endregion
    }
}
