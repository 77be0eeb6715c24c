using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Calvanex.Core.Mvc;
using Calvanex.Debug.ViewModels;
using Xunit;

namespace Calvanex.Plugins.Tests
{
    /// <summary>
    /// A plugin's precompiled view rendered under Mono through the program's view (CalvanexCompiledView,
    /// the type registered under its path), with a view model of the test's own.
    /// </summary>
    [Collection("installed program")]
    public class PrecompiledViewRenderTests
    {
        private class DebugHeadersController : Controller { }

        public PrecompiledViewRenderTests(InstalledProgram program)
        {
            program.HostAspNetApplication();
        }

        [Fact]
        public void RegisteredView_RendersTheModelsValues()
        {
            var model = new IndexViewModel
            {
                Path = "/debug/<path>",
                Headers = new[] { new KeyValuePair<string, string>("X-Test-Header", "value & more") },
            };
            var output = new StringWriter();
            var http = new HttpContext(new HttpRequest("Index.aspx", "http://127.0.0.1/Debug/DebugHeaders/Index", string.Empty), new HttpResponse(output));
            HttpContext.Current = http;
            var route = new RouteData();
            route.Values["controller"] = "DebugHeaders";
            route.Values["action"] = "Index";
            var controllerContext = new ControllerContext(new HttpContextWrapper(http), route, new DebugHeadersController());
            var view = new CalvanexCompiledView(controllerContext, "/Calvanex.Debug/Views/DebugHeaders/Index.aspx", null);
            var viewContext = new ViewContext(controllerContext, view, new ViewDataDictionary(model), new TempDataDictionary(), output);

            view.Render(viewContext, output);

            var html = output.ToString();
            Assert.Contains("<h1>/debug/&lt;path&gt;</h1>", html);
            Assert.Contains("<th style=\"text-align:left; padding-right: 20px;\">X-Test-Header</th>", html);
            Assert.Contains("<td>value &amp; more</td>", html);
        }
    }
}
