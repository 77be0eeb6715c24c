/*
 * Attribute contract that handles a module itself and returns a boolean.
 */
namespace JALNOTIX.Core
{
    public interface ISelfHandleAttribute
    {
        bool Handle(IModule module);
    }
}
