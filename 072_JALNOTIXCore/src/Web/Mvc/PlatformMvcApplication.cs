/*
 * Base HTTP application that wires the platform into ASP.NET MVC and keeps a per-request set of
 * objects to dispose. At start it installs the dependency resolver, the view engine and the
 * virtual path provider, then runs the subclass hook and the lifecycle notification. Begin request
 * stores a fresh set in HttpContext.Items and DisposeAtEndRequest adds to it. End request disposes
 * the set's members after the subclass hook has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Hosting;
using System.Web.Mvc;
using System.Web.Routing;

using JALNOTIX.Core.Initialization;
using log4net;
using NHibernate;
using JALNOTIX.Core.Logging;
using JALNOTIX.Core.Data;

namespace JALNOTIX.Core.Web.Mvc
{
  public abstract class PlatformMvcApplication : HttpApplication, IGlobalKernelProvider
  {
    private const string DisposablesName = "PlatformMvcApplication::HttpContext::Disposables";

    /// <summary>
    /// True when the object will be disposed at the end of the current request; false outside a
    /// request.
    /// </summary>
    public static bool DisposeAtEndRequest(IDisposable disposable)
    {
      // Returns false outside a request, and also when no set was stored, such as before
      // Application_BeginRequest; adding the same object twice keeps one entry.
      var disposables = HttpContext.Current == null ? null : (HashSet<IDisposable>) HttpContext.Current.Items[DisposablesName];
      if (disposables == null)
        return false;
      if (!disposables.Contains(disposable))
        disposables.Add(disposable);
      return true;
    }

    protected virtual void RegisterVirtualPathProvider()
    {
      var virtualPathProvider = new AspNetVirtualPathProvider(PContext.ExecutingModule.Resources.GetReader());
      if (virtualPathProvider != null)
        HostingEnvironment.RegisterVirtualPathProvider(virtualPathProvider);
    }

    [Obsolete]
    private object ResolveDependency(Type t)
    {
      return PContext.ExecutingModule.Kernel.Resolver.Resolve(t);
    }

    [Obsolete]
    private IEnumerable<object> ResolveDependencies(Type t)
    {
      var remoteInstance = ResolveDependency(t);
      // Yields zero or one item, so a type the kernel cannot resolve gives an empty sequence.
      return Enumerable.Repeat(remoteInstance, remoteInstance == null ? 0 : 1);
    }

    [Obsolete]
    protected virtual void RegisterDependencyResolver()
    {
      PContext.ExecutingModule.Kernel.Binder.Bind<IControllerActivator, PControllerActivator>(Behavior.Default, ActivationMoment.Demand);
      DependencyResolver.SetResolver(ResolveDependency, ResolveDependencies);
    }

    protected virtual void RegisterViewEngine(ViewEngineCollection engines)
    {
      // Clearing first leaves the wrapped Web Forms engine as the only view engine.
      engines.Clear();
      engines.Add(new AspNetMvc3ViewEngine());
    }

    protected virtual void Application_Start()
    {
      RegisterDependencyResolver();
      RegisterViewEngine(ViewEngines.Engines);
      RegisterVirtualPathProvider();
      OnApplicationStart();

      LifeCycleMonitor.NotifyHttpApplicationStart();
    }

    protected virtual void Application_EndRequest()
    {
      OnApplicationEndRequest();

      var context = Context;
      // The foreach is the body of this if. Null entries are skipped, and Dispose failures are
      // swallowed so that the remaining objects and the end-request notification still run.
      if (context != null && context.Items.Contains(DisposablesName))
      foreach (var disposable in (HashSet<IDisposable>) context.Items[DisposablesName])
      {
        if (disposable != null)
        {
          try
          {
            disposable.Dispose();
          }
          catch { }
        }
      }

      LifeCycleMonitor.NotifyHttpApplicationEndRequest();
    }

    protected virtual void Application_BeginRequest()
    {
      Context.Items[DisposablesName] = new HashSet<IDisposable>();
      OnApplicationBeginRequest();
      LifeCycleMonitor.NotifyHttpApplicationBeginRequest();
    }

    protected virtual void OnApplicationStart() { }

    protected virtual void OnApplicationEndRequest() { }

    protected virtual void OnApplicationBeginRequest() { }

    public IInitializer GlobalKernel
    {
      get { return PContext.ExecutingModule.Kernel.Resolver; }
    }
  }
}
