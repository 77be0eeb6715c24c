/*
 * Top-level table from key to activator, read and set one key at a time.
 */
namespace JALNOTIX.Core.Initialization
{
    public interface IRootBinding
    {
        IBindingActivator GetActivator(object key);
        void SetTopLevelBinding(object key, IBindingActivator activator);
    }
}
