/*
 * Defers session release to the end of the web request. Release does nothing, and the base release
 * runs when the lifecycle monitor reports HttpApplicationEndRequest, after the handler
 * unsubscribes so it fires only once.
 */
using System.Web;
using JALNOTIX.Core.Initialization;

namespace JALNOTIX.Core.Data.NHibernate
{
	public class WebSessionManager : DefaultSessionManager
	{
		public WebSessionManager(IModuleDatabaseContext databaseContext)
			: base(databaseContext)
		{
			LifeCycleMonitor.MomentChanged += OnMomentChanged;
		}

		private void OnMomentChanged(LifeCycleMoment lifeCycleMoment)
		{
			if (lifeCycleMoment == LifeCycleMoment.HttpApplicationEndRequest)
			{
				LifeCycleMonitor.MomentChanged -= OnMomentChanged;

				OnReleaseInstance();
			}
		}

		public override void Release()
		{
		}

		private void OnReleaseInstance()
		{
			base.Release();
		}
	}
}
