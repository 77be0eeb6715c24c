/*
 * Keeps NHibernate's per-factory session map in HttpContext.Items while a web request is running
 * and in a per-thread static field otherwise, so MapBasedSessionContext finds the current session
 * in either case.
 */
using System;
using System.Collections;
using System.Web;
using NHibernate.Context;
using NHibernate.Engine;

namespace Calvanex.Briefing.Domain
{
    /// <summary>
    /// The briefing module's NHibernate current-session context: the web request's session while a
    /// request is running, the thread's otherwise (jobs, start-up).
    /// </summary>
    public class HybridWebSessionContext : MapBasedSessionContext
    {
        private const string SessionFactoryMapKey = "Calvanex.Briefing.HybridWebSessionContext.SessionFactoryMapKey";

        /// <summary>
        /// Each thread has its own map, and it starts out null on every thread.
        /// </summary>
        [ThreadStatic]
        private static IDictionary _threadMap;

        public HybridWebSessionContext(ISessionFactoryImplementor factory) : base(factory)
        {
        }

        protected override IDictionary GetMap()
        {
            var httpContext = HttpContext.Current;
            // Items belongs to one request, so sessions do not carry over between requests.
            return httpContext != null ? (IDictionary)httpContext.Items[SessionFactoryMapKey] : _threadMap;
        }

        protected override void SetMap(IDictionary value)
        {
            var httpContext = HttpContext.Current;
            if (httpContext != null)
                httpContext.Items[SessionFactoryMapKey] = value;
            else
                _threadMap = value;
        }
    }
}
