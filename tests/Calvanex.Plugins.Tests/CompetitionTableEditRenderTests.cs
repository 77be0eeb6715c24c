using System;
using System.IO;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Calvanex.Competition.ViewModels;
using Calvanex.Core.Mvc;
using Xunit;

namespace Calvanex.Plugins.Tests
{
    /// <summary>
    /// The Competition plugin's competition table form (CompetitionTable/Edit.ascx) rendered under Mono
    /// through the program's view (CalvanexCompiledView, the type registered under its path), with a
    /// view model of the test's own.
    /// </summary>
    [Collection("installed program")]
    public class CompetitionTableEditRenderTests
    {
        private class CompetitionTableController : Controller { }

        public CompetitionTableEditRenderTests(InstalledProgram program)
        {
            program.HostAspNetApplication();
        }

        [Fact]
        public void RegisteredView_RendersTheModelsValues()
        {
            var model = new CompetitionTableEditViewModel
            {
                Table = new CompetitionTableViewModel
                {
                    Id = 17,
                    Name = "Table & one",
                    Password = "secret-17",
                    IsRegistered = true,
                    AuthGuid = new Guid("0b9c6f8e-3c1d-4a51-9e0a-2f4d5b6c7d8e"),
                },
            };
            var output = new StringWriter();
            var http = new HttpContext(new HttpRequest("Edit.ascx", "http://127.0.0.1/Admin/CompetitionTable/Edit", string.Empty), new HttpResponse(output));
            HttpContext.Current = http;
            var route = new RouteData();
            route.Values["controller"] = "CompetitionTable";
            route.Values["action"] = "Edit";
            var controllerContext = new ControllerContext(new HttpContextWrapper(http), route, new CompetitionTableController());
            var view = new CalvanexCompiledView(controllerContext, "/Calvanex.Competition/Views/CompetitionTable/Edit.ascx", null);
            var viewContext = new ViewContext(controllerContext, view, new ViewDataDictionary(model), new TempDataDictionary(), output);

            view.Render(viewContext, output);

            var html = output.ToString();
            Assert.Contains("value=\"Table &amp; one\"", html);
            Assert.Contains("value=\"secret-17\"", html);
            Assert.Contains("value=\"0b9c6f8e-3c1d-4a51-9e0a-2f4d5b6c7d8e\"", html);
            Assert.Contains("<table class=\"form-table\">\n\t\t<tr class=\"first\">", html);
        }
    }
}
