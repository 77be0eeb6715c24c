/*
 * Renders a popup page with the full help for one question inside the Popup.master layout. The
 * constructor records the page's file dependencies once per type in a static field.
 * FrameworkInitialize then builds the control tree, attaches those dependencies and turns on
 * request validation. The tree has two content templates. The head one sets the localized title
 * and emits the prepare CSS extensions. The body one wraps the ShowQHelp child action's output,
 * for the model's material and question, in a document-content div.
 */
#pragma warning disable 1591

namespace Calvanex.Prepare.Views.Content
{
    using System.Web.Mvc.Html;
    using Calvanex.UI.Helpers;

    public class ShowFullQHelpPage : Calvanex.Core.Mvc.CalvanexViewPage<Calvanex.Prepare.ViewModels.ContentCheckQuestionFormViewModel>, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler
    {
        /// <summary>
        /// Static, so the dependency array is built by the first instance only and reused by every
        /// later request for this page type.
        /// </summary>
        private static bool @__initialized;
        private static object @__stringResource;
        private static object @__fileDependencies;
        private static int @__autoHandlers;

        public ShowFullQHelpPage()
        {
            this.AppRelativeVirtualPath = "~/Views/Content/ShowFullQHelp.aspx";
            if (@__initialized == false)
            {
                string[] @_dependencies = {
                        "/Views/Shared/Popup.master",
                        "~/Views/Content/ShowFullQHelp.aspx",
                    };
                // Stored statically and added to each instance in FrameworkInitialize, so edits to
                // the master or the page file are tracked for every request.
                @__fileDependencies = this.GetWrappedFileDependencies(@_dependencies);
                @__initialized = true;
            }
        }

        [System.Obsolete]
        protected override int AutoHandlers
        {
            // Backed by a static field, so a value set through any instance is seen by all
            // instances of this page.
            get { return @__autoHandlers; }
            set { @__autoHandlers = value; }
        }

        protected System.Web.HttpApplication ApplicationInstance
        {
            get { return this.Context.ApplicationInstance; }
        }

        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();

            SetStringResourcePointer(@__stringResource, 0);
            // The control tree must exist before dependencies are attached; ValidateInput only
            // flags the request, so Form, QueryString and Cookies are checked when they are read
            // later.
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(@__fileDependencies);
            this.Request.ValidateInput();
        }

        public override int GetTypeHashCode()
        {
            return 324384006;
        }

        private void @__BuildControlTree(global::Calvanex.Prepare.Views.Content.ShowFullQHelpPage @__ctrl)
        {
            // Starts empty; the head template replaces it with the localized title when it
            // renders.
            this.Title = System.String.Empty;
            this.MasterPageFile = "/Views/Shared/Popup.master";
            this.InitializeCulture();
            // The master's Calvanex_Head placeholder instantiates this template, which only
            // installs __Render__control27 as the render delegate.
            this.AddContentTemplate("Calvanex_Head", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(@__ctrl.@__BuildControl__control27)));
            System.Web.UI.IParserAccessor @__parser = @__ctrl;
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_Body", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(@__ctrl.@__BuildControl__control28)));
        }

        private void @__Render__control27(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer)
        {
            @__output.Write("\n    ");

            Page.Title = Calvanex.I18N.Calvanex.Prepare.FullQuestionHelpTitle;
            Platform.RenderExtensions("/calvanex/prepare/css");

        }
        private void @__BuildControl__control27(System.Web.UI.Control @__ctrl)
        {
            @__ctrl.SetRenderMethodDelegate(this.@__Render__control27);
        }

        private void @__Render__control28(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer)
        {
            @__output.Write("\n    <div id=\"document-content\">\n        ");

            // RenderAction writes the child action's HTML straight to the response between the two
            // div writes; the model's MaterialId is passed under the route name movieId.
            this.Html.RenderAction("ShowQHelp", new { movieId = this.Model.MaterialId, questionId = this.Model.QuestionId });

            @__output.Write("</div>\n");

        }
        private void @__BuildControl__control28(System.Web.UI.Control @__ctrl)
        {
            @__ctrl.SetRenderMethodDelegate(this.@__Render__control28);
        }

    }

}

#pragma warning restore 1591
