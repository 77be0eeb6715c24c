/*
 * Defines the 3.1.0 to 3.1.1 update step. Its only override, the structure stage, writes a log
 * line and then hands control to the PolicyBase implementation unchanged.
 */
using Calvanex.Core.Update;
using JALNOTIX.Core.Data;
using NHibernate;
using JALNOTIX.Core.Data.NHibernate;
using NHibernate.Transform;
using NHibernate.Linq;

namespace Calvanex.Briefing.UpdatePolicies.From_3_1_0_To_3_1_1
{
    [Policy("3.1.0", "3.1.1")]
    public class Policy : PolicyBase
    {
        protected override void ModifyStructure(IRepositoryFactory repoFactory, ISessionManager sessionManager)
		{
            Log.Info("Applying sql script");
			base.ModifyStructure(repoFactory, sessionManager);
		}
    }
}
