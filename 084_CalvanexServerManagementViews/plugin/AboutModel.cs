/*
 * Plain property bag with no logic; AboutViewModel derives from it, so a property added here is
 * inherited by that view model too.
 */
using System;

namespace Calvanex.ServerManagement.ViewModels
{
    /// <summary>
    /// The server, node and licence facts that the About page shows.
    /// </summary>
    public class AboutModel
    {
        public string ProgrammVersion { get; set; }

        public bool IsEnterprise { get; set; }

        public string CalvanexPath { get; set; }

        public string HostAndPortOfDb { get; set; }

        public string NodeName { get; set; }

        public string SystemName { get; set; }

        public bool IsGodMode { get; set; }

        /// <summary>
        /// ServerNow and ServerUtcTimeNow are two independent DateTime properties, so nothing here
        /// keeps them in step, and each stays DateTime.MinValue if never set.
        /// </summary>
        public DateTime ServerNow { get; set; }

        public DateTime ServerUtcTimeNow { get; set; }

        public string NodeCompanyName { get; set; }

        public string CompanyName { get; set; }

        public string DistributionId { get; set; }

        public string BindingKey { get; set; }

        public Calvanex.Core.Activation.ActivationState ActivationState { get; set; }

        public bool IsTrial { get; set; }

        /// <summary>
        /// This expiry and LastActivation, MobileServiceExpires, LastUpdate and LastBackup are held
        /// as strings rather than dates, so any formatting happens before they are set.
        /// </summary>
        public string LicenseExpires { get; set; }

        public bool IsSubscription { get; set; }

        public int SubscriptionCountCourses { get; set; }

        public string ActivationNumber { get; set; }

        public string LastActivation { get; set; }

        public string MobileServiceExpires { get; set; }

        public int ActivationAttempt { get; set; }

        public int MaxUsers { get; set; }

        public string LastUpdate { get; set; }

        public string LastBackup { get; set; }
    }
}
