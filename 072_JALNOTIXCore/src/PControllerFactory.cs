/*
 * MVC controller factory that first asks the executing module's resolver for a controller bound
 * under the lowercased controller name. When that yields nothing it hands the request to a wrapped
 * factory, which the parameterless constructor sets to the MVC default. Session behavior and
 * release also go to the wrapped factory when there is one.
 */
using System;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.SessionState;

namespace JALNOTIX.Core
{
    [Obsolete]
    public class PControllerFactory : IControllerFactory
    {
        private IControllerFactory _defaultFactory;

        public PControllerFactory(IControllerFactory defaultFactory)
        {
            this._defaultFactory = defaultFactory;
        }

        public PControllerFactory()
            : this(new DefaultControllerFactory())
        {
        }


        public IController CreateController(RequestContext requestContext, string controllerName)
        {
            // Lookup is by binding name in lowercase, so "Home" is resolved as "home";
            // PContext.ExecutingModule must be set.
            var controller = PContext.ExecutingModule.Kernel.Resolver.Resolve<IController>(controllerName.ToLowerInvariant());

            if (controller != null)
                return controller; // instantiate controller found in modules

            if (_defaultFactory != null)
                return _defaultFactory.CreateController(requestContext, controllerName); // delegate issue

            return null;
        }

        public SessionStateBehavior GetControllerSessionBehavior(RequestContext requestContext, string controllerName)
        {
            if (_defaultFactory != null)
                return _defaultFactory.GetControllerSessionBehavior(requestContext, controllerName);

            // These argument checks run only when no wrapped factory exists.
            if (requestContext == null)
                throw new ArgumentNullException("requestContext");

            if (String.IsNullOrEmpty(controllerName))
                throw new ArgumentException("controllerName");

            return SessionStateBehavior.Default;
        }

        public void ReleaseController(IController controller)
        {
            // Controllers created by the module resolver are also released through the wrapped
            // factory when one exists.
            if (_defaultFactory != null)
                _defaultFactory.ReleaseController(controller);
            else
            {
                if (controller is IDisposable)
                    ((IDisposable)controller).Dispose();
            }
        }

    }
}
