/*
 * Renders the closing screen of the synchronous-answer test inside the Competition master. The
 * head placeholder adds a rule that makes forms inline. The content placeholder shows an optional
 * image and the model's message, then two single-button POST forms that go to the ToChart and
 * Logout actions of SyncAnswerCompetitionTest. A script then styles every button. Dependency setup
 * and FrameworkInitialize follow the same one-time, static pattern as the other pages.
 */
namespace Calvanex.Competition.Views.SyncAnswerCompetitionTest {
    using System;
    using System.Linq.Expressions;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.Profile;
    using Calvanex.Competition.ViewModels;
    using Calvanex.UI.Helpers;
    using Calvanex.Core.Mvc;
    using Calvanex.I18N;

    public class FinalPagePage : CalvanexViewPage<CompetitionTestFinalPageViewModel>, System.Web.SessionState.IRequiresSessionState {

        private static bool __initialized;
        private static object __stringResource;
        private static object __fileDependencies;
        private static int __autoHandlers;

        public FinalPagePage() {
            this.AppRelativeVirtualPath = "~/Views/SyncAnswerCompetitionTest/FinalPage.aspx";
            // Runs once per type. Later instances reuse the static dependency list.
            if ((__initialized == false)) {
                string[] dependencies = new string[2];
                dependencies[0] = "/Views/Shared/Competition.master";
                dependencies[1] = "~/Views/SyncAnswerCompetitionTest/FinalPage.aspx";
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

        /// <summary>
        /// The head template is registered before the content template. Both keys must match
        /// placeholders in Competition.master.
        /// </summary>
        private void __BuildControlTree(FinalPagePage __ctrl) {
            this.Title = "NORMELIA";
            this.MasterPageFile = "/Views/Shared/Competition.master";
            this.InitializeCulture();
            this.AddContentTemplate("Calvanex_Competition_Head", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl_Content1)));
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_Competition_Content", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl_Content2)));
        }

        private void __BuildControl_Content1(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));

            // Forms are block elements by default. Making them inline lets the two single-button
            // forms sit on one line instead of stacking.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    <style>\n        form { display: inline; }\n    </style>\n"));

        }

        private void __Render_Content2(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            __output.Write("\r\n    <div>\r\n        \r\n        <div style=\"text-align: center;\">\r\n            ");

                // The image block is written only when Model.Image holds text. With a null or
                // empty value, the message heading follows directly.
                if (!string.IsNullOrEmpty(this.Model.Image)) {

            __output.Write("<div class=\"final-page-image\">\r\n                    <img src=\"");

            __output.Write(this.Model.Image);

            __output.Write("\" />\r\n                </div>\r\n            ");

                }

            __output.Write("<h1 style=\"font-size: 36px;\">");

            // The model's message is written unencoded as the heading text.
            __output.Write(this.Model.Message);

            __output.Write("</h1>\r\n            <div style=\"margin-top:60px;\">\r\n                ");

                        // BeginForm writes the opening form tag, and disposing it at the end of
                        // the using block writes the closing tag, so the button ends up inside the
                        // form. The anonymous object becomes an autocomplete="off" attribute.
                        using (this.Html.BeginForm("ToChart", "SyncAnswerCompetitionTest", FormMethod.Post, new { autocomplete = "off" })) {
                        
            __output.Write("<button type=\"submit\" class=\"big-button\">");

            __output.Write(Calvanex.I18N.Calvanex.Competition.Diagram);

            __output.Write("</button>\r\n                ");

                        }
                        // A second, separate form, so each button posts to its own action with no
                        // shared fields.
                        using (this.Html.BeginForm("Logout", "SyncAnswerCompetitionTest", FormMethod.Post, new { autocomplete = "off" })) {
                        
            __output.Write("<button type=\"submit\" class=\"big-button\">");

            __output.Write(Calvanex.I18N.Calvanex.Competition.Exit);

            __output.Write("</button>\r\n                ");

                        }
                    
            // On DOM ready the olimpbutton plugin is applied to every button, including the two
            // above.
            __output.Write("</div>\r\n        </div>\r\n    </div>\r\n\r\n\t<script type=\"text/javascript\">\r\n\t    $(function () { $(\'button\').olimpbutton(); });\r\n\t</script>\r\n");

        }

        private void __BuildControl_Content2(System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render_Content2));
        }

        /// <summary>
        /// The base setup runs first, then the tree is built and the cached dependencies are added.
        /// Input validation is switched on last.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(__fileDependencies);
            this.Request.ValidateInput();
        }

        /// <summary>
        /// A constant per page type.
        /// </summary>
        public override int GetTypeHashCode() {
            return 777708252;
        }
    }
}
