/*
 * Base controller that exposes the integration authorization context. The context is fetched from
 * the current HttpContext on every read and is not cached.
 */
using Calvanex.Domain.Exam.NHibernate.Auth;
using Calvanex.Web.Controllers.Base;

namespace Calvanex.Web.Controllers.Learning
{
    public abstract class IntegrationUserController : LookupsController, IIntegrationContextContainer
    {
        public IntegrationAuthorizationContext IntegrationContext
        {
            get { return IntegrationAuthorization.FetchIntegrationContext(HttpContext); }
        }
    }
}
