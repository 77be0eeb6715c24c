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
