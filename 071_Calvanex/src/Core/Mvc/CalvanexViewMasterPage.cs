/*
 * Base classes for master pages whose Platform helper is shared with the content page when that
 * page is a CalvanexViewPage of the same model type. A plain helper class exposes the view
 * context, the view data container, the route table and the output writer.
 */
using System;
using System.Web.Mvc;
using System.Web.UI;

namespace Calvanex.Core.Mvc
{
    /// <summary>
    /// The non-generic form uses a dynamic model.
    /// </summary>
    public class CalvanexViewMasterPage : CalvanexViewMasterPage<dynamic>
    {

    }

    public class CalvanexViewMasterPage<TModel> : ViewMasterPage<TModel>
    {
        PlatformHelper<TModel> _platform;

        public PlatformHelper<TModel> Platform
        {
            get
            {
                // Created lazily on first access and then reused; if the content page is not a
                // ViewPage, the getter throws.
                if (_platform == null)
                {
                    var page = Page as CalvanexViewPage<TModel>;
                    if (page != null)
                    {
                        _platform = page.Platform;
                    }
                    else
                    {
                        var viewPage = Page as ViewPage;
                        if (viewPage == null) throw new InvalidOperationException();
                        _platform = new PlatformHelper<TModel>(viewPage.ViewContext, viewPage);
                    }
                }
                return _platform;
            }
        }
    }

    public class PlatformHelper
    {
        public PlatformHelper(ViewContext context, IViewDataContainer viewDataContainer)
        {
            ViewContext = context;
            ViewDataContainer = viewDataContainer;
        }

        /// <summary>View context.</summary>
        public ViewContext ViewContext { get; private set; }

        /// <summary>Route collection.</summary>
        public System.Web.Routing.RouteCollection RouteCollection
        {
            // Always the application-wide route table.
            get { return System.Web.Routing.RouteTable.Routes; }
        }

        public IViewDataContainer ViewDataContainer { get; private set; }

        /// <summary>Text writer.</summary>
        public System.IO.TextWriter Writer
        {
            get { return ViewContext.Writer; }
        }
    }
}
