/*
 * Decides whether mobile service access is allowed. It reads the default node's last activation
 * time and checks that the activation key exists, has an active mobile subscription at that time
 * and carries the days-access flag. If any of these checks fails, the answer falls back to whether
 * the key info provider reports itself exclusive, and a missing provider gives false.
 */
using System;
using Calvanex.Core;
using Calvanex.Core.Activation;
using Calvanex.Core.Security;
using Calvanex.Domain.Catalogue.OrmLite;
using Calvanex.Domain.Catalogue.OrmLite.Repositories;
using Calvanex.Domain.Common.Nodes;
using Calvanex.Domain.Common.Properties;
using JALNOTIX.Core;

namespace Calvanex.Web.Controllers.Helpers
{
    public class MobileSubscriptionHelper
    {
        public static bool HasSubscription()
        {
            var context = ((CalvanexModule)PContext.ExecutingModule).Activation;
            
            // A new connection and repository are created on every call, and the cast throws if
            // the node found by name is not a DefaultNode.
            DateTime? now = ((DefaultNode)new OrmLiteNodeRepository(DbConnectionFactoryFactoryResolver.ResolveBy(PContext.ExecutingModule.Context.DatabaseProvider).Create()).GetByName(NodesSettings.Default.DefaultNodeName)).LastActivation;
            var key = context.GetActivationKeyInfo();
            if (key == null || !key.IsActiveSubs4MobileService(now) || (key.Flags & CalvanexActivationKeyFlags.HasDaysAccess4MobileService) == 0)
            {
                return context.GetKeyInfoProvider()?.IsExclusive() ?? false;
            }

            return true;
        }
    }
}
