namespace Calvanex.Core.Activation
{
    /// <summary>
    /// The activation state that the server management's About and binding pages show.
    /// </summary>
    public enum ActivationState
    {
        Ok,
        Activated,
        Exclusive,
        ExclusiveToServer,
        Expired,
        FailedNoLicence
    }
}
