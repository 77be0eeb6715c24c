/*
 * Renders the not-found error page inside the PopupWithoutToken master, filling its Calvanex_Body
 * placeholder with a header extension, viewport-specific styles and a two-cell table that holds an
 * image, a translated title, the code 404, a message and two navigation links. The constructor
 * stores the page and master paths as shared file dependencies the first time it runs.
 * FrameworkInitialize then builds the control tree, registers those dependencies and turns on
 * request validation. The tree sets the master and gives the placeholder a template whose content
 * control draws everything by calling the render method, so the body holds no child controls.
 * Static fields hold the state that all instances share.
 */
namespace Calvanex.Views.Shared
{
    using System;

    /// <summary>
    /// The view model is typed as HandleErrorInfo. IRequiresSessionState gives the request read and
    /// write access to session state, and IHttpHandler lets the page serve a request by itself.
    /// </summary>
    public class Error404Page : Calvanex.Core.Mvc.CalvanexViewPage<global::System.Web.Mvc.HandleErrorInfo>, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.IHttpHandler
    {
        // Fields
        private static bool @__initialized;
        private static object @__stringResource;
        /// <summary>
        /// Filled by the first constructor and read by FrameworkInitialize on every instance, so it
        /// must be set before any instance initializes.
        /// </summary>
        private static object @__fileDependencies;
        /// <summary>
        /// Backing store for the AutoHandlers override. Because it is static, a value set through
        /// one instance is seen by all instances.
        /// </summary>
        private static int @__autoHandlers;

        // Methods
        static Error404Page()
        {
        }

        /// <summary>
        /// Each construction sets the virtual path. The dependency block runs only while
        /// __initialized is still false.
        /// </summary>
        public Error404Page()
        {
            // Set before the dependency block so that every instance knows its own path, including
            // instances that skip the block.
            base.AppRelativeVirtualPath = "~/Views/Shared/Error404.aspx";
            if (!global::Calvanex.Views.Shared.Error404Page.@__initialized)
            {
                // Two entries, the master page and this page, so a change to either file
                // invalidates this page.
                string[] @__dependencies = new string[2];
                @__dependencies[0] = "/Views/Shared/PopupWithoutToken.master";
                @__dependencies[1] = "~/Views/Shared/Error404.aspx";
                // Converts the path list into the form that AddWrappedFileDependencies takes. The
                // result is cached statically rather than rebuilt per request.
                global::Calvanex.Views.Shared.Error404Page.@__fileDependencies = base.GetWrappedFileDependencies(@__dependencies);
                // Set only after __fileDependencies is assigned, so an instance that sees true
                // also finds the list filled.
                global::Calvanex.Views.Shared.Error404Page.@__initialized = true;
            }
        }

        /// <summary>
        /// Reads and writes go to the static field, so this property keeps no per-instance value.
        /// </summary>
        [global::System.Obsolete]
        protected override int AutoHandlers
        {
            get
            {
                return global::Calvanex.Views.Shared.Error404Page.@__autoHandlers;
            }
            set
            {
                global::Calvanex.Views.Shared.Error404Page.@__autoHandlers = value;
            }
        }

        /// <summary>
        /// Gives the view direct access to the HttpApplication that handles the current request.
        /// </summary>
        protected global::System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }

        /// <summary>
        /// Casts the context profile to DefaultProfile. A profile of any other type throws
        /// InvalidCastException, and a null profile comes back as null.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return (global::System.Web.Profile.DefaultProfile)this.Context.Profile;
            }
        }

        /// <summary>
        /// Runs from FrameworkInitialize, before the PreInit stage ends. That matters because
        /// MasterPageFile may only be set up to that point, and the content template must be
        /// registered before the master builds its placeholders.
        /// </summary>
        private void @__BuildControlTree(global::Calvanex.Views.Shared.Error404Page @__ctrl)
        {
            // The path starts at the site root rather than with "~", matching the first entry of
            // the dependency list in the constructor.
            base.MasterPageFile = "/Views/Shared/PopupWithoutToken.master";
            // Runs before the content template is added, so culture-dependent setup takes effect
            // before any translated strings are written.
            this.InitializeCulture();
            // "Calvanex_Body" must match a ContentPlaceHolder ID in the master, or the page fails to
            // build. The template is built only when the master instantiates that placeholder.
            base.AddContentTemplate(@"Calvanex_Body", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_30)));
            ((global::System.Web.UI.IParserAccessor)@__ctrl).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n"));
        }

        /// <summary>
        /// Writes the whole Calvanex_Body content in one pass: the header extension, the inline
        /// styles, then the error table.
        /// </summary>
        private void @__Render__bctrl_30(global::System.Web.UI.HtmlTextWriter @__output, global::System.Web.UI.Control parameterContainer)
        {
            // Writes only a line break and indentation ahead of the header extension.
            @__output.Write(@"
     ");
            // The header extension renders ahead of the style block, and the rules below target
            // its #calvanex-header-simple element.
            global::Calvanex.UI.Helpers.PlatformExtensions.RenderExtensions(base.@Platform, @"/calvanex/layout/simple-header");
            // Outside the four media queries, only the first rule applies, and it hides
            // #calvanex-header-simple. For example, a 1024x768 viewport matches no query, so the
            // header stays hidden and the table keeps its default layout. A 375x812 viewport
            // matches the third query (width 322 to 429, height 642 to 927): the header shows,
            // cells stack through display:block, and the image is 186px wide. In the two landscape
            // queries the cells are not set to block, so the image cell takes 43% and sits beside
            // the text. In every query the h2 message is capped at 200px and scrolls beyond that.
            @__output.Write(@"<style>
        #calvanex-header-simple {
                position: absolute;
                top: 0;
                width: 100%;
                display: none;
            }

        @media (max-width: 321px) and (max-height: 641px){
            html {
                height: 100%;
            }

            body {
                margin: 0;
                padding: 0;
                font-family: Roboto;
                min-width: 0;
                max-width: 320px;
                height: 100%;
            }

            .wrapper {
                height: 100%;
                display: flex;
                flex-direction: column;
                justify-content: center;
                padding-top: 60px;
            }

            #calvanex-header-simple {
                position: absolute;
                top: 0;
                width: 100%;
                display: block;
            }

            #error {
                margin-top: 0px;
                margin-left: 0px;
                font-family: Roboto;
                max-width: 320px;
                max-height: 640px;
                min-height: 100px;
            }

            #error tr td {
                display: block;
                text-align: center;
            }

             #error tr td h2{
                width: 262px;
                max-height: 200px;
                margin: 0;
                overflow: auto;
                font-family: Roboto;
                font-size: 12px;
                font-weight: 500;
                font-stretch: normal;
                font-style: normal;
                line-height: 1.67;
                letter-spacing: 0.12px;
                text-align: center;
                color: #37474f;
            }

             #error tr td h3{
                width: 262px;
                margin: 42px 0 25px 0;
                font-family: Roboto;
                font-size: 11px;
                font-weight: normal;
                font-stretch: normal;
                font-style: normal;
                line-height: 1.67;
                letter-spacing: 0.12px;
                text-align: center;
                color: #37474f;
            }

            #error .error-options {
                width: 262px;
                margin: 0;
                padding-left: 0;
                font-family: Roboto;
                font-size: 11px;
                font-weight: normal;
                font-stretch: normal;
                font-style: normal;
                line-height: 1.67;
                letter-spacing: 0.12px;
                text-align: center;
                color: #37474f;
            }

            .error-img img {
                width: 101px;
            }

            .error-img {
                width: 100% !important;
                padding-right: 0 !important;
            }

            .error-code-title {
                margin-top: -10px !important;
            }

            #error .error-title {
                width: 100%;
                height: 39px;
                font-family: Roboto;
                font-size: 30px;
                font-weight: bold;
                font-stretch: normal;
                font-style: normal;
                line-height: normal;
                letter-spacing: 0.3px;
                color: #2d89dc;
                padding: 0;
                margin-left: 0;
                text-transform: uppercase;
                margin: 20px 0 0 0;
            }

            #error .error-code {
                width: 100%;
                height: 92px;
                font-family: Roboto;
                font-size: 77px;
                font-weight: bold;
                font-stretch: normal;
                font-style: normal;
                line-height: normal;
                letter-spacing: 0.77px;
                color: #2d89dc;
                margin-left: 0;
            }

            #error a {
                color: #2d89dc;
                font-size: 12px;
            }

            .error-content {
                padding-bottom: 0;
                padding-top: 20px;
            }
        }

        @media (max-width: 641px) and (max-height: 321px){
            html {
                height: 100%;
            }

            body {
                margin: 0;
                padding: 0;
                font-family: Roboto;
                min-width: 0;
                max-width: 640px;
                height: 100%;
            }

            .wrapper {
                height: 100%;
                display: flex;
                flex-direction: column;
                justify-content: center;
                padding-top: 60px;
            }

            #calvanex-header-simple {
                position: absolute;
                top: 0;
                width: 100%;
                display: block;
            }

            #error {
                margin-top: 0px;
                margin-left: 0px;
                font-family: Roboto;
                max-width: 640px;
                max-height: 320px;
                min-height: 100px;
            }

            #error tr td {
                text-align: center;
            }

             #error tr td h2{
                width: 262px;
                max-height: 200px;
                margin: 0;
                overflow: auto;
                font-family: Roboto;
                font-size: 12px;
                font-weight: 500;
                font-stretch: normal;
                font-style: normal;
                line-height: 1.67;
                letter-spacing: 0.12px;
                text-align: center;
                color: #37474f;
            }

             #error tr td h3{
                width: 262px;
                margin: 42px 0 23px 0;
                font-family: Roboto;
                font-size: 11px;
                font-weight: normal;
                font-stretch: normal;
                font-style: normal;
                line-height: 1.67;
                letter-spacing: 0.12px;
                text-align: center;
                color: #37474f;
            }

            #error .error-options {
                width: 262px;
                margin: 0;
                padding-left: 0;
                font-family: Roboto;
                font-size: 11px;
                font-weight: normal;
                font-stretch: normal;
                font-style: normal;
                line-height: 1.67;
                letter-spacing: 0.12px;
                text-align: center;
                color: #37474f;
            }

            .error-img img {
                width: 101px;
            }

            .error-img {
                width: 43% !important;
                padding-right: 0 !important;
            }

            .error-code-title {
                margin-top: -10px !important;
            }

            #error .error-title {
                width: 100%;
                height: 39px;
                font-family: Roboto;
                font-size: 30px;
                font-weight: bold;
                font-stretch: normal;
                font-style: normal;
                line-height: normal;
                letter-spacing: 0.3px;
                color: #2d89dc;
                padding: 0;
                margin-left: 0;
                text-transform: uppercase;
                margin: 20px 0 0 0;
            }

            #error .error-code {
                width: 100%;
                height: 92px;
                font-family: Roboto;
                font-size: 77px;
                font-weight: bold;
                font-stretch: normal;
                font-style: normal;
                line-height: normal;
                letter-spacing: 0.77px;
                color: #2d89dc;
                margin-left: 0;
            }

            #error a {
                color: #2d89dc;
                font-size: 12px;
            }

            .error-content {
                padding-bottom: 0;
                padding-top: 20px;
            }
        }

        @media (max-width: 429px) and (max-height: 927px) and (min-width: 322px) and (min-height: 642px){
            html {
                height: 100%;
            }

            body {
                margin: 0;
                padding: 0;
                font-family: Roboto;
                min-width: 0;
                max-width: 428px;
                height: 100%;
            }

            .wrapper {
                height: 100%;
                display: flex;
                flex-direction: column;
                justify-content: center;
                padding-top: 60px;
            }

            #calvanex-header-simple {
                position: absolute;
                top: 0;
                width: 100%;
                display: block;
            }

            #error {
                margin-top: 0px;
                margin-left: 0px;
                font-family: Roboto;
                max-width: 428px;
                max-height: 926px;
                min-height: 100px;
            }

            #error tr td {
                display: block;
                text-align: center;
            }

             #error tr td h2{
                width: 262px;
                max-height: 200px;
                margin: 20px 0 0 0;
                overflow: auto;
                font-family: Roboto;
                font-size: 12px;
                font-weight: 500;
                font-stretch: normal;
                font-style: normal;
                line-height: 1.67;
                letter-spacing: 0.12px;
                text-align: center;
                color: #37474f;
            }

             #error tr td h3{
                width: 262px;
                margin: 50px 0 25px 0;
                font-family: Roboto;
                font-size: 11px;
                font-weight: normal;
                font-stretch: normal;
                font-style: normal;
                line-height: 1.67;
                letter-spacing: 0.12px;
                text-align: center;
                color: #37474f;
            }

            #error .error-options {
                width: 262px;
                margin: 0;
                padding-left: 0;
                font-family: Roboto;
                font-size: 11px;
                font-weight: normal;
                font-stretch: normal;
                font-style: normal;
                line-height: 1.67;
                letter-spacing: 0.12px;
                text-align: center;
                color: #37474f;
            }

            .error-img img {
                width: 186px;
            }

            .warning-message-content img {
                width: 250px;
                padding: 20px 0;
            }

            .error-img {
                width: 100% !important;
                padding-right: 0 !important;
            }

            #error .error-title {
                width: 100%;
                height: 39px;
                font-family: Roboto;
                font-size: 49px;
                font-weight: bold;
                font-stretch: normal;
                font-style: normal;
                line-height: 0.37;
                letter-spacing: normal;
                color: #2d89dc;
                padding: 0;
                margin-left: 0;
                margin: 50px 0 35px 0;
            }

            #error .error-code {
                width: 100%;
                height: 102px;
                font-family: Roboto;
                font-size: 106px;
                font-weight: bold;
                font-stretch: normal;
                font-style: normal;
                line-height: normal;
                letter-spacing: 0.77px;
                line-height: 0.17;
                color: #2d89dc;
                margin-left: 0;
            }

            #error a {
                color: #2d89dc;
                font-size: 12px;
            }

            .error-content {
                padding-bottom: 0;
                padding-top: 20px;
            }
        }

        @media (max-width: 927px) and (max-height: 428px) and (min-width: 642px) and (min-height: 322px){
            html {
                height: 100%;
            }

            body {
                margin: 0;
                padding: 0;
                font-family: Roboto;
                min-width: 0;
                max-width: 926px;
                height: 100%;
            }

            .wrapper {
                height: 100%;
                display: flex;
                flex-direction: column;
                justify-content: center;
                padding-top: 60px;
            }

            #calvanex-header-simple {
                position: absolute;
                top: 0;
                width: 100%;
                display: block;
            }

            #error {
                margin-top: 0px;
                margin-left: 0px;
                font-family: Roboto;
                max-width: 926px;
                max-height: 427px;
                min-height: 100px;
            }

            #error tr td {
                text-align: center;
            }

             #error tr td h2{
                width: 262px;
                max-height: 200px;
                margin: 0;
                overflow: auto;
                font-family: Roboto;
                font-size: 12px;
                font-weight: 500;
                font-stretch: normal;
                font-style: normal;
                line-height: 1.67;
                letter-spacing: 0.12px;
                text-align: center;
                color: #37474f;
            }

             #error tr td h3{
                width: 262px;
                margin: 50px 0 23px 0;
                font-family: Roboto;
                font-size: 11px;
                font-weight: normal;
                font-stretch: normal;
                font-style: normal;
                line-height: 1.67;
                letter-spacing: 0.12px;
                text-align: center;
                color: #37474f;
            }

            #error .error-options {
                width: 262px;
                margin: 0;
                padding-left: 0;
                font-family: Roboto;
                font-size: 11px;
                font-weight: normal;
                font-stretch: normal;
                font-style: normal;
                line-height: 1.67;
                letter-spacing: 0.12px;
                text-align: center;
                color: #37474f;
            }

            .error-img img {
                width: 123px;
            }

            .error-img {
                width: 43% !important;
                padding-right: 0 !important;
                text-align: center;
            }

            #error .error-title {
                width: 100%;
                height: 39px;
                font-family: Roboto;
                font-size: 34px;
                font-weight: bold;
                font-stretch: normal;
                font-style: normal;
                line-height: 0.53;
                letter-spacing: 0.3px;
                color: #2d89dc;
                padding: 0;
                margin: 30px 0 15px 0;
            }

            #error .error-code {
                width: 100%;
                height: 102px;
                font-family: Roboto;
                font-size: 76px;
                font-weight: bold;
                font-stretch: normal;
                font-style: normal;
                line-height: 0.24;
                letter-spacing: 0.77px;
                color: #2d89dc;
                margin-left: 0;
            }

            #error a {
                color: #2d89dc;
                font-size: 12px;
            }

            .error-content {
                padding-bottom: 0;
                padding-top: 20px;
            }

            .warning-message-content img {
                width: 250px;
                padding: 20px 0;
            }
        }
    </style>

	<center>
		<table id=""error"">
			<tbody>
				<tr>
					<td class=""error-img"">
						<img src=""");
            // Url.Content turns the "~" path into one relative to the application root. The result
            // is HTML-encoded because it is placed inside a quoted src attribute.
            @__output.Write(System.Web.HttpUtility.HtmlEncode(((base.@Url).Content(@"~/Content/Images/alternative-error.svg"))));
            @__output.Write("\" alt=\"");
            // The alt text is the translated title followed by " 404", built from the encoded
            // title and the literal that the next write begins with.
            @__output.Write(System.Web.HttpUtility.HtmlEncode(global::Calvanex.I18N.@Calvanex.@Error.@ErrorTitle));
            @__output.Write(@" 404"" />
						<h1>
							<span class=""error-title"">");
            // Uses the same translated title as the alt text. The error-title rules in each media
            // query set its size and colour.
            @__output.Write(System.Web.HttpUtility.HtmlEncode(global::Calvanex.I18N.@Calvanex.@Error.@ErrorTitle));
            @__output.Write(@"</span>
						</h1>
						<h1 class=""error-code-title"">
							<span class=""error-code"">404</span>
						</h1>
					</td>
					<td class=""error-content"">
						<h2>");
            // The encoded not-found message goes in the h2, which the small layouts cap in height
            // and let scroll.
            @__output.Write(System.Web.HttpUtility.HtmlEncode(global::Calvanex.I18N.@Calvanex.@Error.@Error404Message));
            @__output.Write("</h2>\n\t\t\t\t\t\t<h3>");
            // Unlike the title and message, this and the following translated strings are passed
            // to Write without HtmlEncode, so their text reaches the output exactly as stored.
            @__output.Write(global::Calvanex.I18N.@Calvanex.@Error.@YouCan);
            @__output.Write("</h3>\n\t\t\t\t\t\t<ul class=\"error-options\">\n\t\t\t\t\t\t\t<li>");
            @__output.Write(global::Calvanex.I18N.@Calvanex.@Error.@Return);
            // history.go(-1) asks the browser to go back one entry. When the tab has no earlier
            // entry, the link does nothing.
            @__output.Write(" <a href=\"javascript:history.go(-1);\">");
            @__output.Write(global::Calvanex.I18N.@Calvanex.@Error.@OnPreviousPage);
            @__output.Write(" &gt;&gt;</a></li>\n\t\t\t\t\t\t\t<li>");
            @__output.Write(global::Calvanex.I18N.@Calvanex.@Error.@Goto);
            // The href is the host root written literally, not passed through Url.Content as the
            // image path is.
            @__output.Write(" <a href=\"/\">");
            @__output.Write(global::Calvanex.I18N.@Calvanex.@Error.@OnMainPage);
            // The trailing "&gt;&gt;" entities render as two right-angle marks after each link
            // text.
            @__output.Write(" &gt;&gt;</a></li>\n\t\t\t\t\t\t</ul>\n\t\t\t\t\t</td>\n\t\t\t\t</tr>\n\t\t\t</tbody>\n\t\t</table>\n\t</center>\n\n");
        }

        /// <summary>
        /// Called once for the content control that the Calvanex_Body template creates, when the
        /// master builds that placeholder.
        /// </summary>
        private void @__BuildControl__bctrl_30(global::System.Web.UI.Control @__ctrl)
        {
            // The content control renders through this delegate and never through child controls,
            // so everything inside Calvanex_Body comes from the render method.
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Render__bctrl_30));
        }

        /// <summary>
        /// The order matters. The base setup runs first, then the string resource pointer is set,
        /// then the control tree is built (which sets the master and content template), then the
        /// cached file dependencies are attached, and finally input validation is enabled.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            // Points the page at the static string resource with offset 0.
            base.SetStringResourcePointer(global::Calvanex.Views.Shared.Error404Page.@__stringResource, 0);
            this.@__BuildControlTree(this);
            // Uses the list cached by the first constructor, so this relies on at least one
            // instance having been constructed first, which is always true for the running
            // instance.
            base.AddWrappedFileDependencies(global::Calvanex.Views.Shared.Error404Page.@__fileDependencies);
            // Marks the request so that Form, QueryString and Cookies are checked for potentially
            // dangerous input when they are next read. A value that fails the check throws
            // HttpRequestValidationException at the moment it is accessed.
            base.Request.ValidateInput();
        }

        /// <summary>
        /// Returns a fixed constant, so every instance of this page reports the same type hash.
        /// </summary>
        public override int GetTypeHashCode()
        {
            return 818367344;
        }
    }
}
