/*
 * Creates a binding handler factory from an activator factory and a type seeker.
 */
namespace JALNOTIX.Core.Initialization
{
    public interface IBindingHandlerFactoryFactory
    {
        IBindingHandlerFactory CreateBindingHandlerFactory(IActivatorFactory activatorFactory, ISeeker assemblies);
    }
}
