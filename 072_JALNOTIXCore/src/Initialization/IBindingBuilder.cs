/*
 * Registers an activatable under a key. Bind returns an IBindingBuilder and defaults to Default
 * behavior and Demand activation.
 */
namespace JALNOTIX.Core.Initialization
{
    public interface IBindingBuilder
    {
        IActivatorFactory ActivatorFactory { get; }

        IBindingBuilder Bind(object key, IActivatable binding, Behavior behavior = Behavior.Default, ActivationMoment moment = ActivationMoment.Demand);
    }
}
