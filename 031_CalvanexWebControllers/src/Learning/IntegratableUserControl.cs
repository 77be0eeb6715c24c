/*
 * Gives a user control the same lazily cached integration context. It comes from an
 * IntegrationUserController when that controller supplies one, otherwise it is a new empty
 * context.
 */
using Calvanex.Core.Mvc;
using Calvanex.Domain.Exam.NHibernate.Auth;

namespace Calvanex.Web.Controllers.Learning
{
    public class IntegratableUserControl<TModel> : CalvanexViewUserControl<TModel>, IIntegrationContextContainer
    {
        private IntegrationAuthorizationContext _integrationContext;

        public IntegrationAuthorizationContext IntegrationContext
        {
            get
            {
                // The lookup runs once per control instance, and any later read returns this
                // stored object.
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
