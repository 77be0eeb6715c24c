using System;
using System.Web.Routing;

namespace JALNOTIX.Core.Web.Mvc
{
    /// <summary>
    /// A controller factory that can tell a controller's type without creating the controller.
    /// </summary>
    public interface ITypeProviderControllerFactory
    {
        Type GetControllerType(RequestContext requestContext, string controllerName);
    }
}
