using System;
using Calvanex.Core;
using Calvanex.Core.Security;
using JALNOTIX.Core;

namespace Calvanex.Profile
{
    /// <summary>
    /// The product state the profile pages read.
    /// </summary>
    public static class ProductInfo
    {
        /// <summary>
        /// Whether the subscription banner is shown (AdminHelpers.TryRenderSubscriptionBanner): the
        /// activation key is a subscription's and under 30 days of it are left, or it has ended.
        /// </summary>
        public static bool IsNeedSubscriptionBanner()
        {
            var activation = ((CalvanexModule) PContext.ExecutingModule).Activation.GetActivationKeyInfo();
            if (activation == null || !activation.Flags.HasFlag(CalvanexActivationKeyFlags.IsSubscription))
                return false;

            var daysUntilEndSubs = (int) activation.LicenceExpires.Subtract(DateTime.Now.Date).TotalDays;
            return daysUntilEndSubs < 30;
        }
    }
}
