/*
 * Same names as ActivationMoment but without Demand, and numbered from one.
 */
namespace JALNOTIX.Core.Initialization
{
    public enum LifeCycleMoment
    {
        ModuleRun = 1,
        HttpApplicationStart = 2,
        HttpApplicationBeginRequest = 3,
        HttpApplicationEndRequest = 4
    }
}
