using System.IO;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Calvanex.Appointments.ViewModels;
using Calvanex.Core.Mvc;
using Calvanex.Domain.LearningCenter.Entities;
using Xunit;

namespace Calvanex.Plugins.Tests
{
    /// <summary>
    /// The Appointments plugin's appointment form (Appointment/Edit.ascx) rendered under Mono through
    /// the program's view (CalvanexCompiledView, the type registered under its path), with a view model
    /// of the test's own.
    /// </summary>
    [Collection("installed program")]
    public class AppointmentEditRenderTests
    {
        private class AppointmentController : Controller { }

        public AppointmentEditRenderTests(InstalledProgram program)
        {
            program.HostAspNetApplication();
        }

        [Fact]
        public void RegisteredView_RendersTheModelsValues()
        {
            var model = new AppointmentEditViewModel
            {
                Appointment = new Appointment
                {
                    Id = 42,
                    Name = "Clerk & typist",
                    Group = new Group { Id = 7, Name = "Office" },
                },
                ProfilesList = "Safety#First aid",
            };
            var output = new StringWriter();
            var http = new HttpContext(new HttpRequest("Edit.ascx", "http://127.0.0.1/Admin/Appointment/Edit", string.Empty), new HttpResponse(output));
            HttpContext.Current = http;
            var route = new RouteData();
            route.Values["controller"] = "Appointment";
            route.Values["action"] = "Edit";
            var controllerContext = new ControllerContext(new HttpContextWrapper(http), route, new AppointmentController());
            var view = new CalvanexCompiledView(controllerContext, "/Calvanex.Appointments/Views/Appointment/Edit.ascx", null);
            var viewContext = new ViewContext(controllerContext, view, new ViewDataDictionary(model), new TempDataDictionary(), output);

            view.Render(viewContext, output);

            var html = output.ToString();
            Assert.Contains("value=\"42\"", html);
            Assert.Contains("value=\"Clerk &amp; typist\"", html);
            Assert.Contains("value=\"Safety#First aid\"", html);
            Assert.Contains("<textarea style=\"width: 100%;\" name=\"Appointment.Description\" data-bind=\"value: Description\"></textarea>", html);
        }
    }
}
