using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Calvanex.Core.Mvc;
using Calvanex.Domain.Exam.Entities.Pseudo;
using Calvanex.Exam.ViewModels;
using Xunit;

namespace Calvanex.Plugins.Tests
{
    /// <summary>
    /// The Exam plugin's courses list (Home/CoursesList.ascx) rendered under Mono through the program's
    /// view (CalvanexCompiledView, the type registered under its path), with a view model of the test's
    /// own; its partial, the shared catalogue templates, is found by the program's view engine.
    /// </summary>
    [Collection("installed program")]
    public class ExamCoursesListRenderTests
    {
        private class HomeController : Controller { }

        public ExamCoursesListRenderTests(InstalledProgram program)
        {
            program.HostAspNetApplication();
            if (!ViewEngines.Engines.OfType<CalvanexViewEngine>().Any())
            {
                ViewEngines.Engines.Clear();
                ViewEngines.Engines.Add(new CalvanexViewEngine());
            }
        }

        [Fact]
        public void RegisteredView_RendersTheModelsValues()
        {
            var passed = new Guid("0b6f3c1e-5d2a-4c8e-9f10-2a3b4c5d6e7f");
            var model = new HomeIndexViewModel
            {
                ConcreteEmployeeId = Guid.NewGuid(),
                PassedMaterials = new ExamPassedMaterials { PassedMaterials = new List<Guid> { passed }, PreliminaryPassedMaterials = new List<Guid>() },
                RequiredCoursesCodes = new List<string> { "REQ-<01>" },
                PassedCourseCodesWithoutVersion = new List<string> { "PASSED-02" },
                ProfileActivationMessage = "Enter the code <of your profile> & start",
            };
            var output = new StringWriter();
            var http = new HttpContext(new HttpRequest("CoursesList.ascx", "http://127.0.0.1/Exam/Home/Index", string.Empty), new HttpResponse(output));
            HttpContext.Current = http;
            var route = new RouteData();
            route.Values["controller"] = "Home";
            route.Values["action"] = "Index";
            var controllerContext = new ControllerContext(new HttpContextWrapper(http), route, new HomeController());
            var view = new CalvanexCompiledView(controllerContext, "/Calvanex.Exam/Views/Home/CoursesList.ascx", null);
            var viewContext = new ViewContext(controllerContext, view, new ViewDataDictionary(model), new TempDataDictionary(), output);

            view.Render(viewContext, output);

            var html = output.ToString();
            Assert.Contains("<ul id=\"MaterialsCatalogue\"", html);
            Assert.Contains("passed = {\"PassedMaterials\":[\"" + passed.ToString("N") + "\"]", html);
            Assert.Contains("requiredCoursesCodes = [\"REQ-\\u003c01>\"];", html);
            Assert.Contains("passedCourseCodesWithoutVersion = [\"PASSED-02\"];", html);
            Assert.Contains("<div id=\"check-profile-message\" class=\"check-profile-message\">Enter the code &lt;of your profile&gt; &amp; start</div>", html);
        }
    }
}
