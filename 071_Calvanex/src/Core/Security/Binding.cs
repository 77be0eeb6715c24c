using JALNOTIX.Core;

namespace Calvanex.Core.Security
{
    /// <summary>
    /// The executing module's activation, as the activation filters check it.
    /// </summary>
    public static class Binding
    {
        public static ActivationState EnsureActivation()
        {
            return ((CalvanexModule)PContext.ExecutingModule).Activation.GetActivationManager().EnsureActivation();
        }
    }
}
