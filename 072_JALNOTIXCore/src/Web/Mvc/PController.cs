/*
 * Abstract MVC controller base that carries a unit-of-work factory and exposes two kernels: the
 * local kernel of the subclass's own assembly and the executing module's global kernel. It sends
 * JSON through ServiceStack instead of the default serializer and offers helpers for script
 * callbacks and invalid-model handling.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Initialization;
using log4net;
using ServiceStack.Text;

namespace JALNOTIX.Core.Web.Mvc
{
  /// <summary>
  /// Base class for the application's ASP.NET MVC controllers.
  /// </summary>
  public abstract class PController : Controller, IGlobalKernelProvider, ILocalKernelProvider
  {
    private static readonly ILog _log = Logging.Log.CreateLogger("app.mvc");
    private static ILog Log { get { return _log; } }
    private Lazy<IInitializer> _localInitializer;

    public PController(IUnitOfWorkFactory unitOfWorkFactory)
    {
      UnitOfWork = unitOfWorkFactory;
      // Lazy, so the module lookup for the concrete controller's assembly happens only when
      // LocalKernel is first read, not at construction.
      _localInitializer = new Lazy<IInitializer>(() => LocalContext.GetModule(GetType().Assembly).Kernel.Resolver);
    }

    public PController() : this(PContext.ExecutingModule.Database.UnitOfWorkFactory) 
    {
    }

    #region Protected Interface

    protected override JsonResult Json(object data, string contentType, System.Text.Encoding contentEncoding, JsonRequestBehavior behavior)
    {
      return new ServiceStackJsonResult {
        Data = data,
        ContentType = contentType,
        ContentEncoding = contentEncoding,
        JsonRequestBehavior = behavior
      };
    }
    
    protected virtual string JsCallback(string functionName)
    {
      return JsCallback(functionName, false);
    }

    /// <summary>
    /// With runInIFrame, a name without the window.parent. prefix gets it, so "done" becomes a
    /// script block calling window.parent.done(); a name that already has the prefix is left as it
    /// is.
    /// </summary>
    protected virtual string JsCallback(string functionName, bool runInIFrame)
    {
      if (runInIFrame && !functionName.StartsWith("window.parent."))
        functionName = "window.parent." + functionName;
      return String.Format("<script type=\"text/javascript\">{0}()</script>", functionName);
    }
    #endregion

    #region Public Interface

    public IUnitOfWorkFactory UnitOfWork { get; private set; }

    public IInitializer LocalKernel { get { return _localInitializer.Value; } }
    public IInitializer GlobalKernel { get { return PContext.ExecutingModule.Kernel.Resolver; } }
    #endregion

    #region Helpers

    protected void LogAndThrowOnInvalidModel()
    {
      if (!ModelState.IsValid)
      {
        // Logs each error of every field that fails validation; a missing exception logs as an
        // empty string through Convert.ToString.
        foreach (var modelError in ModelState.Where(i => !ModelState.IsValidField(i.Key)).SelectMany(i => i.Value.Errors))
          Log.ErrorFormat("Controller's model state is invalid. {0}\r\n{1}", modelError.ErrorMessage, Convert.ToString(modelError.Exception));
        throw new InvalidOperationException("Controller's model state is invalid.");
      }
    }
    #endregion
  }
}
