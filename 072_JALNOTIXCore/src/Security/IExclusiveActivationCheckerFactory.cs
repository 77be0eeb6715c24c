/*
 * Creates an exclusive activation checker for a named module.
 */
namespace JALNOTIX.Core.Security
{
    public interface IExclusiveActivationCheckerFactory
    {
        IExclusiveActivationChecker Create(string moduleName);
    }
}
