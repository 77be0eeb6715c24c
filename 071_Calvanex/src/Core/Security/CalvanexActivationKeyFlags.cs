using System;

namespace Calvanex.Core.Security
{
    /// <summary>
    /// Represents flags of activation key
    /// </summary>
    [Flags]
    public enum CalvanexActivationKeyFlags : byte
    {
        /// <summary>
        /// Default value (no flags)
        /// </summary>
        Default = 0,

        /// <summary>
        /// Key has IsTrial flag
        /// </summary>
        IsTrial = 1,

        /// <summary>
        /// Key has IsNodeActivation flag
        /// </summary>
        IsNodeActivation = 2,

        /// <summary>
        /// Key has IsSubscription flag
        /// </summary>
        IsSubscription = 4,

        /// <summary>
        /// Key has HasDaysAccess4MobileService flag
        /// </summary>
        HasDaysAccess4MobileService=8,

        /// <summary>
        /// Key has Flag5 flag
        /// </summary>
        Flag5 = 16,

        /// <summary>
        /// Key has Flag6 flag
        /// </summary>
        Flag6 = 32,

        /// <summary>
        /// Key has Flag7 flag
        /// </summary>
        Flag7 = 64,

        /// <summary>
        /// Key has Flag8 flag
        /// </summary>
        Flag8 = 128
    }
}
