/*
 * Builds the course info page inside the Courses master page. The JS placeholder receives the page
 * script's init call with the delete permission and four action URLs. The content placeholder
 * receives the course catalogue tree and the hidden course and question dialogs. Clicking a course
 * in the tree calls showCourseInfo with its id. The script then loads course and ticket data, and
 * deletes tickets, through the URLs given to init.
 */
#pragma warning disable 1591

namespace Calvanex.CoursesManager.Views.Info
{
    using System.Web.Mvc.Html;
    using Calvanex.UI.Helpers;
    using Calvanex.UI.LearningCenter.Helpers;

    /// <summary>
    /// The compiled form of TreeInfo.aspx: the courses tree, the course dialog and the question dialog
    /// in the Courses master page.
    /// </summary>
    public partial class TreeInfoPage
    {
        public TreeInfoPage()
        {
            this.AppRelativeVirtualPath = "~/Views/Info/TreeInfo.aspx";
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            MasterPageFile = "/Views/Shared/Courses.master";
            InitializeCulture();
            AddContentTemplate("Calvanex_Courses_Js", new System.Web.UI.CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(this.RenderJs)));
            AddContentTemplate("Calvanex_Courses_Content", new System.Web.UI.CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(this.RenderContent)));
            Request.ValidateInput();
        }

        private void RenderJs(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer)
        {
            @__output.Write("\n    ");
            Platform.RenderExtensions("/calvanex/courses-manager/info/tree-info/layout/js");
            // The order of init's arguments is fixed: the delete permission, then the URLs for
            // question info, ticket info, course info and ticket deletion.
            @__output.Write("<script>\n        $.Calvanex.CoursesManager.Info.TreeInfo.init(\n            ");
            // ToString gives "True" or "False", and lowering it yields a valid JavaScript literal.
            @__output.Write(Model.CanDeleteTickets.ToString().ToLower());
            @__output.Write(",\n            '");
            @__output.Write(Url.Action("QuestionInfo", "Archive"));
            @__output.Write("',\n            '");
            @__output.Write(Url.Action("GetTicketInfo", new { controller = "Info" }));
            @__output.Write("',\n            '");
            @__output.Write(Url.Action("GetCourseInfo", new { controller = "Info" }));
            @__output.Write("',\n            '");
            @__output.Write(Url.Action("DeleteTicket", new { controller = "Info" }));
            @__output.Write("');\n    </script>\n");
        }

        private void RenderContent(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer)
        {
            @__output.Write("\n\t\t\n\t<h1>");
            @__output.Write(Calvanex.I18N.Calvanex.Courses.Info);
            @__output.Write("</h1>\t\n\t<div class=\"block\">\n\t");
            // The markup's Knockout engine is the catalogue's native (Knockout) templates.
            Html.Catalogue(new CatalogueOptions
            {
                SelectUrl = Url.Action("GetCourse"),
                TemplateEngine = TemplateEngines.Native,
                ShowCheckBoxes = false,
                MaterialLink = "javascript:$.Calvanex.CoursesManager.Info.TreeInfo.showCourseInfo({id});"
            });
            @__output.Write("</div>\n\t\n    ");
            // These templates are written before the course dialog whose bindings refer to them.
            Html.RenderPartial("CourseInfoTemplates");
            @__output.Write("<div id=\"course-info-dialog\" style=\"display: none\">\n\t");
            Html.RenderPartial("CourseInfo");
            @__output.Write("</div>\n\t\n    ");
            // Writes the questions table's deferred init script; it must come after the CourseInfo
            // partial has put that table into the page.
            Html.TableInitializationScript("ticket-questions");
            Html.RenderPartial("QuestionTemplate");
            @__output.Write("<div id=\"question-info-dialog\"></div>\n\n");
        }
    }
}
#pragma warning restore 1591
