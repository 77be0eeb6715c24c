/*
 * Renders one exam question page into five named content regions of the /Views/Shared/Exam.master
 * layout, using data from a TestViewModel. FrameworkInitialize builds the control tree, which
 * registers a template for each region. Each template's build method attaches a render delegate
 * that writes markup and script to the output when the page renders. The static fields are shared
 * by every instance: the first constructor stores the page's file dependencies and each later
 * request reuses them. The rendered page holds a timer script, a timer display, the question form
 * posted back to the Test action, a ticket link and the question navigation list.
 */
using System;
using System.Web;
using System.Web.UI;

namespace Calvanex.Exam.Views.Test
{
    using System.Web.Mvc;
    using System.Web.Profile;

    using Calvanex.Exam.Helpers;
    using Calvanex.I18N;
    using Calvanex.Web.Controllers.ViewModels;

    /// <summary>
    /// IRequiresSessionState makes session state available while this handler runs.
    /// </summary>
    public class TestPage : Core.Mvc.CalvanexViewPage<TestViewModel>, System.Web.SessionState.IRequiresSessionState, IHttpHandler
    {
        /// <summary>
        /// Static flag so the dependency list is built once and reused by every later instance.
        /// </summary>
        private static bool __initialized;

        private static object __stringResource;

        /// <summary>
        /// Wrapped list of the master page path and this page's path, added to the page's
        /// dependencies on each FrameworkInitialize.
        /// </summary>
        private static object __fileDependencies;

        /// <summary>
        /// Static backing store, so a value set through AutoHandlers on one instance is seen by all
        /// instances.
        /// </summary>
        private static int __autoHandlers;

        public TestPage()
        {
            this.AppRelativeVirtualPath = "~/Views/Test/Test.aspx";
            if (!__initialized)
            {
                // Two entries: the master page and this page itself.
                string[] dependencies = new string[2];
                dependencies[0] = "/Views/Shared/Exam.master";
                dependencies[1] = "~/Views/Test/Test.aspx";
                __fileDependencies = this.GetWrappedFileDependencies(dependencies);
                __initialized = true;
            }
        }

        [Obsolete]
        protected override int AutoHandlers
        {
            get
            {
                return __autoHandlers;
            }
            set
            {
                __autoHandlers = value;
            }
        }

        protected HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }

        /// <summary>
        /// A direct cast, so it throws InvalidCastException if the context profile is not a
        /// DefaultProfile.
        /// </summary>
        protected DefaultProfile Profile
        {
            get
            {
                return (DefaultProfile)this.Context.Profile;
            }
        }

        private void __BuildControlTree(TestPage __ctrl)
        {
            // Set before the content templates are added; each content name below must match a
            // placeholder in this master page.
            __ctrl.MasterPageFile = "/Views/Shared/Exam.master";
            this.InitializeCulture();
            this.AddContentTemplate("Calvanex_Exam_Js", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(__BuildControl__bctrl_52)));
            IParserAccessor __parser = ( (global::System.Web.UI.IParserAccessor)(__ctrl) );
            // Newline literals that sit between the content blocks.
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_Exam_Status", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(__BuildControl__bctrl_53)));
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_Exam_Content", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(__BuildControl__bctrl_54)));
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_Exam_Ticket_Number", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(__BuildControl__bctrl_55)));
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_Exam_Questions_Numbers_List", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(__BuildControl__bctrl_56)));
        }

        /// <summary>
        /// Writes the clock and button script. Which clock is used depends on the model, and every
        /// path ends by wiring the Stop button.
        /// </summary>
        private void __Render__bctrl_52(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer)
        {
            // Clears any clock timer still pending from an earlier load, so that timers do not
            // stack up.
            __output.Write("\n    <script type=\"text/javascript\">\n        $(function () {\n            if(typeof clockID !==\"u" +
                    "ndefined\"){\n                clearTimeout(clockID);\n            }\n            ");
            // Counts down only when there is a positive limit and TimeLimitType is above 1. For
            // example, TimeLimit 60 with type 2 emits "UpdateClock(60 - 1, false)", but the same
            // limit with type 1 takes the count-up branch.
            if (this.Model.TimeLimit > 0 && this.Model.TimeLimitType > 1) {
                __output.Write("\n                clockID = setTimeout(\"UpdateClock(");
                __output.Write(this.Model.TimeLimit);
                // In count-down mode, Next is blocked without a chosen answer only while the
                // #TimeLimit field is above 0. Once that field is no longer positive, an empty
                // answer can still be submitted.
                __output.Write(" - 1, false)\", 950);\n                $(\'#Next\').olimpbutton" +
                        "().on(\'click\', function(){\n                    if ($(\"input:checkbox:chec" +
                        "ked\").length === 0 && $(\"input:radio:checked\").length === 0 && $(\"#TimeLimit\"" +
                        ").val() > 0){\n                        alert(\"");
                __output.Write(Calvanex.I18N.Calvanex.Exam.AnswerShouldBeChoosen);
                __output.Write("\");\n                        return false;\n                    }\n             " +
                        "       clearTimeout(clockID);\n                });\n            ");
            }
            else {
                // Count-up mode starts from TimeLimit + 1 with the flag set to true. For example,
                // TimeLimit 0 emits "UpdateClock(0 + 1, true)".
                __output.Write("\n                clockID = setTimeout(\"UpdateClock(");
                __output.Write(this.Model.TimeLimit);
                // Here Next is always blocked until at least one checkbox or radio is checked, and
                // the localized message is shown in an alert.
                __output.Write(" + 1, true)\", 950);\n                $(\'#Next\').olimpbutton().on(\'click\', funct" +
                        "ion () {\n                    if ($(\"input:checkbox:checked\").length == 0 && $" +
                        "(\"input:radio:checked\").length == 0){\n                        alert(\"");
                __output.Write(Calvanex.I18N.Calvanex.Exam.AnswerShouldBeChoosen);
                __output.Write("\");\n                        return false;\n                    }\n              " +
                        "      clearTimeout(clockID);\n                });\n            ");
            }
            // Stop clears the timer and redirects to the Result action, passing the current
            // attempt in the query string.
            __output.Write("\n                $('#Stop').olimpbutton().on('click', function(){\n" +
                    "                    clearTimeout(clockID);\n" +
                    "                    window.location.href = '");
            // With no controller given, Url.Action resolves Result against the current route's
            // controller.
            __output.Write(this.Url.Action("Result"));
            __output.Write("\' + \'?attemptId=");
            __output.Write(this.Model.AttemptId);
            __output.Write("\';\n                    return false;\n                });\n        });\n    <" +
                    "/script>\n");
        }

        private void __BuildControl__bctrl_52(System.Web.UI.Control __ctrl)
        {
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__Render__bctrl_52));
        }

        private void __Render__bctrl_53(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer)
        {
            // TimeLimitString is the timer's first text; the clock script then updates it.
            __output.Write("\n    <div id=\"timer\">");
            __output.Write(this.Model.TimeLimitString);
            __output.Write("</div>\n    <div id=\"timer-caption\">");
            __output.Write(Calvanex.I18N.Calvanex.Exam.TimeOfAnswer);
            __output.Write("</div>\n");
        }

        private void __BuildControl__bctrl_53(System.Web.UI.Control __ctrl)
        {
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__Render__bctrl_53));
        }

        private void __Render__bctrl_54(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer)
        {
            __output.Write("\n   ");
            // Disposing the form at the end of the using block writes its closing tag. The
            // question form is therefore posted to the Test action of the Test controller.
            using (System.Web.Mvc.Html.FormExtensions.BeginForm((System.Web.Mvc.HtmlHelper)this.Html, (string)("Test"), (string)("Test"), (System.Web.Mvc.FormMethod)(System.Web.Mvc.FormMethod.Post))) {
                __output.Write(Calvanex.Exam.Helpers.TestHelper.QuestionForm(this.Html));
                __output.Write("\n   ");
            }
        }

        private void __BuildControl__bctrl_54(System.Web.UI.Control __ctrl)
        {
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__Render__bctrl_54));
        }

        private void __Render__bctrl_55(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer)
        {
            __output.Write("\n    <a href=\"#\" class=\"active\">");
            __output.Write(Calvanex.I18N.Calvanex.Exam.Ticket);
            __output.Write(" ");
            // The ticket number follows the localized "Ticket" label, with a single space between
            // them.
            __output.Write(this.Model.TicketNumber);
            __output.Write("</a>\n");
        }

        private void __BuildControl__bctrl_55(System.Web.UI.Control __ctrl)
        {
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__Render__bctrl_55));
        }

        private void __Render__bctrl_56(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer)
        {
            __output.Write("\n    <div id=\"question-nav\">\n        ");
            // RenderAction writes the QuestionsList child action's output inside the nav div. When
            // there is no current question, Guid.Empty is passed as questionId.
            System.Web.Mvc.Html.ChildActionExtensions.RenderAction((System.Web.Mvc.HtmlHelper)this.Html, (string)("QuestionsList"), (object)(new {attemptId = this.Model.AttemptId, navigationAllowed = this.Model.NavigationAllowed, questionId = this.Model.Question == null ? Guid.Empty : this.Model.Question.UniqueId}));
            __output.Write("</div>\n");
        }

        private void __BuildControl__bctrl_56(System.Web.UI.Control __ctrl)
        {
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__Render__bctrl_56));
        }

        /// <summary>
        /// The order matters: the control tree needs the base initialization first, and input
        /// validation is switched on last. After that, reading the request's form, query string or
        /// cookie values is validated.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(__fileDependencies);
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a fixed constant, so every instance reports the same type hash.
        /// </summary>
        public override int GetTypeHashCode()
        {
            return 1421049483;
        }
    }
}
