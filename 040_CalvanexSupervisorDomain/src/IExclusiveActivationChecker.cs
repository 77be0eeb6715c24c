/*
 * Tells whether the install is exclusive; true lifts the limit on the quota of custom nodes.
 */
namespace Calvanex.Supervisor.Domain
{
    public interface IExclusiveActivationChecker
    {
        bool IsExclusive();
    }
}
