/*
 * Declares empty view, user control and master page types in Views namespaces of the test assembly
 * and registers them in CalvanexApplication.PrecompiledData under the virtual paths View computes.
 * It then asks CalvanexViewEngine to resolve them for a controller named Catalogue. The static
 * constructor fills the process-wide map once, before any test, so every test sees the same four
 * registrations. Context builds a bare controller context whose route carries only the controller
 * name.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Calvanex.Core;
using Calvanex.Core.Mvc;
using Xunit;

namespace Calvanex.Catalogue.Tests.Views.Catalogue
{
    /// <summary>
    /// The namespace segment after Views and the class name without its suffix give the path.
    /// ListPage becomes /&lt;module&gt;/Views/Catalogue/List.aspx, and RowUserControl becomes
    /// Row.ascx in the same folder.
    /// </summary>
    public class ListPage : ViewPage { }

    public class RowUserControl : ViewUserControl { }
}

namespace Calvanex.Catalogue.Tests.Views.Private
{
    /// <summary>
    /// Lives under Views/Private. The engine finds it there for the Catalogue controller too.
    /// </summary>
    public class NoticePage : ViewPage { }
}

namespace Calvanex.Catalogue.Tests.Views.Shared
{
    /// <summary>
    /// Shared masters map to /Views/Shared/Frame.master with no module prefix, unlike the module's
    /// own views.
    /// </summary>
    public class FrameMasterPage : ViewMasterPage { }
}

namespace Calvanex.Catalogue.Tests
{
    /// <summary>
    /// Its name matches the route value "Catalogue" set in Context, and so the Views/Catalogue
    /// folder.
    /// </summary>
    public class CatalogueController : Controller { }

    /// <summary>
    /// The view engine as the application registers it: each view type of a module's Views assembly
    /// is registered under the virtual path View gives it, and CalvanexViewEngine finds the views,
    /// partial views and masters of a controller under its module's paths.
    /// </summary>
    public class ViewEngineTests
    {
        /// <summary>
        /// The test assembly's simple name is the first segment of every module path asserted
        /// below.
        /// </summary>
        private static readonly string Module = typeof(ViewEngineTests).Assembly.GetName().Name;

        static ViewEngineTests()
        {
            foreach (var type in new[] { typeof(Views.Catalogue.ListPage), typeof(Views.Catalogue.RowUserControl), typeof(Views.Private.NoticePage), typeof(Views.Shared.FrameMasterPage) })
            {
                var view = new View(typeof(ViewEngineTests).Assembly, type);
                // The indexer overwrites any earlier entry, so registering the same path twice
                // does no harm.
                CalvanexApplication.PrecompiledData[view.VirtualPath] = view.Type;
            }
        }

        /// <summary>
        /// HttpContextBase is abstract, and an empty subclass gives a context object whose members
        /// throw NotImplementedException if used.
        /// </summary>
        private class Http : HttpContextBase { }

        private static ControllerContext Context()
        {
            var route = new RouteData();
            route.Values["controller"] = "Catalogue";
            return new ControllerContext(new Http(), route, new CatalogueController());
        }

        private static string PathOf(ViewEngineResult result)
        {
            Assert.NotNull(result.View);
            // The cast requires the engine's result to be a CalvanexCompiledView, which carries
            // the virtual path being compared.
            return ((CalvanexCompiledView)result.View).VirtualPath;
        }

        [Fact]
        public void ViewTypes_MapToTheirModulesVirtualPaths()
        {
            Assert.Equal("/" + Module + "/Views/Catalogue/List.aspx", new View(typeof(ViewEngineTests).Assembly, typeof(Views.Catalogue.ListPage)).VirtualPath);
            Assert.Equal("/" + Module + "/Views/Catalogue/Row.ascx", new View(typeof(ViewEngineTests).Assembly, typeof(Views.Catalogue.RowUserControl)).VirtualPath);
            Assert.Equal("/Views/Shared/Frame.master", new View(typeof(ViewEngineTests).Assembly, typeof(Views.Shared.FrameMasterPage)).VirtualPath);
        }

        [Fact]
        public void Engine_FindsViewsPartialsAndMastersOfTheControllersModule()
        {
            var engine = new CalvanexViewEngine();

            Assert.Equal("/" + Module + "/Views/Catalogue/List.aspx", PathOf(engine.FindView(Context(), "List", null, false)));
            // Paths are looked up without regard to case.
            Assert.Equal("/" + Module + "/Views/Private/Notice.aspx", PathOf(engine.FindView(Context(), "notice", "Frame", false)), ignoreCase: true);
            Assert.Equal("/" + Module + "/Views/Catalogue/Row.ascx", PathOf(engine.FindPartialView(Context(), "Row", false)));
            // A name starting with "~/" is taken as an application path. It comes back with the
            // tilde removed and no module prefix.
            Assert.Equal("/Somewhere/Else.aspx", PathOf(engine.FindView(Context(), "~/Somewhere/Else.aspx", null, false)));
        }

        [Fact]
        public void Engine_ReportsWhereItLooked_WhenAViewOrItsMasterIsMissing()
        {
            var engine = new CalvanexViewEngine();

            var missing = engine.FindView(Context(), "Missing", null, false);
            Assert.Null(missing.View);
            // The order of the search is the module's controller folder, then the shared folder,
            // then the module's Private folder.
            Assert.Equal(new[] { "/" + Module + "/Views/Catalogue/Missing.aspx", "/Views/Shared/Missing.aspx", "/" + Module + "/Views/Private/Missing.aspx" }, missing.SearchedLocations.ToArray());

            // The view List exists but its master NoFrame does not. The result has no view, and
            // the master's path is among the searched locations.
            var noMaster = engine.FindView(Context(), "List", "NoFrame", false);
            Assert.Null(noMaster.View);
            Assert.Contains("/Views/Shared/NoFrame.master", noMaster.SearchedLocations);

            // List exists only as an .aspx page. FindPartialView returns no view for it, while
            // Row.ascx above is found.
            Assert.Null(engine.FindPartialView(Context(), "List", false).View);
        }

        [Fact]
        public void Engine_ReportsWhereItLookedForAMissingView_WhenItsMasterIsFound()
        {
            // Here the master Frame exists, and the places searched for the missing view must
            // still be reported.
            var missing = new CalvanexViewEngine().FindView(Context(), "Missing", "Frame", false);
            Assert.Null(missing.View);
            Assert.Contains("/Views/Shared/Missing.aspx", missing.SearchedLocations);
        }
    }
}
