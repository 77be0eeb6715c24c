using Calvanex.Core.Update;
using Calvanex.Domain.Common;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using JALNOTIX.Core.Logging;

namespace Calvanex.Briefing.UpdatePolicies.From_3_5_0_To_3_5_0_1
{
    [Policy("3.5.0", "3.5.0.1")]
    public class Policy : PolicyBase
    {
        public static readonly string[] policyAppliedKey = new [] {
            "calvanex/update-policy/3.5.0-3.5.0.1/has-been-applied"
        };

        protected override void ModifyStructure(IRepositoryFactory repoFactory, ISessionManager sessionManager)
        {
            var session = sessionManager.Get();

            var settingRepo = new DisconnectedSettingRepository(new NativeDbConnectionBasedOnExternalSessionManager(sessionManager));
            // Any row with this Id counts as applied, whatever its value is.
            if (settingRepo.GetAll(new SettingFilter {Ids = policyAppliedKey}).Count > 0)
            {
                return;
            }

            Log.Info("Applying sql script");
            base.ModifyStructure(repoFactory, sessionManager);
        }
    }
}
