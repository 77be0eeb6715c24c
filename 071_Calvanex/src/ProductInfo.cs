using System;
using JALNOTIX.Core;
using JALNOTIX.Core.Initialization;
using Calvanex.Core;
using Calvanex.Core.Security;

namespace Calvanex
{
    /// <summary>
    /// The product's edition, as the views ask it.
    /// </summary>
    public static class ProductInfo
    {
        public static bool IsEnterprise()
        {
            return CalvanexProductInfo.Mode == CalvanexProductMode.Enterprise;
        }

        /// <summary>
        /// True when the activation key is a subscription ending in less than 30 days or already
        /// ended: the pages that show the subscription banner make room for it.
        /// </summary>
        public static bool IsNeedSubscriptionBanner()
        {
            var keyInfo = ((CalvanexModule)PContext.ExecutingModule).Activation.GetActivationKeyInfo();
            if (keyInfo == null || !keyInfo.Flags.HasFlag(CalvanexActivationKeyFlags.IsSubscription))
                return false;

            var daysUntilEndSubs = (int)keyInfo.LicenceExpires.Subtract(DateTime.Now.Date).TotalDays;
            return daysUntilEndSubs < 30;
        }
    }
}
