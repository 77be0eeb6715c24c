/*
 * An MVC controller factory that first asks the executing module's resolver for a controller. It
 * falls back to a wrapped factory, which is DefaultControllerFactory unless another is given.
 * Session behavior and controller release go to the wrapped factory when there is one; when the
 * wrapped factory is null, the class handles them itself.
 */
using System;
using System.Web.Routing;
using System.Web.Mvc;
using JALNOTIX.Core.Initialization;
using System.Web.SessionState;

namespace JALNOTIX.Core
{
    [Obsolete]
    public class PControllerFactory : IControllerFactory
    {
        private IControllerFactory _defaultFactory;

        public PControllerFactory(IControllerFactory defaultFactory)
        {
            _defaultFactory = defaultFactory;
        }

        public PControllerFactory()
            : this(new DefaultControllerFactory())
        {
        }

        public IController CreateController(RequestContext requestContext, string controllerName)
        {
            // Controllers are looked up by lowercased name, so a request for Home resolves the key
            // home.
            var controller = PContext.ExecutingModule.Kernel.Resolver.Resolve<IController>(controllerName.ToLowerInvariant());
            if (controller != null)
            {
                return controller;
            }
            if (_defaultFactory == null)
            {
                return null;
            }
            return _defaultFactory.CreateController(requestContext, controllerName);
        }

        public SessionStateBehavior GetControllerSessionBehavior(RequestContext requestContext, string controllerName)
        {
            if (_defaultFactory != null)
            {
                return _defaultFactory.GetControllerSessionBehavior(requestContext, controllerName);
            }
            // These argument checks run only when there is no wrapped factory.
            if (requestContext == null)
            {
                throw new ArgumentNullException("requestContext");
            }
            if (string.IsNullOrEmpty(controllerName))
            {
                throw new ArgumentException("controllerName");
            }
            return SessionStateBehavior.Default;
        }

        public void ReleaseController(IController controller)
        {
            if (_defaultFactory != null)
            {
                _defaultFactory.ReleaseController(controller);
                return;
            }
            // Without a wrapped factory, releasing a controller means disposing it if it is
            // disposable.
            IDisposable disposable = controller as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }
    }
}
