/*
 * Renders the touch-screen sign-in step where a worker types a personnel number on an on-screen
 * keyboard and submits it by GET to CheckNumber. FrameworkInitialize calls BuildControlTree, which
 * assigns the master page and fills its placeholders with templates. Most templates defer to
 * render methods that read Model only when the page renders. The flags InvalidNumberEntered and
 * NoPreshiftBriefingsToPass choose the message colour, which message span is revealed and the
 * display border. DisallowExit swaps the exit form for a client-side dialog.
 */
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.UI;
using System.Web.UI.WebControls;
using Calvanex.Core.Mvc;
using Calvanex.PreshiftBriefing.ViewModels;
using Calvanex.Briefing.UI;
using Calvanex.PreshiftBriefing.I18N;
using BriefingStrings = Calvanex.PreshiftBriefing.I18N.PreshiftBriefing;

namespace Calvanex.PreshiftBriefing.Views.PreshiftBriefing
{
    public partial class EnterNumberPage : CalvanexViewPage<ShowPreshiftBriefingViewModel>
    {
        /// <summary>
        /// The placeholder IDs passed to AddContentTemplate in BuildControlTree must match the ones
        /// defined in this master page.
        /// </summary>
        private const string MasterPagePath = "/Views/Shared/BriefingTouchWithSidebar.master";

        public EnterNumberPage()
        {
            AppRelativeVirtualPath = "~/Views/PreshiftBriefing/EnterNumber.aspx";
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            // MasterPageFile may only be assigned before PreInit ends, and FrameworkInitialize
            // runs earlier than that, so the assignment inside BuildControlTree is in time.
            BuildControlTree();
        }

        public override int GetTypeHashCode()
        {
            return 1692185021;
        }

        private void BuildControlTree()
        {
            MasterPageFile = MasterPagePath;
            InitializeCulture();
            IParserAccessor parser = this;
            parser.AddParsedSubObject(new LiteralControl(" "));
            // RenderedTemplate defers to RenderCss, so the Model flags are read at render time
            // rather than while the tree is built.
            AddContentTemplate("Briefing_Css", RenderedTemplate(RenderCss));
            parser.AddParsedSubObject(new LiteralControl("\n"));
            AddContentTemplate("Briefing_Js", RenderedTemplate(RenderJs));
            parser.AddParsedSubObject(new LiteralControl("\n\n"));
            AddContentTemplate("Briefing_Sidebar", RenderedTemplate(RenderSidebar));
            parser.AddParsedSubObject(new LiteralControl("\t\n\n"));
            AddContentTemplate("Briefing_SidebarFooter", RenderedTemplate(RenderSidebarFooter));
            parser.AddParsedSubObject(new LiteralControl("\n\n"));
            AddContentTemplate("Briefing_Content", RenderedTemplate(RenderContent));
            parser.AddParsedSubObject(new LiteralControl("\n\n"));
            // Supplying a newline for these two placeholders replaces whatever default content the
            // master page defines for them.
            AddContentTemplate("Briefing_ContentFooter", LiteralTemplate("\n"));
            parser.AddParsedSubObject(new LiteralControl("\n\n"));
            AddContentTemplate("Briefing_BottomPanel", LiteralTemplate("\n"));
        }

        /// <summary>
        /// When instantiated, the container produces no child controls; its output comes entirely
        /// from the given render delegate.
        /// </summary>
        private static ITemplate RenderedTemplate(RenderMethod render)
        {
            return new CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(render));
        }

        private static ITemplate LiteralTemplate(string text)
        {
            return new CompiledTemplateBuilder(container => ((IParserAccessor)container).AddParsedSubObject(new LiteralControl(text)));
        }

        private void RenderCss(HtmlTextWriter output, Control container)
        {
            // Base styles come first; the conditional rules below only override the notification
            // colour.
            output.Write("\n    <style>\n        #notification-text-container {\n            text-align: center;\n            min-height: 19px;\n            line-height: 17px;\n            margin: 30px 0;\n        }\n        .notification-text {\n             color: red;\n             font-size: 19px;\n             font-weight: normal;\n         }\n\n        .display-invalidNumber {\n            border: solid 4px #e11f27 !important;\n        }\n\n        .display-no-briefings {\n            border: solid 4px rgb(255,69,0) !important;\n        }\n\n        .disabled-enter {\n            background: linear-gradient(to bottom, #c0c3c5 0%, #7f858b 50%, #484b4c 100%) !important;\n        }\n\n        ");
            if (Model.InvalidNumberEntered)
            {
                output.Write("\n        .notification-text {\n             color: red;\n         }\n        ");
            }
            // If both flags are true, both rules are emitted, and this orange rule wins because it
            // appears later in the stylesheet.
            if (Model.NoPreshiftBriefingsToPass)
            {
                output.Write("\n        .notification-text {\n             color: rgb(255,69,0);\n         }\n        ");
            }
            output.Write("</style>\n");
        }

        private void RenderJs(HtmlTextWriter output, Control container)
        {
            output.Write("\n    <script type=\"text/javascript\">\n         ");
            // This works together with RenderSidebarFooter: when exit is disallowed, the exit
            // button's click is cancelled here, the title and body are filled via pasteTitle and
            // pasteBody, and #background is unhidden.
            if (Model.DisallowExit)
            {
                output.Write("\n            $(function() {\n                $(\"#exit-multiple\").click(function(e) {\n                e.preventDefault();\n                pasteTitle('Выход из предсменного инструктажа');\n                pasteBody('Выход из режима предсменного инструктажа запрещен руководителем работ');\n                $(\"#background\").css('display', '');\n                });\n            });\n        ");
            }
            // dialogSubmit disables #enter and greys its wrapper before submitting
            // check-number-form, which stops a second submit. clearValidattion is passed in two
            // callback positions; it hides both messages and strips both error border classes.
            output.Write("\n\n        clearValidattion = function () {\n            $(\".notification-text\").hide();\n            $(\"#display\").removeClass(\"display-invalidNumber\");\n            $(\"#display\").removeClass(\"display-no-briefings\");\n        }\n\n        dialogSubmit = function () {\n            $(\"#enter\").prop(\"disabled\", true);\n            $(\".wrapper-blue\").addClass(\"disabled-enter\");\n\n            $(\"#check-number-form\").submit();\n        }\n\n        $(function () {\n            KeyboardPanelInput.Init($(\"#number\"), 30, dialogSubmit, clearValidattion, clearValidattion);\n             ");
            // Both flags may be true, in which case both message spans are shown.
            if (Model.NoPreshiftBriefingsToPass)
            {
                output.Write("\n                $(\"#NoPreshiftBriefings\").show();\n             ");
            }
            if (Model.InvalidNumberEntered)
            {
                output.Write("\n                $(\"#NoWorkersFound\").show();\n            ");
            }
            // pushState rewrites the address bar to the path without its query string, so the
            // submitted ?number=... is no longer displayed.
            output.Write("\n\n            if (history.pushState) {\n                var baseUrl = window.location.protocol + \"//\" + window.location.host + window.location.pathname;\n                history.pushState(null, null, baseUrl);\n            }\n        });\n    </script>\n");
        }

        private void RenderSidebar(HtmlTextWriter output, Control container)
        {
            output.Write("\n    ");
            Html.AnonymousSessionParticipant();
        }

        private void RenderSidebarFooter(HtmlTextWriter output, Control container)
        {
            output.Write("\n    ");
            Html.BottomMenu(menu =>
            {
                // With exit disallowed, the form gets empty action and controller names. The click
                // never submits it, because RenderJs cancels it.
                if (Model.DisallowExit)
                {
                    menu.MenuForm(string.Empty, string.Empty, new { area = "PreshiftBriefing" },
                        () => menu.BriefingSubmit("Выход", new { id = "exit-multiple" }));
                }
                else
                {
                    // Otherwise, exit submits to DeactivateMode and carries the current SessionId
                    // as a route value.
                    menu.MenuForm("DeactivateMode", "PreshiftBriefing", new { area = "PreshiftBriefing", sessionId = Model.SessionId },
                        () => menu.BriefingSubmit("Выход", default(ButtonStyle), new { id = "exit-multiple" }));
                }
            });
        }

        private void RenderContent(HtmlTextWriter output, Control container)
        {
            output.Write("\n    ");
            Html.RenderPartial("BriefingModalWindow");
            output.Write("<h1>Авторизация</h1>\n    <div class=\"step\">\n        <span class=\"inscription\">Введите свой табельный номер</span>\n    </div>\n\n    <div id=\"notification-text-container\">\n        <span id=\"NoPreshiftBriefings\" class=\"notification-text\" style=\"display: none\">");
            output.Write(BriefingStrings.NoPreshiftBriefings);
            output.Write("</span>\n        <span id=\"NoWorkersFound\" class=\"notification-text\" style=\"display: none\">");
            output.Write(BriefingStrings.NoWorkersFound);
            output.Write("</span>\n    </div>\n    \n    <div id=\"panel\">\n         ");
            // The id check-number-form is what dialogSubmit submits, and the field named number is
            // the value CheckNumber receives.
            using (Html.BeginForm("CheckNumber", "PreshiftBriefing", FormMethod.Get, new { id = "check-number-form" }))
            {
                output.Write("<div id=\"display\"  class=");
                // An invalid number takes precedence. For example, if both flags are true the
                // class is display-invalidNumber; if neither is true it is display-valid.
                output.Write(Model.InvalidNumberEntered
                    ? "display-invalidNumber"
                    : Model.NoPreshiftBriefingsToPass ? "display-no-briefings" : "display-valid");
                output.Write(">\n             ");
                output.Write(Html.ValidationSummary());
                output.Write("\n             ");
                // readonly means the value can only change through the on-screen keyboard script,
                // not through the device's own keyboard.
                output.Write(Html.TextBox("number", null, new { @class = "form-control valid number", @readonly = "true", autofocus = "true", autocomplete = "off" }));
                output.Write("\n        </div>\n\n         ");
            }
            // The keyboard partial is rendered after the form has closed and receives the same
            // Model.
            Html.RenderPartial("NumberKeyboardPanel", Model);
            output.Write("</div>\n");
        }
    }
}
