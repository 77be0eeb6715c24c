/*
 * Gives a master page lazy access to the integration authorization context. On first read it takes
 * the context from the rendering IntegrationUserController or creates an empty one, then caches
 * it.
 */
using Calvanex.Core.Mvc;
using Calvanex.Domain.Exam.NHibernate.Auth;

namespace Calvanex.Web.Controllers.Learning
{
    public class IntegratableMasterPage<TModel> : CalvanexViewMasterPage<TModel>, IIntegrationContextContainer
    {
        private IntegrationAuthorizationContext _integrationContext;

        public IntegrationAuthorizationContext IntegrationContext
        {
            get
            {
                // After the first read the cached instance is returned, even if the controller
                // would now supply a different context.
                if (_integrationContext == null)
                {
                    var controller = ViewContext.Controller as IntegrationUserController;
                    _integrationContext = controller != null && controller.IntegrationContext != null ? controller.IntegrationContext : new IntegrationAuthorizationContext();
                }
                return _integrationContext;
            }
        }
    }
}
