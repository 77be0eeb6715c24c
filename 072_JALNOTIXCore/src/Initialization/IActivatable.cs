/*
 * Anything that can produce an object through Activate.
 */
namespace JALNOTIX.Core.Initialization
{
    public interface IActivatable
    {
        object Activate();
    }
}
