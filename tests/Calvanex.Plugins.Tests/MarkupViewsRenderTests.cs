/*
 * Renders plugin pages and user controls through the shared InstalledProgram fixture and checks
 * the produced HTML for the markup's fixed text and for the model's values, either HTML-encoded in
 * the page or serialized into its scripts. Every test passes a path of the form
 * /<assembly>/Views/<controller>/<view>. From that path, Render takes the controller name, the
 * action name and the name of the dynamic assembly that holds the controller it builds. Tests
 * whose pages call child actions first register an area that holds the three nested controllers,
 * so those child requests resolve to the controllers' fixed Content results. xUnit gives every
 * class of the "installed program" collection the same fixture instance, so the first Render call
 * hosts the application for all later ones.
 */
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using System.Web.Routing;
using Calvanex.Activity.ViewModels;
using Calvanex.Appointments.ViewModels;
using Calvanex.Competition.ViewModels;
using Calvanex.Core;
using Calvanex.Core.Routing;
using Calvanex.Domain.Exam.Entities.Pseudo;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Exam.ViewModels;
using Xunit;

namespace Calvanex.Plugins.Tests
{
    /// <summary>
    /// The plugin views whose screen is in their markup, compiled beside it: each rendered under Mono from
    /// the type registered under its path, with a view model of the test's own (a page inside its master
    /// page); the output holds the markup's own text and the model's values.
    /// </summary>
    [Collection("installed program")]
    public class MarkupViewsRenderTests
    {
        /// <summary>
        /// The single InstalledProgram instance that xUnit creates for the collection and passes to
        /// the constructor of each test class in it.
        /// </summary>
        private readonly InstalledProgram _program;

        public MarkupViewsRenderTests(InstalledProgram program)
        {
            _program = program;
        }

        /// <summary>
        /// Stand in for the plugins' controllers (not in the repository) whose child actions the pages render.
        /// </summary>
        public class CompetitionSettingsController : Controller
        {
            /// <summary>
            /// Returns a fixed fieldset, which the competition settings test then expects to find
            /// immediately before the page's closing form tag.
            /// </summary>
            public ActionResult CompetitionSettingsForm()
            {
                return Content("<fieldset id=\"settings-form\"></fieldset>");
            }
        }

        public class BriefingIntroReportManagerController : Controller
        {
            /// <summary>
            /// Its fixed select is what the Briefing.Intro journal test looks for when reports are
            /// allowed.
            /// </summary>
            public ActionResult InPlace()
            {
                return Content("<select id=\"report-templates\"></select>");
            }
        }

        public class ProtocolManagerController : Controller
        {
            /// <summary>
            /// Its fixed div is what the Activity library test looks for inside the admin layout.
            /// </summary>
            public ActionResult Index()
            {
                return Content("<div id=\"protocol-manager\"></div>");
            }
        }

        /// <summary>
        /// The child actions' controllers, as the main module's area that CalvanexApplication.OnApplicationStart
        /// registers.
        /// </summary>
        private static void RegisterChildActions()
        {
            // The area is keyed "*" and lists the three nested controller types, which makes them
            // reachable from the pages' child action calls; each test whose page renders a child
            // action calls this method before its Render call.
            AreasTable.Areas.Add("*", new CalvanexArea("*", RouteTable.Routes, new[] { typeof(CompetitionSettingsController), typeof(BriefingIntroReportManagerController), typeof(ProtocolManagerController) }));
        }

        [Fact]
        public void ExamCoursesList_WritesThePassedMaterialsAndCourseCodes()
        {
            // A fixed Guid, so that the assertion can match it in its 32-digit "N" form inside the
            // serialized model.
            var passed = new Guid("0b6f3c1e-5d2a-4c8e-9f10-2a3b4c5d6e7f");
            // Render splits this path into "", "Calvanex.Exam", "Views", "Home" and
            // "CoursesList.ascx". That gives controller Home and action CoursesList, and the
            // controller instance is a dynamic type named
            // Calvanex.Exam.Controllers.HomeController.
            var html = _program.Render("/Calvanex.Exam/Views/Home/CoursesList.ascx", new HomeIndexViewModel
            {
                ConcreteEmployeeId = Guid.NewGuid(),
                PassedMaterials = new ExamPassedMaterials { PassedMaterials = new List<Guid> { passed }, PreliminaryPassedMaterials = new List<Guid>() },
                RequiredCoursesCodes = new List<string> { "REQ-<01>" },
                PassedCourseCodesWithoutVersion = new List<string> { "PASSED-02" },
                ProfileActivationMessage = "Enter the code <of your profile> & start",
            });

            Assert.Contains("<ul id=\"MaterialsCatalogue\"", html);
            // The passed materials are written as JSON, with each Guid in the "N" format, which
            // has no hyphens.
            Assert.Contains("passed = {\"PassedMaterials\":[\"" + passed.ToString("N") + "\"]", html);
            Assert.Contains("requiredCoursesCodes = [\"REQ-\\u003c01>\"];", html);
            Assert.Contains("passedCourseCodesWithoutVersion = [\"PASSED-02\"];", html);
            // The message is HTML-encoded in the page body: <, > and & become &lt;, &gt; and
            // &amp;.
            Assert.Contains("<div id=\"check-profile-message\" class=\"check-profile-message\">Enter the code &lt;of your profile&gt; &amp; start</div>", html);
        }

        [Fact]
        public void ExamResult_ShowsTheEmployeeAndMaterialInTheExamLayout()
        {
            var html = _program.Render("/Calvanex.Exam/Views/Test/Result.aspx", new TestResultsViewModel
            {
                EmployeeFullName = "Ivanov <Ivan>",
                MaterialFullName = "Electrical safety & more",
                Job = "Engineer",
                Company = "Acme",
                TicketNumber = 7,
            });

            // The employee name is HTML-encoded in the field value, and the material name is
            // encoded the same way on the next line.
            Assert.Contains("<div class=\"field-value-text\">Ivanov &lt;Ivan&gt;</div>", html);
            Assert.Contains("<span>Electrical safety &amp; more</span>", html);
            // The ticket number 7 is expected directly after the text TicketNumberSymbol, with
            // nothing between them.
            Assert.Contains("TicketNumberSymbol7", html);
            Assert.Contains("<script type=\"text/html\" id=\"answerTemplate\">", html);
            // The closing html tag shows that the whole layout around the page was written, not
            // just the page's own content.
            Assert.Contains("</html>", html);
        }

        [Fact]
        public void CompetitionTableEdit_FillsTheFormWithTheTable()
        {
            var html = _program.Render("/Calvanex.Competition/Views/CompetitionTable/Edit.ascx", new CompetitionTableEditViewModel
            {
                Table = new CompetitionTableViewModel
                {
                    Id = 17,
                    Name = "Table & one",
                    Password = "secret-17",
                    IsRegistered = true,
                    AuthGuid = new Guid("0b9c6f8e-3c1d-4a51-9e0a-2f4d5b6c7d8e"),
                },
            });

            Assert.Contains("value=\"Table &amp; one\"", html);
            Assert.Contains("value=\"secret-17\"", html);
            Assert.Contains("value=\"0b9c6f8e-3c1d-4a51-9e0a-2f4d5b6c7d8e\"", html);
            // Pins the exact newline and two tabs from the view's markup, so any change of
            // whitespace in that source fails this assertion.
            Assert.Contains("<table class=\"form-table\">\n\t\t<tr class=\"first\">", html);
        }

        [Fact]
        public void CompetitionAuthorizedTable_ShowsTheTableInTheAuthUserMaster()
        {
            var html = _program.Render("/Calvanex.Competition/Views/AuthCompetitionTable/AuthorizedTable.aspx", new AuthorizedTableViewModel
            {
                Table = new CompetitionTableViewModel { Id = 5, Name = "Table <5>" },
                CompetitionType = CompetitionType.Default,
            });

            Assert.Contains("<strong>Table &lt;5&gt;</strong>", html);
            Assert.Contains("<div class=\"block\" id=\"authorized-table\">", html);
            Assert.Contains("</html>", html);
        }

        [Fact]
        public void CompetitionResults_ShowsThePrintLinkAndResultsTable()
        {
            // With a null model, the page is expected to write its fixed print block without
            // reading any model values.
            var html = _program.Render("/Calvanex.Competition/Views/CompetitionTable/GetResults.aspx", null);

            Assert.Contains("<div class=\"print-block\" style=\"height: 19px;\">", html);
            Assert.Contains("<div class=\"icon icon-print\"></div>", html);
        }

        [Fact]
        public void CompetitionSettings_RendersTheSettingsFormActionInsideItsForm()
        {
            // Registration must come before Render, because the page's child action is resolved
            // while the page renders.
            RegisterChildActions();

            var html = _program.Render("/Calvanex.Competition/Views/CompetitionSettings/GetSettings.aspx", null);

            Assert.Contains("id=\"competitionForm\"", html);
            Assert.Contains("enctype=\"multipart/form-data\"", html);
            // The child action's fieldset appears directly before </form>, which shows that it was
            // rendered inside the form.
            Assert.Contains("<fieldset id=\"settings-form\"></fieldset></form>", html);
        }

        [Fact]
        public void BriefingIntroJournal_ShowsTheJournalTableWithoutTheReportForm()
        {
            var html = _program.Render("/Calvanex.Briefing.Intro/Views/Journal/Index.aspx", new Calvanex.Briefing.Intro.ViewModels.ReportViewModel { AllowGenerateReport = false });

            Assert.Contains("<h1>Journal</h1>", html);
            Assert.Contains("id=\"archive-results\"", html);
            // With AllowGenerateReport false, the report form's id must be absent from the output.
            Assert.DoesNotContain("id=\"briefingintro-form\"", html);
        }

        [Fact]
        public void BriefingIntroJournal_WithReportsAllowed_ShowsTheReportFormWithItsTemplates()
        {
            RegisterChildActions();

            var html = _program.Render("/Calvanex.Briefing.Intro/Views/Journal/Index.aspx", new Calvanex.Briefing.Intro.ViewModels.ReportViewModel
            {
                AllowGenerateReport = true,
                InstructorName = "Petrov & Sons",
            });

            Assert.Contains("id=\"briefingintro-form\"", html);
            // The report templates select comes from the InPlace child action, and the instructor
            // name is HTML-encoded in its input.
            Assert.Contains("<select id=\"report-templates\"></select>", html);
            Assert.Contains("value=\"Petrov &amp; Sons\"", html);
            Assert.Contains("</form>", html);
        }

        [Fact]
        public void ActivityCommission_ShowsTheCommissionAndItsMessage()
        {
            var html = _program.Render("/Calvanex.Activity/Views/Commission/Index.aspx", new CommissionViewModel
            {
                CommissionId = 7,
                CommissionName = "Exam board <A>",
                CreateDate = "01.02.2024",
                Message = "Saved & done",
                SaveSuccess = true,
            });

            // Inside the knockout script, the name is HTML-encoded, and the success message on the
            // next line is encoded the same way.
            Assert.Contains("ko.observable('Exam board &lt;A&gt;')", html);
            Assert.Contains("$.Calvanex.showSuccess('Saved &amp; done');", html);
            Assert.Contains("<div id=\"commissioners-block\">", html);
            // The model is also serialized as JSON into the page, with CommissionId written as a
            // bare number.
            Assert.Contains("\"CommissionId\":7", html);
        }

        [Fact]
        public void ActivityLibrary_RendersTheProtocolManagerInTheAdminLayout()
        {
            RegisterChildActions();

            var html = _program.Render("/Calvanex.Activity/Views/Report/Library.aspx", null);

            Assert.Contains("<div id=\"protocol-manager\"></div>", html);
            Assert.Contains("<calvanex-notify id=\"notify-calvanex-admin\"", html);
            Assert.Contains("<div class=\"links\"><a id=\"left-scroll-links\"", html);
        }

        [Fact]
        public void AppointmentEdit_FillsTheFormWithTheAppointment()
        {
            var html = _program.Render("/Calvanex.Appointments/Views/Appointment/Edit.ascx", new AppointmentEditViewModel
            {
                Appointment = new Appointment { Id = 42, Name = "Clerk & typist", Group = new Group { Id = 7, Name = "Office" } },
                ProfilesList = "Safety#First aid",
            });

            Assert.Contains("value=\"42\"", html);
            Assert.Contains("value=\"Clerk &amp; typist\"", html);
            Assert.Contains("value=\"Safety#First aid\"", html);
            Assert.Contains("<textarea style=\"width: 100%;\" name=\"Appointment.Description\" data-bind=\"value: Description\"></textarea>", html);
        }

        [Fact]
        public void AppointmentTable_WritesTheProfilesTableScriptBeforeThePageScriptReadsIt()
        {
            var html = _program.Render("/Calvanex.Appointments/Views/AppointmentTable/Index.aspx", null);

            // InRange requires the index of the table script to lie between 0 and the index of the
            // page script that reads it. A missing table script gives -1, which is below 0. A
            // missing page script gives an upper bound of -1. So a missing script, or the two
            // scripts in the wrong order, fails the test.
            Assert.InRange(html.IndexOf("var table=$('#profiles-table'), viewModel="), 0, html.IndexOf("var table = $('#profiles-table').data('viewModel');"));
        }

        [Fact]
        public void CurrentActivityAndInstructions_RenderTheArchiveAndProgramsScriptPoints()
        {
            // Each line renders a different page and checks that one script function is present in
            // its output.
            Assert.Contains("function printExamAreasRow", _program.Render("/Calvanex.Activity/Views/Activity/Current.aspx", new ActivityCurrentViewModel { AllowViewResults = true }));
            Assert.Contains("function showUploadDialog", _program.Render("/Calvanex.Programs/Views/Instructions/Index.aspx", new Calvanex.Programs.ViewModels.InstructionsEditViewModel { ProfessionsListSeparator = "#-#" }));
        }
    }
}
