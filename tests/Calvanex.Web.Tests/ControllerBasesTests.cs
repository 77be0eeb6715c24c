/*
 * Exercises two controller bases against the in-process web program shared by the "web program"
 * collection. The report tests pair a fake engine, keyed by GUID, with a provider that writes its
 * model as text. BindReportModel runs the report model binder over form values, and the bound
 * object is then handed to the generator. The logo test renders the shared logo view through a
 * hand-built request context, once with an integration cookie and once without, and compares the
 * markup. The constructor prepares view registration and application paths before each test.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Text;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Calvanex.Core;
using Calvanex.Core.Mvc;
using Calvanex.Domain.Exam.NHibernate.Repositories.Implementations;
using Calvanex.Reporting;
using Calvanex.Web.Controllers.Learning;
using Calvanex.Web.Controllers.Reporting;
using JALNOTIX.Core;
using Xunit;

namespace Calvanex.Web.Tests
{
    /// <summary>
    /// The report generator (031) with a report of the test's own, and 098's logo control on the
    /// integration-aware user control base, rendered with and without an integration context.
    /// </summary>
    [Collection("web program")]
    public class ControllerBasesTests
    {
        /// <summary>
        /// The started program's module is the executing module (the controllers' unit of work
        /// comes from it); its views are registered in this domain as the program's start registers
        /// them, and the ASP.NET application is the installed module's folder.
        /// </summary>
        public ControllerBasesTests(WebProgram program)
        {
            // xUnit builds one instance per test, so registration runs only while the logo view is
            // still missing from the precompiled table, and a later instance does not register it
            // twice.
            if (!CalvanexApplication.PrecompiledData.ContainsKey("/Views/Shared/CalvanexLogo.ascx"))
                ((CalvanexModule)program.Module).Plugins.RegisterModuleAndPlugins();
            // The trailing separator makes the physical application path a folder path; both
            // values are set again, the same each time, by every test's constructor.
            AppDomain.CurrentDomain.SetData(".appPath", Path.Combine(program.Root, "modules", "Calvanex") + Path.DirectorySeparatorChar);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
        }

        /// <summary>
        /// The binder's target: form keys Company and Year bind to these properties by name, so
        /// "2026" becomes Year 2026.
        /// </summary>
        public class CompanyReportModel
        {
            public string Company { get; set; }

            public int Year { get; set; }
        }

        /// <summary>
        /// Acts as its own presenter; GenerateToStream writes Company and Year joined by ";" as
        /// UTF-8, which the first test reads back.
        /// </summary>
        private class CompanyReport : IReportProvider, IReportPresenter
        {
            public bool CheckFormatConsistency() { return true; }

            public ReportType ReportType { get { return ReportType.Report; } }

            public IReportPresenter Presenter { get { return this; } }

            public Type ModelType { get { return typeof(CompanyReportModel); } }

            public IEnumerable<TemplateElement> GetElements() { return new TemplateElement[0]; }

            public void GenerateToStream(object model, Stream stream)
            {
                var report = (CompanyReportModel)model;
                var bytes = Encoding.UTF8.GetBytes(report.Company + ";" + report.Year);
                stream.Write(bytes, 0, bytes.Length);
            }
        }

        private class Engine : IReportEngine
        {
            /// <summary>
            /// Each test registers providers here by GUID; GetReportProvider returns null for any
            /// GUID that is not registered.
            /// </summary>
            public readonly Dictionary<Guid, IReportProvider> Reports = new Dictionary<Guid, IReportProvider>();

            public Calvanex.Reporting.Entities.Report TryAddNewTemplate(Stream reportStream, ReportType reportType) { throw new NotSupportedException(); }

            public IReportProvider GetReportProvider(Guid guid)
            {
                IReportProvider provider;
                return Reports.TryGetValue(guid, out provider) ? provider : null;
            }

            public IReportProvider GetReportProvider(Calvanex.Reporting.Entities.Report report) { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Builds a request, installs the form as the value provider on both the controller and the
        /// binding context, and binds "model" with the binder that ReportModelAttribute gives when
        /// GuidParam is "reportId". Returns whatever that binder returns, or lets its exception
        /// through.
        /// </summary>
        private static object BindReportModel(ReportGeneratorController generator, NameValueCollection form)
        {
            var http = new HttpContext(new HttpRequest("Generate", "http://127.0.0.1/ReportGenerator/Generate", string.Empty), new HttpResponse(new StringWriter()));
            // The invariant culture keeps number parsing, such as Year, independent of the
            // thread's culture.
            var values = new NameValueCollectionValueProvider(form, System.Globalization.CultureInfo.InvariantCulture);
            generator.ValueProvider = values;
            var controllerContext = new ControllerContext(new HttpContextWrapper(http), new RouteData(), generator);
            // The metadata declares only object, so the concrete type has to come from the report
            // that the GUID names; the test expects CompanyReportModel.
            var bindingContext = new ModelBindingContext
            {
                ModelName = "model",
                ValueProvider = values,
                ModelMetadata = ModelMetadataProviders.Current.GetMetadataForType(null, typeof(object)),
            };
            return new ReportModelAttribute { GuidParam = "reportId" }.GetBinder().BindModel(controllerContext, bindingContext);
        }

        [Fact]
        public void ReportGenerator_GeneratesTheReportOfTheRequestedGuid_FromTheModelBoundToItsType()
        {
            var guid = Guid.NewGuid();
            var engine = new Engine();
            engine.Reports[guid] = new CompanyReport();
            // The repository built from null and Guid.Empty is only a constructor argument here.
            var generator = new ReportGeneratorController(engine, new DisconnectedExamAttemptSchemaRepository(null, Guid.Empty));

            var model = BindReportModel(generator, new NameValueCollection
            {
                { "reportId", guid.ToString() },
                { "Company", "Acme & Sons" },
                { "Year", "2026" },
            });

            // HasModel is expected to be true only for the GUID registered with the engine.
            Assert.True(generator.HasModel(guid));
            Assert.False(generator.HasModel(Guid.NewGuid()));
            Assert.IsType<CompanyReportModel>(model);
            using (var stream = new MemoryStream())
            {
                // The expected text joins the bound Company and Year with ";", which shows that
                // both properties were bound.
                generator.Generate(guid, model, stream);
                Assert.Equal("Acme & Sons;2026", Encoding.UTF8.GetString(stream.ToArray()));
            }
        }

        [Fact]
        public void ReportModelBinder_RefusesAMalformedReportGuid()
        {
            var generator = new ReportGeneratorController(new Engine(), new DisconnectedExamAttemptSchemaRepository(null, Guid.Empty));

            // "report-7" is not a GUID, and the binder is expected to throw FormatException rather
            // than return null.
            Assert.Throws<FormatException>(() => BindReportModel(generator, new NameValueCollection
            {
                { "reportId", "report-7" },
                { "Company", "Acme" },
            }));
            // A blank GUID, by contrast, is expected to bind to null without throwing.
            Assert.Null(BindReportModel(generator, new NameValueCollection { { "reportId", " " } }));
        }

        /// <summary>
        /// A concrete controller that adds nothing, so the view renders with
        /// IntegrationUserController's behaviour alone.
        /// </summary>
        private class LogoController : IntegrationUserController
        {
        }

        /// <summary>
        /// The request of the installed application's root ("/"), which a request made outside the
        /// server does not know.
        /// </summary>
        private class ApplicationRequest : HttpRequestWrapper
        {
            public ApplicationRequest(HttpRequest request) : base(request) { }

            public override string ApplicationPath { get { return "/"; } }
        }

        /// <summary>
        /// Wraps the real context but swaps in ApplicationRequest, so ApplicationPath is "/" while
        /// the URL and cookies still come from the wrapped request.
        /// </summary>
        private class ApplicationContext : HttpContextWrapper
        {
            private readonly HttpRequestBase _request;

            public ApplicationContext(HttpContext http) : base(http)
            {
                // Created once, so every read of Request returns the same wrapper.
                _request = new ApplicationRequest(http.Request);
            }

            public override HttpRequestBase Request { get { return _request; } }
        }

        /// <summary>
        /// Renders the logo view for /Splash/Index and returns the markup written; a null cookie
        /// means no integration context.
        /// </summary>
        private static string RenderLogo(HttpCookie integrationCookie)
        {
            // RouteTable.Routes is process-wide and MapRoute throws on a duplicate name, so
            // "Default" is added only on the first call.
            if (RouteTable.Routes["Default"] == null)
                RouteTable.Routes.MapRoute("Default", "{controller}/{action}");
            var output = new StringWriter();
            var request = new HttpRequest("Index", "http://127.0.0.1/Splash/Index", string.Empty);
            if (integrationCookie != null)
                request.Cookies.Add(integrationCookie);
            var http = new HttpContext(request, new HttpResponse(output));
            // Code that reads the static HttpContext.Current sees this request; it is not reset
            // afterwards.
            HttpContext.Current = http;
            var route = new RouteData();
            route.Values["controller"] = "Splash";
            route.Values["action"] = "Index";
            var controller = new LogoController();
            var controllerContext = new ControllerContext(new ApplicationContext(http), route, controller);
            // The controller gets the same context that the view context is built from.
            controller.ControllerContext = controllerContext;
            var view = new CalvanexCompiledView(controllerContext, "/Views/Shared/CalvanexLogo.ascx", null);
            var viewContext = new ViewContext(controllerContext, view, new ViewDataDictionary(), new TempDataDictionary(), output);

            // The response and the view context share the output writer, so everything rendered
            // ends up in one string.
            view.Render(viewContext, output);
            return output.ToString();
        }

        [Fact]
        public void IntegratableControl_InTheLmsIntegrationContext_LeavesTheLogoWithoutItsLinkHome()
        {
            // The cookie's presence is what marks the integration context; its two values are set
            // but are not checked afterwards.
            var cookie = new HttpCookie("IntegrationContext");
            cookie.Values["referer"] = "http://lms.example/courses/7";
            cookie.Values["IntegrationRoot"] = "Prepare/StHome/Index";

            var integrated = RenderLogo(cookie);
            var plain = RenderLogo(null);

            Assert.Contains("<a class=\"logo\">", integrated);
            Assert.Contains("calvanex-logo.gif", integrated);
            // Removes "src=" and keeps only the text before the first "<img", so only markup ahead
            // of the image is checked; for '<a class="logo"><img src=...' that leaves '<a
            // class="logo">'.
            Assert.DoesNotContain("href=", integrated.Replace("src=", string.Empty).Split(new[] { "<img" }, StringSplitOptions.None)[0]);
            // Without the cookie, the logo links to the current route's URL.
            Assert.Contains("<a href=\"/Splash/Index", plain);
            Assert.Contains("class=\"logo\">", plain);
        }
    }
}
