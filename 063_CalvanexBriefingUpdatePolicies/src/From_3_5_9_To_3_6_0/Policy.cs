/*
 * Runs this version's migration script unless a setting with the key in policyAppliedKey already
 * exists. It reads that setting through a disconnected repository that uses the caller's session
 * manager.
 */
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using Calvanex.Core;
using Calvanex.Core.Update;
using Calvanex.Briefing.UpdatePolicies.From_3_4_3_To_3_5_0;

namespace Calvanex.Briefing.UpdatePolicies.From_3_5_9_To_3_6_0
{
    [PolicyAttribute(from: "3.5.9", to: "3.6.0")]
    public class Policy : PolicyBase
    {
        /// <summary>
        /// The key is kept as a one-element array so that it can be passed directly as
        /// SettingFilter.Ids.
        /// </summary>
        public static readonly string[] policyAppliedKey =
          { "calvanex/update-policy/3.5.9-3.6.0/has-been-applied" };

        public override void ModifyStructureAndData(IUnitOfWorkFactory uowFactory, IRepositoryFactory repoFactory, ISessionManager sessionManager)
        {
            var settingRepository = new DisconnectedSettingRepository(new NativeDbConnectionBasedOnExternalSessionManager(sessionManager));

            if (settingRepository.GetAll(new SettingFilter { Ids = policyAppliedKey }).Count > 0)
            {
                return;
            }

            // Run script
            ModifyStructure(repoFactory, sessionManager);
        }
    }
}
