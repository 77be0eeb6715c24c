namespace Calvanex.ServerManagement.ViewModels
{
    /// <summary>
    /// The activation state that the About page reads through its model.
    /// </summary>
    public class AboutModel
    {
        public Calvanex.Core.Activation.ActivationState ActivationState { get; set; }
    }
}
