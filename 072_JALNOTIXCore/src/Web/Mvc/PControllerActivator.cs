/*
 * Creates controllers by trying the local kernel of the controller's assembly, then the executing
 * module's global kernel, and only then Activator.CreateInstance, which needs a public
 * parameterless constructor.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

using JALNOTIX.Core.Data;
using JALNOTIX.Core.Initialization;
using ServiceStack.Text;

namespace JALNOTIX.Core.Web.Mvc
{
  [System.Obsolete]
  public class PControllerActivator : IControllerActivator
  {
    #region Public Interface

    public IController Create(RequestContext requestContext, Type controllerType)
    {
      return (IController)(LocalContext.GetModule(controllerType.Assembly).Kernel.Resolver.Resolve(controllerType) ??
              PContext.ExecutingModule.Kernel.Resolver.Resolve(controllerType) ??
              Activator.CreateInstance(controllerType));
    }
    #endregion
  }
}
