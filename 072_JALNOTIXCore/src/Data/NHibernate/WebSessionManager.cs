/*
 * Keeps one session for a whole web request. Release calls from units of work do nothing, and the
 * base release runs once the request-end life-cycle moment arrives.
 */
using System;
using NHibernate;
using NHibernate.Context;
using JALNOTIX.Core.Initialization;

namespace JALNOTIX.Core.Data.NHibernate
{
    public class WebSessionManager : DefaultSessionManager
    {
        public WebSessionManager(IModuleDatabaseContext databaseContext)
            :base(databaseContext)
        {
            // Declared before it is assigned so the lambda can unsubscribe itself.
            Action<LifeCycleMoment> handler = null;
            handler = moment =>
            {
                if (moment == LifeCycleMoment.HttpApplicationEndRequest)
                {
                    // Unsubscribes first, so the handler acts on only one request end.
                    LifeCycleMonitor.MomentChanged -= handler;
                    base.Release();
                }
            };
            LifeCycleMonitor.MomentChanged += handler;
        }

        public override void Release()
        {
            // do nothing in web context - release happens at the end of the request
        }
    }
}
