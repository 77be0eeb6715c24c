/*
 * Performs an exclusive activation check and returns a boolean.
 */
namespace JALNOTIX.Core.Security
{
    public interface IExclusiveActivationChecker
    {
        bool Check();
    }
}
