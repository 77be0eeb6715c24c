/*
 * When a binding activates: on demand, at module run, or at one of three HTTP application events.
 */
namespace JALNOTIX.Core.Initialization
{
    public enum ActivationMoment
    {
        Demand,
        ModuleRun,
        HttpApplicationStart,
        HttpApplicationBeginRequest,
        HttpApplicationEndRequest
    }
}
