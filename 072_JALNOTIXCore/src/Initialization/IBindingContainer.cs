/*
 * Receives child activators as sub-bindings of a parent binding.
 */
namespace JALNOTIX.Core.Initialization
{
    public interface IBindingContainer
    {
        void AddSubBinding(IBindingActivator activator);
    }
}
