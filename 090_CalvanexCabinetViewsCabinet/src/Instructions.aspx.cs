/*
 * Renders the instructions list page inside CabinetLayout, filling only Briefing_Content. The
 * render method writes an #items div whose data-url is the address of the InstructionsItems
 * action. It then writes a button list of the model's Instruction items, each linking to
 * ShowInstruction's Index with its Id and the model's SessionId. A script then reads the URL hash
 * to open a chosen carousel page. Construction and FrameworkInitialize follow the same
 * static-dependency and render-delegate pattern as the other pages.
 */
using System;
using System.Collections.Generic;
using Calvanex.Briefing.Domain.Entities;
using Calvanex.Briefing.UI;
using Calvanex.Cabinet.ViewModels;

namespace Calvanex.Cabinet.Views.Cabinet {
    public class InstructionsPage : System.Web.Mvc.ViewPage<Calvanex.Cabinet.ViewModels.CabinetInstructionsViewModel>, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        private static object __stringResource;
        private static object __fileDependencies;
        private static int __autoHandlers;
        /// <summary>
        /// Shared by all instances, so the dependency array is wrapped only by the first one.
        /// </summary>
        private static bool __initialized = false;
        public InstructionsPage() {
            base.AppRelativeVirtualPath = "~/Views/Cabinet/Instructions.aspx";
            if ((__initialized == false)) {
                string[] dependencies;
                dependencies = new string[] {
                        "/Views/Shared/CabinetLayout.master",
                        "~/Views/Cabinet/Instructions.aspx"};
                __fileDependencies = this.GetWrappedFileDependencies(dependencies);
                __initialized = true;
            }
        }

        [System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                return __autoHandlers;
            }
            set {
                __autoHandlers = value;
            }
        }

        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }

        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        private void __BuildControlTree(InstructionsPage __ctrl) {
            this.MasterPageFile = "/Views/Shared/CabinetLayout.master";
            this.InitializeCulture();
            System.Web.UI.IParserAccessor __parser;
            __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl(" "));
            this.AddContentTemplate("Briefing_Content", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_22)));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
        }

        private void __Render__bctrl_22(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            __output.Write("\n\t<div id=\"items\" data-url=\"");

            // Captured in a local so the data-url and the item lambda use the same helper.
            var urlHelper = this.Url;

            // Resolves against the current route's controller, since only an action name is given.
            __output.Write(urlHelper.Action("InstructionsItems"));

            __output.Write("\">\n\t");

            this.Html.ButtonsList(
                    base.Model.Items,
                    builder: (Instruction i) => urlHelper.Action("Index", "ShowInstruction", new { area = "", id = i.Id, sessionId = base.Model.SessionId }),
                    attributes: new Dictionary<string, object> {
                        { "id", "instructions-list" }, 
                        { "data-items-per-page", 4 },
                        { "column-count", 1 }
                    }
                );

            // indexOf('Page') === 1 requires the word to follow the '#' directly. The first run of
            // digits is taken, and 1 is subtracted for a zero-based index: "#Page3" opens carousel
            // page 2 and "#Page12" opens page 11. A hash with no digits makes match return null,
            // so parseInt gives NaN.
            __output.Write("</div>\n    <script type=\"text/javascript\">\n        $(function () {\n            v" +
                    "ar hashtag = window.location.hash;\n\n            if (hashtag && hashtag.indexOf(" +
                    "\'Page\') === 1) {\n                var tagpage = parseInt(hashtag.match(/\\d+/)) -" +
                    " 1;\n                $(\'.carousel\').carousel(tagpage);\n            }\n        });" +
                    "\n    </script>\n");
        }

        private void __BuildControl__bctrl_22(System.Web.UI.Control __ctrl) {
            // The placeholder renders through __Render__bctrl_22.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__bctrl_22));
        }

        protected override void FrameworkInitialize() {
            // The dependencies are attached after the tree is built, as on the other pages.
            base.FrameworkInitialize();
            this.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(__fileDependencies);
        }

        public override int GetTypeHashCode() {
            return 717925715;
        }
    }
}
