/*
 * Attaches a child activator to a parent object.
 */
namespace JALNOTIX.Core.Initialization
{
    public interface ISubBinder
    {
        void BindToParent(object parentObject, IBindingActivator childActivator);
    }
}
