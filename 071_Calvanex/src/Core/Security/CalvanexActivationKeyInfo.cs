using System;

namespace Calvanex.Core.Security
{
    /// <summary>
    /// What an activation key grants, as the key info providers read it from a key: the activation
    /// number, the number of concurrent users (0: no limit), the date the licence runs until and the
    /// key's flags (trial, subscription, node activation, ...). The activation managers compare
    /// LicenceExpires with today for trial and subscription keys.
    /// </summary>
    public class CalvanexActivationKeyInfo
    {
        public CalvanexActivationKeyInfo(int activationNumber, int maxUsers, DateTime licenceExpires, CalvanexActivationKeyFlags flags)
        {
            ActivationNumber = activationNumber;
            MaxUsers = maxUsers;
            LicenceExpires = licenceExpires;
            Flags = flags;
        }

        public int ActivationNumber { get; private set; }

        public int MaxUsers { get; private set; }

        public DateTime LicenceExpires { get; private set; }

        public CalvanexActivationKeyFlags Flags { get; private set; }

        /// <value>The number of courses the key's subscription holds.</value>
        public int SubscriptionCountCourses { get; set; }

        /// <value>Whether the key is for the internet version (its nodes register users individually).</value>
        public bool IsInternetVersion { get; set; }

        /// <summary>
        /// Whether the key's mobile-service access holds at the given time: a time is given and the
        /// key's licence has not expired by then.
        /// </summary>
        public bool IsActiveSubs4MobileService(DateTime? at)
        {
            return at.HasValue && at.Value <= LicenceExpires;
        }
    }
}
