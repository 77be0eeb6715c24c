/*
 * Wraps an activatable, a sub-binder and a constructor binder into a binding activator. One method
 * gives the default activator for a moment; the other also chooses by behavior.
 */
namespace JALNOTIX.Core.Initialization
{
    public interface IActivatorFactory
    {
        IBindingActivator GetDefaultActivator(ActivationMoment moment, IActivatable activatable, ISubBinder subBinder, IConstructorBinder ctorBinder);
        IBindingActivator GetActivator(Behavior behavior, ActivationMoment moment, IActivatable activatable, ISubBinder subBinder, IConstructorBinder ctorBinder);
    }
}
