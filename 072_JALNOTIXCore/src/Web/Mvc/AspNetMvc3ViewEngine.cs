/*
 * Exposes the stock Web Forms view engine through a VirtualPathProviderViewEngine subclass. The
 * constructor copies the engine's location formats, and view creation and file checks are
 * forwarded to the wrapped engine. The public lookup and release calls go straight to it as well,
 * bypassing the base class lookup.
 */
using System;
using System.Web;
using System.Web.Mvc;

namespace JALNOTIX.Core.Web.Mvc
{
  [System.Obsolete]
  public class AspNetMvc3ViewEngine : VirtualPathProviderViewEngine
  {
    private WebFormViewEngine _engine;

    public AspNetMvc3ViewEngine()
      : base()
    {
      // The wrapped engine has to be created first, because every location format below is copied
      // from it.
      _engine = new WebFormViewEngine();
      this.MasterLocationFormats = _engine.MasterLocationFormats;
      this.AreaMasterLocationFormats = _engine.AreaMasterLocationFormats;
      this.ViewLocationFormats = _engine.ViewLocationFormats;
      this.AreaViewLocationFormats = _engine.AreaViewLocationFormats;
      this.PartialViewLocationFormats = _engine.PartialViewLocationFormats;
      this.AreaPartialViewLocationFormats = _engine.AreaPartialViewLocationFormats;
    }
     
    #region Abstract Implementations
    /// <summary>
    /// CreatePartialView, CreateView and FileExists are protected on WebFormViewEngine, so they are
    /// called through the AsDynamic(true) wrapper instead of directly.
    /// </summary>
    protected override IView CreatePartialView(ControllerContext controllerContext, string partialPath)
    {
      return (IView) _engine.AsDynamic(true).CreatePartialView(controllerContext, partialPath);
    }

    protected override IView CreateView(ControllerContext controllerContext, string viewPath, string masterPath)
    {
      return (IView) _engine.AsDynamic(true).CreateView(controllerContext, viewPath, masterPath);
    }

    protected override bool FileExists(ControllerContext controllerContext, string virtualPath)
    {
      // Every tilde is removed, so "~/Views/Home/Index.aspx" is checked as
      // "/Views/Home/Index.aspx".
      virtualPath = virtualPath.Replace("~", "");

      return (bool) _engine.AsDynamic(true).FileExists(controllerContext, virtualPath);
    }
    #endregion

    #region Poor man's inheritance :-)
    public override ViewEngineResult FindPartialView(ControllerContext controllerContext, string partialViewName, bool useCache)
    {
      return _engine.FindPartialView(controllerContext, partialViewName, useCache);
    }

    public override void ReleaseView(ControllerContext controllerContext, IView view)
    {
      _engine.ReleaseView(controllerContext, view);
    }
    #endregion
  }
}
