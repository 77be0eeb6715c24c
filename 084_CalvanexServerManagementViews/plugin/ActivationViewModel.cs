namespace Calvanex.ServerManagement.ViewModels
{
    /// <summary>
    /// The binding and activation state that the binding page passes to its script.
    /// </summary>
    public class ActivationViewModel
    {
        public string BindingKey { get; set; }

        public bool IsTrial { get; set; }

        public Calvanex.Core.Activation.ActivationState ActivationState { get; set; }

        public int MaxUsers { get; set; }

        public string ActivationNumber { get; set; }

        public string LicenceExpires { get; set; }
    }
}
