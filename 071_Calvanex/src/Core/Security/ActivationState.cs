namespace Calvanex.Core.Security
{
    /// <summary>
    /// Represents a state of module activation
    /// </summary>
    public enum ActivationState
    {
        /// <summary>
        /// Module is activated
        /// </summary>
        OK = 0,

        /// <summary>
        /// Module is not activated
        /// </summary>
        NotActivated = 1,

        /// <summary>
        /// Activation key is bad
        /// </summary>
        InvalidActivation = 2,

        /// <summary>
        /// Activation key is out-of-date
        /// </summary>
        Expired = 3,

        /// <summary>
        /// Activation key is exclusive, so it was used
        /// </summary>
        Exclusive = 4,

        ExpiredSubscription = 5,
        TrialExpired = 6,
        HostingExpired = 7,

        Trial = 8,
    }
}
