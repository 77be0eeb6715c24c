/*
 * Resolves a controller's Type from the routing request context and the controller name.
 */
using System;
using System.Web.Routing;

namespace Calvanex.Domain.Exam.Auth
{
    public interface ITypeProviderControllerFactory
    {
        Type GetControllerType(RequestContext requestContext, string controllerName);
    }
}
