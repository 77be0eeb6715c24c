/*
 * Renders the profile management screen: a page class that fills three content areas of the
 * Profile.master layout with styles, script and the markup for listing, searching, viewing,
 * creating, editing and deleting profiles. The constructor caches the page's file dependencies in
 * static fields once per type. FrameworkInitialize then builds the control tree, registering one
 * content template per placeholder whose container renders through one of the three render
 * methods. The main render method writes HTML with data-bind attributes and a browser script. That
 * script builds viewModel from model values written inline as script literals, wires the dialogs
 * and confirmation modals, and posts to action URLs resolved on the server.
 */
namespace Calvanex.Profile.Views.ManageProfile {
    using System;
    using System.Globalization;
    using System.Web;
    using System.Web.Mvc.Html;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.SessionState;
    using System.Web.Security;
    using Calvanex.Core.Mvc;
    using Calvanex.UI.Helpers;
    using Calvanex.I18N;
    using Calvanex.Profile.ViewModels;

    
    /// <summary>
    /// Acts as both the view and the HTTP handler for the profile page. The generic base supplies
    /// Model, Html, Url and Platform, typed for ManageProfileViewModel. Implementing
    /// IRequiresSessionState makes ASP.NET load read-write session state before the handler runs,
    /// and IHttpHandler lets the page be executed directly for its path.
    /// </summary>
    public class IndexPage : Calvanex.Core.Mvc.CalvanexViewPage<Calvanex.Profile.ViewModels.ManageProfileViewModel>, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        

        /// <summary>
        /// Set by the first constructor call after the dependency list has been cached; later
        /// instances read it and skip that work. Because it is static, every instance of the type
        /// in the application domain shares it.
        /// </summary>
        private static bool @__initialized;

        /// <summary>
        /// Passed to SetStringResourcePointer with offset 0 during FrameworkInitialize. Because it
        /// is static, one value serves every instance of the page.
        /// </summary>
        private static object @__stringResource;

        /// <summary>
        /// Holds the wrapped form of the two dependency paths, the master page and this page.
        /// FrameworkInitialize hands it to AddWrappedFileDependencies on each request, so it must
        /// be filled before the first FrameworkInitialize call.
        /// </summary>
        private static object @__fileDependencies;

        /// <summary>
        /// Backing store for the obsolete AutoHandlers property. Because it is static, a value set
        /// through one page instance is seen by every other instance.
        /// </summary>
        private static int @__autoHandlers;

        /// <summary>
        /// Sets the page's app-relative path on every instance. On the first construction it also
        /// builds the dependency list from the master page and the page file and caches it in
        /// static fields. The flag is set after the cache is assigned, so an instance that finds it
        /// true can rely on __fileDependencies being present.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public IndexPage() {
            // Set before any other work so that path resolution relative to the page, such as
            // finding views and partials near it, starts from the Index.aspx location.
            this.AppRelativeVirtualPath = "~/Views/ManageProfile/Index.aspx";
            // True on first construction only; later instances skip the block and reuse the cached
            // dependency list.
            if ((global::Calvanex.Profile.Views.ManageProfile.IndexPage.@__initialized == false)) {
                // The array is sized for exactly two paths, so adding a dependency means raising
                // this length as well.
                string[] fileDependencies = new string[2];
                // This is the same rooted master path that __BuildControlTree assigns to
                // MasterPageFile, so the two strings must change together.
                fileDependencies[0] = "/Views/Shared/Profile.master";
                // This is the page's own app-relative path and matches the value given to
                // AppRelativeVirtualPath above.
                fileDependencies[1] = "~/Views/ManageProfile/Index.aspx";
                // GetWrappedFileDependencies turns the raw paths into the object that
                // AddWrappedFileDependencies accepts later in FrameworkInitialize.
                global::Calvanex.Profile.Views.ManageProfile.IndexPage.@__fileDependencies = this.GetWrappedFileDependencies(fileDependencies);
                global::Calvanex.Profile.Views.ManageProfile.IndexPage.@__initialized = true;
            }
        }

        /// <summary>
        /// Overrides the obsolete base property. Both accessors go straight to the static backing
        /// field, so the count is type-wide rather than per request.
        /// </summary>
        [System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            [System.Diagnostics.DebuggerNonUserCode()]
            get {
                return global::Calvanex.Profile.Views.ManageProfile.IndexPage.@__autoHandlers;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            set {
                global::Calvanex.Profile.Views.ManageProfile.IndexPage.@__autoHandlers = value;
            }
        }

        /// <summary>
        /// Gets the HttpApplication instance for the current HttpContext.
        /// </summary>
        protected global::System.Web.HttpApplication ApplicationInstance {
            [System.Diagnostics.DebuggerNonUserCode()]
            get {
                // Nothing is cached here. Each read goes through this.Context, so the value
                // follows the request the page is currently processing.
                return this.Context.ApplicationInstance;
            }
        }

        /// <summary>
        /// Gets the authenticated user's profile for the current request.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            [System.Diagnostics.DebuggerNonUserCode()]
            get {
                // The cast requires the configured profile object to be a DefaultProfile or a
                // subclass of it; any other type throws InvalidCastException on read. A null
                // Context.Profile passes through the reference cast as null.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Builds the page's control tree. It selects the master page, initialises culture, and
        /// registers three content templates whose names must match content placeholder IDs in the
        /// master, with newline literals between them. Each template builder wraps a
        /// BuildTemplateMethod; when the master instantiates a template, that method installs the
        /// matching render delegate on the new container.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(global::Calvanex.Profile.Views.ManageProfile.IndexPage @__ctrl) {
            // Assigned while FrameworkInitialize builds the tree, which is before PreInit, the
            // last point at which ASP.NET accepts a MasterPageFile change. The path starts with a
            // slash, so it does not depend on the page's folder.
            this.MasterPageFile = "/Views/Shared/Profile.master";
            // Called before any content is registered, so the page's culture settings are in place
            // before rendering reads CultureInfo.CurrentUICulture and the localized resource
            // strings.
            this.InitializeCulture();
            // Registers the style content under the placeholder name Calvanex_Profile_Css;
            // __BuildControl__bctrl_8 attaches the style render method to the container the master
            // creates for it.
            this.AddContentTemplate("Calvanex_Profile_Css", new global::System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_8)));
            // A page with a master may hold nothing beside its content templates except
            // whitespace, so only newline literals are added through the parser accessor.
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n"));
            // Script placeholder; its render method also turns on client validation for the view
            // context.
            this.AddContentTemplate("Calvanex_Profile_Js", new global::System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_9)));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\n"));
            // Main placeholder. Its render method writes the two columns, the dialogs, both
            // confirmation modals and the page script.
            this.AddContentTemplate("Calvanex_Profile_Content", new global::System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_10)));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n"));
        }

        /// <summary>
        /// Writes the CSS placeholder: a newline, a call to RenderExtensions for '/profile/css',
        /// the fixed style block, and a second style block when the product reports that a
        /// subscription banner is needed.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__Render__bctrl_8(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
            @__output.Write("\n");
            // Called with this.Platform and the '/profile/css' path before the inline rules are
            // written; this method does not write anything it returns.
            global::Calvanex.UI.Helpers.PlatformExtensions.RenderExtensions(this.Platform, "/profile/css");
            // The rules target IDs and classes used by the markup and dialogs below, such as
            // #course-list-dialog, #profile-dialog and the scrolling containers, so renaming an ID
            // in the markup needs the matching selector changed here. The @supports
            // (-moz-appearance: none) block applies 20px viewport padding in browsers that support
            // that property value.
            @__output.Write(@"<style>
        #profile-form .block-edit input[type='text']:disabled {
            background-color: initial;
        }
        
        .calvanex-dialog-alternative.profile-edit-dialog,
        .calvanex-dialog-alternative.profile-by-course-dialog,
        .calvanex-dialog-alternative.profile-by-template-dialog {
            padding: 19px 0 0 !important;
            border: none;
            border-radius: 8px;
        }

        #profile-template-dialog, #course-list-dialog, #profile-dialog, .calvanex-dialog-titlebar, .calvanex-dialog-buttonpane {
            padding-left: 20px;
        }

        .calvanex-dialog-titlebar {
            margin-bottom: 15px !important;
        }

        .calvanex-dialog-buttonpane button.calvanex-button-alternative {
            margin-right: 20px !important;
        }

        .calvanex-dialog-titlebar-toggle-maximize {
            right: 49px;
            top: 7px;
        }

        #scrolling-profiles-template .btn-group .btn, 
        #scrolling-course-list .btn-group .btn {
            padding: 0 5px;
        }

        #scrolling-profiles-template .btn-group .btn:first-of-type, 
        #scrolling-course-list .btn-group .btn:first-of-type {
            padding-left: 0px;
        }

        #course-list-dialog div.tab-head {
            line-height: 26px;
            font-weight: 500;
            font-size: 17px;
            margin-bottom: 20px;
        }

        #course-list-dialog div.tab {
            display: flex;
            flex-direction: column;
            width: 100%;
            height: 100%;
            min-height: 0;
        }

        .tab-body {
            flex: 1 1 auto;
        }

        #scrolling-course-list-container {
            height: 100%;
            min-height: 0;
            flex: 1 1 auto;
        }

        #scrolling-profile-list-container,
        #scrolling-profiles-template-container {
            height: 100%;
        }

        .calvanex-dialog-alternative .calvanex-dialog-title {
            font-size: 22px;
            font-style: normal;
            font-weight: 500;
            line-height: normal;
            color: #212529;
        }

        .groups-icon {
            background-image: url(""data:image/svg+xml;base64,PHN2ZyB4bWxucz0iaHR0cDovL3d3dy53My5vcmcvMjAwMC9zdmciIHdpZHRoPSIyMCIgaGVpZ2h0PSIyMCIgdmlld0JveD0iMCAwIDIwIDIwIiBmaWxsPSJub25lIj4NCiAgPHBhdGggZmlsbC1ydWxlPSJldmVub2RkIiBjbGlwLXJ1bGU9ImV2ZW5vZGQiIGQ9Ik03LjU1ODk5IDMuNzUwM0M3LjU1ODk5IDIuMzY5ODQgOC42ODkxNiAxLjI1IDEwLjA4MjQgMS4yNUMxMS40NzU2IDEuMjUgMTIuNjA1NyAyLjM2OTg0IDEyLjYwNTcgMy43NTAzQzEyLjYwNTcgNC42MjI0MSAxMi4xNTQ3IDUuMzkwNTEgMTEuNDcxMiA1LjgzNzk0SDExLjkzNDRDMTMuMjAwMyA1LjgzNzk0IDE0LjIyNjMgNi44NTQ1NSAxNC4yMjYzIDguMTA4ODVWOC4zMzgyNEMxNC4yMjYzIDguOTU4ODYgMTMuNzE4MyA5LjQ2MjIyIDEzLjA5MTkgOS40NjIyMkg3LjA3Mjg0QzYuNDQ2NDkgOS40NjIyMiA1LjkzODQ4IDguOTU4ODYgNS45Mzg0OCA4LjMzODI0VjguMTA4ODVDNS45Mzg0OCA2Ljg1NDU1IDYuOTY0NDggNS44Mzc5NCA4LjIzMDM1IDUuODM3OTRIOC42OTM1NkM4LjAxMDA2IDUuMzkwNTEgNy41NTg5OSA0LjYyMjQxIDcuNTU4OTkgMy43NTAzWk0xMC4wODI0IDIuMTIxNjZDOS4xNzUwMSAyLjEyMTY2IDguNDM4NyAyLjg1MTI1IDguNDM4NyAzLjc1MDNDOC40Mzg3IDQuNjQ5MzUgOS4xNzUwMSA1LjM3ODkzIDEwLjA4MjQgNS4zNzg5M0MxMC45ODk3IDUuMzc4OTMgMTEuNzI2IDQuNjQ5MzUgMTEuNzI2IDMuNzUwM0MxMS43MjYgMi44NTEyNCAxMC45ODk3IDIuMTIxNjYgMTAuMDgyNCAyLjEyMTY2Wk04LjIzMDM1IDYuNzA5NkM3LjQ1MDMzIDYuNzA5NiA2LjgxODE4IDcuMzM1OTYgNi44MTgxOCA4LjEwODg1VjguMzM4MjRDNi44MTgxOCA4LjQ3NzQ1IDYuOTMyMzMgOC41OTA1NiA3LjA3Mjg0IDguNTkwNTZIMTMuMDkxOUMxMy4yMzI0IDguNTkwNTYgMTMuMzQ2NSA4LjQ3NzQ2IDEzLjM0NjUgOC4zMzgyNFY4LjEwODg1QzEzLjM0NjUgNy4zMzU5NiAxMi43MTQ0IDYuNzA5NiAxMS45MzQ0IDYuNzA5NkgxMS4yMjk0QzEwLjg3NjkgNi44NTYyMiAxMC40ODkxIDYuOTM4OTkgMTAuMDgyNCA2LjkzODk5QzkuNjc1MSA2LjkzODk5IDkuMjg4NTQgNi44NTYwMSA4LjkzNTY0IDYuNzA5Nkg4LjIzMDM1Wk0yLjI0NTUxIDExLjc4ODNDMi4yNDU1MSAxMC40MDc4IDMuMzc1NjkgOS4yODc5OSA0Ljc2ODg5IDkuMjg3OTlDNi4xNjIwOSA5LjI4Nzk5IDcuMjkyMjYgMTAuNDA3OCA3LjI5MjI2IDExLjc4ODNDNy4yOTIyNiAxMi42NjAzIDYuODQxMzQgMTMuNDI4MyA2LjE1ODAzIDEzLjg3NTdINi42MjA5MUM3Ljg4Njc5IDEzLjg3NTcgOC45MTI3OCAxNC44OTIzIDguOTEyNzggMTYuMTQ2NlYxNi4zNzZDOC45MTI3OCAxNi45OTY2IDguNDA0NzggMTcuNSA3Ljc3ODQyIDE3LjVIMS43NTkzNkMxLjEzMzAxIDE3LjUgMC42MjUgMTYuOTk2NiAwLjYyNSAxNi4zNzZWMTYuMTQ2NkMwLjYyNSAxNC44OTIzIDEuNjUxIDEzLjg3NTcgMi45MTY4NyAxMy44NzU3SDMuMzc5NzVDMi42OTY0NCAxMy40MjgzIDIuMjQ1NTEgMTIuNjYwMyAyLjI0NTUxIDExLjc4ODNaTTQuNzY4ODkgMTAuMTU5N0MzLjg2MTU0IDEwLjE1OTcgMy4xMjUyMiAxMC44ODkyIDMuMTI1MjIgMTEuNzg4M0MzLjEyNTIyIDEyLjY4NzMgMy44NjE1NCAxMy40MTY5IDQuNzY4ODkgMTMuNDE2OUM1LjY3NjI0IDEzLjQxNjkgNi40MTI1NSAxMi42ODczIDYuNDEyNTUgMTEuNzg4M0M2LjQxMjU1IDEwLjg4OTIgNS42NzYyNCAxMC4xNTk3IDQuNzY4ODkgMTAuMTU5N1pNMTIuNzA3NyAxMS43ODgzQzEyLjcwNzcgMTAuNDA3OCAxMy44Mzc5IDkuMjg3OTkgMTUuMjMxMSA5LjI4Nzk5QzE2LjYyNDMgOS4yODc5OSAxNy43NTQ1IDEwLjQwNzggMTcuNzU0NSAxMS43ODgzQzE3Ljc1NDUgMTIuNjYwMyAxNy4zMDM2IDEzLjQyODMgMTYuNjIwMiAxMy44NzU3SDE3LjA4MzFDMTguMzQ5IDEzLjg3NTcgMTkuMzc1IDE0Ljg5MjMgMTkuMzc1IDE2LjE0NjZWMTYuMzc2QzE5LjM3NSAxNi45OTY2IDE4Ljg2NyAxNy41IDE4LjI0MDYgMTcuNUgxMi4yMjE2QzExLjU5NTIgMTcuNSAxMS4wODcyIDE2Ljk5NjYgMTEuMDg3MiAxNi4zNzZWMTYuMTQ2NkMxMS4wODcyIDE0Ljg5MjMgMTIuMTEzMiAxMy44NzU3IDEzLjM3OTEgMTMuODc1N0gxMy44NDJDMTMuMTU4NyAxMy40MjgzIDEyLjcwNzcgMTIuNjYwMyAxMi43MDc3IDExLjc4ODNaTTE1LjIzMTEgMTAuMTU5N0MxNC4zMjM4IDEwLjE1OTcgMTMuNTg3NCAxMC44ODkyIDEzLjU4NzQgMTEuNzg4M0MxMy41ODc0IDEyLjY4NzMgMTQuMzIzOCAxMy40MTY5IDE1LjIzMTEgMTMuNDE2OUMxNi4xMzg1IDEzLjQxNjkgMTYuODc0OCAxMi42ODczIDE2Ljg3NDggMTEuNzg4M0MxNi44NzQ4IDEwLjg4OTIgMTYuMTM4NSAxMC4xNTk3IDE1LjIzMTEgMTAuMTU5N1pNMi45MTY4NyAxNC43NDc0QzIuMTM2ODUgMTQuNzQ3NCAxLjUwNDcxIDE1LjM3MzcgMS41MDQ3MSAxNi4xNDY2VjE2LjM3NkMxLjUwNDcxIDE2LjUxNTIgMS42MTg4NiAxNi42MjgzIDEuNzU5MzYgMTYuNjI4M0g3Ljc3ODQyQzcuOTE4OTIgMTYuNjI4MyA4LjAzMzA3IDE2LjUxNTIgOC4wMzMwNyAxNi4zNzZWMTYuMTQ2NkM4LjAzMzA3IDE1LjM3MzcgNy40MDA5NCAxNC43NDc0IDYuNjIwOTEgMTQuNzQ3NEg1LjkxNTkyQzUuNTYzNDMgMTQuODk0IDUuMTc1NjIgMTQuOTc2OCA0Ljc2ODg5IDE0Ljk3NjhDNC4zNjE2MiAxNC45NzY4IDMuOTc1MDYgMTQuODkzOCAzLjYyMjE2IDE0Ljc0NzRIMi45MTY4N1pNMTMuMzc5MSAxNC43NDc0QzEyLjU5OTEgMTQuNzQ3NCAxMS45NjY5IDE1LjM3MzcgMTEuOTY2OSAxNi4xNDY2VjE2LjM3NkMxMS45NjY5IDE2LjUxNTIgMTIuMDgxMSAxNi42MjgzIDEyLjIyMTYgMTYuNjI4M0gxOC4yNDA2QzE4LjM4MTEgMTYuNjI4MyAxOC40OTUzIDE2LjUxNTIgMTguNDk1MyAxNi4zNzZWMTYuMTQ2NkMxOC40OTUzIDE1LjM3MzcgMTcuODYzMiAxNC43NDc0IDE3LjA4MzEgMTQuNzQ3NEgxNi4zNzgxQzE2LjAyNTcgMTQuODk0IDE1LjYzNzggMTQuOTc2OCAxNS4yMzExIDE0Ljk3NjhDMTQuODIzOCAxNC45NzY4IDE0LjQzNzMgMTQuODkzOCAxNC4wODQ0IDE0Ljc0NzRIMTMuMzc5MVoiIGZpbGw9IiM5MTkzOTkiLz4NCjwvc3ZnPg=="");
        }

        .tab.active .groups-icon {
            background-image: url(""data:image/svg+xml;base64,PHN2ZyB4bWxucz0iaHR0cDovL3d3dy53My5vcmcvMjAwMC9zdmciIHdpZHRoPSIyMCIgaGVpZ2h0PSIyMCIgdmlld0JveD0iMCAwIDIwIDIwIiBmaWxsPSJub25lIj4NCiAgPHBhdGggZmlsbC1ydWxlPSJldmVub2RkIiBjbGlwLXJ1bGU9ImV2ZW5vZGQiIGQ9Ik03LjU1ODk5IDMuNzUwM0M3LjU1ODk5IDIuMzY5ODQgOC42ODkxNiAxLjI1IDEwLjA4MjQgMS4yNUMxMS40NzU2IDEuMjUgMTIuNjA1NyAyLjM2OTg0IDEyLjYwNTcgMy43NTAzQzEyLjYwNTcgNC42MjI0MSAxMi4xNTQ3IDUuMzkwNTEgMTEuNDcxMiA1LjgzNzk0SDExLjkzNDRDMTMuMjAwMyA1LjgzNzk0IDE0LjIyNjMgNi44NTQ1NSAxNC4yMjYzIDguMTA4ODVWOC4zMzgyNEMxNC4yMjYzIDguOTU4ODYgMTMuNzE4MyA5LjQ2MjIyIDEzLjA5MTkgOS40NjIyMkg3LjA3Mjg0QzYuNDQ2NDkgOS40NjIyMiA1LjkzODQ4IDguOTU4ODYgNS45Mzg0OCA4LjMzODI0VjguMTA4ODVDNS45Mzg0OCA2Ljg1NDU1IDYuOTY0NDggNS44Mzc5NCA4LjIzMDM1IDUuODM3OTRIOC42OTM1NkM4LjAxMDA2IDUuMzkwNTEgNy41NTg5OSA0LjYyMjQxIDcuNTU4OTkgMy43NTAzWk0xMC4wODI0IDIuMTIxNjZDOS4xNzUwMSAyLjEyMTY2IDguNDM4NyAyLjg1MTI1IDguNDM4NyAzLjc1MDNDOC40Mzg3IDQuNjQ5MzUgOS4xNzUwMSA1LjM3ODkzIDEwLjA4MjQgNS4zNzg5M0MxMC45ODk3IDUuMzc4OTMgMTEuNzI2IDQuNjQ5MzUgMTEuNzI2IDMuNzUwM0MxMS43MjYgMi44NTEyNCAxMC45ODk3IDIuMTIxNjYgMTAuMDgyNCAyLjEyMTY2Wk04LjIzMDM1IDYuNzA5NkM3LjQ1MDMzIDYuNzA5NiA2LjgxODE4IDcuMzM1OTYgNi44MTgxOCA4LjEwODg1VjguMzM4MjRDNi44MTgxOCA4LjQ3NzQ1IDYuOTMyMzMgOC41OTA1NiA3LjA3Mjg0IDguNTkwNTZIMTMuMDkxOUMxMy4yMzI0IDguNTkwNTYgMTMuMzQ2NSA4LjQ3NzQ2IDEzLjM0NjUgOC4zMzgyNFY4LjEwODg1QzEzLjM0NjUgNy4zMzU5NiAxMi43MTQ0IDYuNzA5NiAxMS45MzQ0IDYuNzA5NkgxMS4yMjk0QzEwLjg3NjkgNi44NTYyMiAxMC40ODkxIDYuOTM4OTkgMTAuMDgyNCA2LjkzODk5QzkuNjc1MSA2LjkzODk5IDkuMjg4NTQgNi44NTYwMSA4LjkzNTY0IDYuNzA5Nkg4LjIzMDM1Wk0yLjI0NTUxIDExLjc4ODNDMi4yNDU1MSAxMC40MDc4IDMuMzc1NjkgOS4yODc5OSA0Ljc2ODg5IDkuMjg3OTlDNi4xNjIwOSA5LjI4Nzk5IDcuMjkyMjYgMTAuNDA3OCA3LjI5MjI2IDExLjc4ODNDNy4yOTIyNiAxMi42NjAzIDYuODQxMzQgMTMuNDI4MyA2LjE1ODAzIDEzLjg3NTdINi42MjA5MUM3Ljg4Njc5IDEzLjg3NTcgOC45MTI3OCAxNC44OTIzIDguOTEyNzggMTYuMTQ2NlYxNi4zNzZDOC45MTI3OCAxNi45OTY2IDguNDA0NzggMTcuNSA3Ljc3ODQyIDE3LjVIMS43NTkzNkMxLjEzMzAxIDE3LjUgMC42MjUgMTYuOTk2NiAwLjYyNSAxNi4zNzZWMTYuMTQ2NkMwLjYyNSAxNC44OTIzIDEuNjUxIDEzLjg3NTcgMi45MTY4NyAxMy44NzU3SDMuMzc5NzVDMi42OTY0NCAxMy40MjgzIDIuMjQ1NTEgMTIuNjYwMyAyLjI0NTUxIDExLjc4ODNaTTQuNzY4ODkgMTAuMTU5N0MzLjg2MTU0IDEwLjE1OTcgMy4xMjUyMiAxMC44ODkyIDMuMTI1MjIgMTEuNzg4M0MzLjEyNTIyIDEyLjY4NzMgMy44NjE1NCAxMy40MTY5IDQuNzY4ODkgMTMuNDE2OUM1LjY3NjI0IDEzLjQxNjkgNi40MTI1NSAxMi42ODczIDYuNDEyNTUgMTEuNzg4M0M2LjQxMjU1IDEwLjg4OTIgNS42NzYyNCAxMC4xNTk3IDQuNzY4ODkgMTAuMTU5N1pNMTIuNzA3NyAxMS43ODgzQzEyLjcwNzcgMTAuNDA3OCAxMy44Mzc5IDkuMjg3OTkgMTUuMjMxMSA5LjI4Nzk5QzE2LjYyNDMgOS4yODc5OSAxNy43NTQ1IDEwLjQwNzggMTcuNzU0NSAxMS43ODgzQzE3Ljc1NDUgMTIuNjYwMyAxNy4zMDM2IDEzLjQyODMgMTYuNjIwMiAxMy44NzU3SDE3LjA4MzFDMTguMzQ5IDEzLjg3NTcgMTkuMzc1IDE0Ljg5MjMgMTkuMzc1IDE2LjE0NjZWMTYuMzc2QzE5LjM3NSAxNi45OTY2IDE4Ljg2NyAxNy41IDE4LjI0MDYgMTcuNUgxMi4yMjE2QzExLjU5NTIgMTcuNSAxMS4wODcyIDE2Ljk5NjYgMTEuMDg3MiAxNi4zNzZWMTYuMTQ2NkMxMS4wODcyIDE0Ljg5MjMgMTIuMTEzMiAxMy44NzU3IDEzLjM3OTEgMTMuODc1N0gxMy44NDJDMTMuMTU4NyAxMy40MjgzIDEyLjcwNzcgMTIuNjYwMyAxMi43MDc3IDExLjc4ODNaTTE1LjIzMTEgMTAuMTU5N0MxNC4zMjM4IDEwLjE1OTcgMTMuNTg3NCAxMC44ODkyIDEzLjU4NzQgMTEuNzg4M0MxMy41ODc0IDEyLjY4NzMgMTQuMzIzOCAxMy40MTY5IDE1LjIzMTEgMTMuNDE2OUMxNi4xMzg1IDEzLjQxNjkgMTYuODc0OCAxMi42ODczIDE2Ljg3NDggMTEuNzg4M0MxNi44NzQ4IDEwLjg4OTIgMTYuMTM4NSAxMC4xNTk3IDE1LjIzMTEgMTAuMTU5N1pNMi45MTY4NyAxNC43NDc0QzIuMTM2ODUgMTQuNzQ3NCAxLjUwNDcxIDE1LjM3MzcgMS41MDQ3MSAxNi4xNDY2VjE2LjM3NkMxLjUwNDcxIDE2LjUxNTIgMS42MTg4NiAxNi42MjgzIDEuNzU5MzYgMTYuNjI4M0g3Ljc3ODQyQzcuOTE4OTIgMTYuNjI4MyA4LjAzMzA3IDE2LjUxNTIgOC4wMzMwNyAxNi4zNzZWMTYuMTQ2NkM4LjAzMzA3IDE1LjM3MzcgNy40MDA5NCAxNC43NDc0IDYuNjIwOTEgMTQuNzQ3NEg1LjkxNTkyQzUuNTYzNDMgMTQuODk0IDUuMTc1NjIgMTQuOTc2OCA0Ljc2ODg5IDE0Ljk3NjhDNC4zNjE2MiAxNC45NzY4IDMuOTc1MDYgMTQuODkzOCAzLjYyMjE2IDE0Ljc0NzRIMi45MTY4N1pNMTMuMzc5MSAxNC43NDc0QzEyLjU5OTEgMTQuNzQ3NCAxMS45NjY5IDE1LjM3MzcgMTEuOTY2OSAxNi4xNDY2VjE2LjM3NkMxMS45NjY5IDE2LjUxNTIgMTIuMDgxMSAxNi42MjgzIDEyLjIyMTYgMTYuNjI4M0gxOC4yNDA2QzE4LjM4MTEgMTYuNjI4MyAxOC40OTUzIDE2LjUxNTIgMTguNDk1MyAxNi4zNzZWMTYuMTQ2NkMxOC40OTUzIDE1LjM3MzcgMTcuODYzMiAxNC43NDc0IDE3LjA4MzEgMTQuNzQ3NEgxNi4zNzgxQzE2LjAyNTcgMTQuODk0IDE1LjYzNzggMTQuOTc2OCAxNS4yMzExIDE0Ljk3NjhDMTQuODIzOCAxNC45NzY4IDE0LjQzNzMgMTQuODkzOCAxNC4wODQ0IDE0Ljc0NzRIMTMuMzc5MVoiIGZpbGw9IndoaXRlIi8+DQo8L3N2Zz4="");
        }

        #course-list-dialog {
            overflow: hidden !important;
        }

        #profile-form {
            display: flex;
            height: 100%;
            flex-direction: column;
            flex-wrap: nowrap;
        }

        .tabs-content, .tab-block.show,
        #scrolling-courses-container,
        #scrolling-examareas-container,
        #scrolling-companies-container,
        #scrolling-groups-container,
        #scrolling-appointments-container,
        #scrolling-additional-events-container,
        #scrolling-additional-events-container,
        #scrolling-tags-container
        {
            height: 100%;
        }

        .tabs-content {
            overflow: hidden;
        }

        #profile-dialog .angular-virtual-scroll-wrapper,
        #course-list-dialog .angular-virtual-scroll-wrapper,
        #profile-template-dialog .angular-virtual-scroll-wrapper {
            padding-right: 20px;
        }

        .calvanex-dialog-alternative:has(#virtual-scroll-courses),
        .calvanex-dialog-alternative:has(#virtual-scroll-tags) {
            padding: 20px 0 0 0;
            border: 0;
        }

        .calvanex-dialog-titlebar:has(#calvanex-dialog-title-virtual-scroll-search-courses-container),
        .calvanex-dialog-titlebar:has(#calvanex-dialog-title-virtual-scroll-search-tags-container),
        #virtual-scroll-courses,
        #virtual-scroll-tags {
            padding-left: 20px;
        }

        #profile-dialog .oks-virtual-scroll__viewport,
        #course-list-dialog .oks-virtual-scroll__viewport,
        #profile-template-dialog .oks-virtual-scroll__viewport {
            margin-right: -20px;
            padding-right: 10px;
            scrollbar-gutter: stable;
            width: unset !important;
        }

        #virtual-scroll-courses .oks-virtual-scroll__viewport,
        #virtual-scroll-tags .oks-virtual-scroll__viewport {
            margin-right: -20px;
            padding-right: 10px;
            scrollbar-gutter: stable;
        }

        #virtual-scroll-courses .oks-virtual-scroll-toolbar,
        #virtual-scroll-tags .oks-virtual-scroll-toolbar {
            padding-right: 20px;
        }

        #course-list-dialog .tab-body {
            height: calc(100% - 46px);
        }

        #virtual-scroll-search-courses-container,
        #virtual-scroll-search-tags-container {
            margin-bottom: 0;
        }

        #scrolling-appointments-view,
        #scrolling-groups-view,
        #scrolling-companies-view {
            min-height: unset !important;
            max-height: 500px;
        }

        .oks-scroll-item--selection-disabled-none .oks-scroll-item__selection:has(.oks-scroll-item__selection-none) {
            display: none;
        }

        @supports (-moz-appearance: none) {
            #profile-dialog .oks-virtual-scroll__viewport,
            #course-list-dialog .oks-virtual-scroll__viewport,
            #profile-template-dialog .oks-virtual-scroll__viewport,
            #virtual-scroll-courses .oks-virtual-scroll__viewport,
            #virtual-scroll-tags .oks-virtual-scroll__viewport {
                padding-right: 20px;
            }
        }

        .scroll-row .scroll-cell.content {
            white-space: pre-wrap;
        }

        .virtual-container {
            padding-bottom: 0px !important;
        }

    </style>
    ");
            // Evaluated on every render of this block, not cached. When it returns true, the extra
            // style follows the first block, so its rules win over earlier rules of equal
            // specificity. They force html, body and .wrapper to full height and size #main as
            // 100% minus a fixed 192px.
            if ((global::Calvanex.ProductInfo.IsNeedSubscriptionBanner() == true)) {
                // This block also hides #scrolling-groups-modal and #scrolling-appointments-modal
                // and gives .input-validation-error a red border marked !important, which
                // overrides any border colour set for that class elsewhere.
                @__output.Write(@"<style>
        html, body, .wrapper {
            height: 100% !important;
            position: relative !important;
        }

        #main {
            position: relative;
            height: calc(100% - 192px);
        }

        #profile-block {
            top: 10px;
        }

        #scrolling-groups-modal, 
        #scrolling-appointments-modal {
            display: none
        }

        .input-validation-error {
            border-color: #f44336 !important;
        }
    </style>
    ");
            }
        }

        /// <summary>
        /// Installs __Render__bctrl_8 as the render delegate of the container created for the CSS
        /// template, so rendering that container calls the method instead of rendering child
        /// controls.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControl__bctrl_8(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Render__bctrl_8));
        }

        /// <summary>
        /// Writes the script placeholder: a newline and indentation, a call to RenderExtensions for
        /// '/calvanex/profile/js', and then a switch that enables client-side validation.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__Render__bctrl_9(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
            @__output.Write("\n    ");
            // RenderExtensions receives the same platform object as the CSS call, with the script
            // path; this method does not write anything it returns.
            global::Calvanex.UI.Helpers.PlatformExtensions.RenderExtensions(this.Platform, "/calvanex/profile/js");
            // EnableClientValidation sets a flag on the current view context. MVC form helpers
            // that render with this context after the call, such as those in the Edit partial,
            // then emit client validation metadata.
            this.Html.EnableClientValidation();
        }

        /// <summary>
        /// Same wiring as __BuildControl__bctrl_8, for the script placeholder.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControl__bctrl_9(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Render__bctrl_9));
        }

        /// <summary>
        /// Writes the main placeholder as one stream: static markup interleaved with localized
        /// resource strings, the UI culture name, model values and action URLs. The markup depends
        /// on a viewModel object that the embedded script creates and binds to #profile-block, so
        /// data-bind expressions here must name members that ProfileViewModel exposes. Values are
        /// written as they are, so text placed inside quoted attributes or single-quoted script
        /// strings must not contain the matching quote character.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__Render__bctrl_10(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
            // The create-confirmation element is written before #profile-block and so lies outside
            // the binding root. Script drives it through its optional-message attribute and its
            // 'confirm' event instead of through bindings.
            @__output.Write("\n    <calvanex-modal-confirm\r\n        id=\"modalCreateConfirmWrapper\"\r\n        modal-id=\"modalCreateConfirm\"\r\n        image=\"like\"\r\n        message=\"");
            @__output.Write(global::Calvanex.I18N.Calvanex.Profile.CreateWindowTitle);
            @__output.Write("\"\r\n        optional-message=\"");
            // ConfirmProfileCreation is written here unformatted. The course and template Save
            // handlers later replace its {0} with a count and its {1} with the word form from
            // getSuffix, overwriting this attribute before the modal opens.
            @__output.Write(global::Calvanex.I18N.Calvanex.Profile.ConfirmProfileCreation);
            @__output.Write("\"\r\n        locale=\"");
            // The culture name, for example en-US, gives the custom element its locale. The same
            // value is written again for the delete modal and for window.__CURRENT_LOCALE__.
            @__output.Write(CultureInfo.CurrentUICulture.Name);
            @__output.Write("\"\r\n        cancel-button-title=\"");
            @__output.Write(PlatformShared.Cancel);
            @__output.Write("\"\r\n        confirm-button-title=\"");
            @__output.Write(global::Calvanex.I18N.Calvanex.Profile.CreateTitle);
            // #profile-block is the binding root: the script applies bindings to this element, so
            // every data-bind below resolves against viewModel, while both confirmation elements
            // outside it stay unbound.
            @__output.Write("\">\n    </calvanex-modal-confirm>\n    <div id=\"profile-block\">\n        <div class=\"profile-left-column\">\n            <div class=\"header\">\n               <h1>");
            @__output.Write(global::Calvanex.I18N.Calvanex.Profile.TheProfile);
            // The create menu starts collapsed. contextMenuClick on viewModel handles the button,
            // and the document click handler in the script collapses the menu again when a click
            // lands outside #context-menu-create.
            @__output.Write("</h1>\n               <div id=\"context-menu-create\" class=\"context-menu-block block-collapsed\">\n                   <div class=\"context-menu-button\" data-bind=\"click: contextMenuClick\">\n                       <span class=\"flex-default\">");
            @__output.Write(global::Calvanex.I18N.Calvanex.Profile.CreateTitle);
            // The three menu entries call openAddProfileDialog, openCourseListDialog and
            // openTemplateProfileDialog on viewModel; those functions belong to ProfileViewModel,
            // not to this page's script.
            @__output.Write("</span>\n                       <i class=\"icon-svg-tri-pos sort\"></i>\n                   </div>\n                   <div class=\"buttons-box\">\n                        <div class=\"box-element first\" data-bind=\"click: openAddProfileDialog\">\n                            <span>");
            @__output.Write(global::Calvanex.I18N.Calvanex.Profile.AddProfile);
            @__output.Write("</span>\n                        </div>\n                        <div class=\"box-element\" data-bind=\"click: openCourseListDialog\">\n                             <span>");
            @__output.Write(global::Calvanex.I18N.Calvanex.Profile.CreateByCourse);
            @__output.Write("</span>\n                         </div>\n                        <div class=\"box-element\" data-bind=\"click: openTemplateProfileDialog\">\n                             <span>");
            @__output.Write(global::Calvanex.I18N.Calvanex.Profile.CreateByTemplate);
            @__output.Write("</span>\n                         </div>\n                   </div>\n               </div>\n            </div>\n            \n            <div class=\"profile-search-container\">\n                <div class=\"profile-search\">\n                    <input class=\"search-input\" placeholder=\"");
            @__output.Write(global::Calvanex.I18N.Calvanex.Profile.SearchByName);
            // valueUpdate 'afterkeydown' pushes the typed text into searchingProfileByName after
            // each key press rather than on change, so name filtering follows typing. The plus
            // icon and the label call openTagsSearchWindow(false), which opens the tag dialog with
            // the full list.
            @__output.Write("\" data-bind=\"value: searchingProfileByName, valueUpdate:\'afterkeydown\'\"/>\n                    <i class=\"search-icon\"></i>\n                </div>\n                <div id=\"profile-search-plus-container\">\n                    <div id=\"profile-search-tags-container\">\n                        <div id=\"profile-search-tags-select\" class=\"tags-adding-icon\">\n                            <i class=\"add-icon\" onclick=\"openTagsSearchWindow(false)\"></i>\n                            <div id=\"profile-search-tags-label\" class=\"profile-search-label\" tabindex=\"0\" onclick=\"openTagsSearchWindow(false)\">");
            @__output.Write(global::Calvanex.I18N.Calvanex.Profile.AddSearchByTags);
            // Clicking the blue count circle calls openTagsSearchWindow(true), which sets
            // onlySelected so the tag dialog opens with showSelectedFlag set; renderCircleForTags
            // fills the circle's text. The courses row repeats the same pattern through
            // openCoursesSearchWindow and renderCircleForCourses.
            @__output.Write("</div>\n                            <div id=\"profile-search-tags-count\" class=\"circle-blue\" onclick=\"openTagsSearchWindow(true)\"></div>\n                        </div>\n                    </div>\n                    <div id=\"profile-search-courses-container\">\n                        <div id=\"profile-search-courses-select\" class=\"tags-adding-icon\">\n                            <i class=\"add-icon\" onclick=\"openCoursesSearchWindow(false)\"></i>\n                            <div id=\"profile-search-courses-label\" class=\"profile-search-label\" tabindex=\"0\" onclick=\"openCoursesSearchWindow(false)\">");
            @__output.Write(global::Calvanex.I18N.Calvanex.Profile.AddSearchByCourse);
            // Each item selects its profile through $parent.selectProfile(data, false, event) and
            // gets 'selected-profile' when it is the same object held by currentProfile, compared
            // by identity, so an equal copy does not match. On mouse enter, showTooltip reveals
            // the sibling .tooltipBox only when the measured full name is wider than the visible
            // span.
            @__output.Write("</div>\n                            <div id=\"profile-search-courses-count\" class=\"circle-blue\" onclick=\"openCoursesSearchWindow(true)\"></div>\n                        </div>\n                    </div>\n                </div>\n            </div>\n            \n            <div class=\"profiles-container\">\n                <ul id=\"profiles-list\" class=\"list\" data-bind=\"foreach: profiles\">\n                    <div class=\"tooltipTrigger\">\n                        <li data-bind=\"click: function(data, event) { $parent.selectProfile(data, false, event); }, css: { \'selected-profile\': $data === $parent.currentProfile() }\" \r\n                            onmouseleave=\"hideTooltip(this)\"\r\n                            onmouseenter=\"showTooltip(this)\">\n                            <span data-bind=\"text: Name\"></span>\n                        </li>\n                        <span class=\"tooltipBox\" data-bind=\"text: Name\"></span>\n                    </div>\n                </ul>\n            </div>\n        </div>\n\n        <div class=\"profile-right-column\">\n            <div class=\"top-header\">\n                <div class=\"title\">\n                    <h1>");
            @__output.Write(global::Calvanex.I18N.Calvanex.Profile.ProfileSettings);
            // Two copies of the delete control are written and editingEnabled chooses between
            // them. The active copy calls viewModel.remove(); the other carries the disabled
            // attribute and has no click binding.
            @__output.Write("</h1>\n                </div>\n                <div class=\"profile-buttons-container\">\n                    <!-- ko if: viewModel.editingEnabled -->\n                    <div class=\"delete-container\" data-bind=\"click: function() { viewModel.remove(); }\">\n                        <i class=\"delete-icon\"></i>\n                        <span class=\"flex-default\">");
            @__output.Write(global::Calvanex.I18N.Calvanex.Profile.DeleteProfile);
            @__output.Write("</span>\n                    </div>\n                    <!-- /ko  -->\n                    <!-- ko ifnot: viewModel.editingEnabled -->\n                    <div class=\"delete-container\" disabled=\"disabled\">\n                        <i class=\"delete-icon-disabled\"></i>\n                        <span class=\"flex-default\">");
            @__output.Write(global::Calvanex.I18N.Calvanex.Profile.DeleteProfile);
            // A current profile with Id 0 gets the inert edit link instead of the one bound to
            // openEditProfileDialog. selectCurrentProfile and the delete handler put a fresh
            // Profile in currentProfile when the list is empty.
            @__output.Write("</span>\n                    </div>\n                    <!-- /ko  -->\n\n                    <!-- ko if: viewModel.currentProfile().Id !== 0 -->\n                    <a href=\"#\" class=\"edit-container btn-action\" data-bind=\"click: openEditProfileDialog\">\n                        <i class=\"edit-icon\"></i>\n                        <span style=\"white-space: nowrap\">");
            @__output.Write(PlatformShared.Edit);
            @__output.Write("</span>\n                    </a>\n                    <!-- /ko  -->\n                    <!-- ko if: viewModel.currentProfile().Id === 0 -->\n                    <a href=\"#\" class=\"edit-container btn-action-disabled\">\n                        <i class=\"edit-icon-disabled\"></i>\n                        <span style=\"white-space: nowrap\">");
            @__output.Write(PlatformShared.Edit);
            // The visibility menu is opened by the icon's click handler, which stops propagation
            // so the document click handler does not close the menu in the same click. Entries
            // come from editVisibilitySettings and toggle through toogleVisibilitySetting.
            @__output.Write("</span>\n                    </a>\n                    <!-- /ko  -->\n\n                    <div class=\"profile-menu-settings-button\">\n                        <i id=\"profile-menu-settings-button__icon\" class=\"profile-menu-settings-icon\"></i>\n                    </div>\n\n                    <div id=\"profile-menu-settings\" class=\"profile-menu-settings\">\n                        <div class=\"profile-menu-settings__header\">\n                            <h1 class=\"title\">");
            @__output.Write(global::Calvanex.I18N.Calvanex.Profile.VisibilitySettings);
            // #current-profile-id is written with an empty value. getGroups and getAppointments
            // send its value as the profile id, so it must hold the edited profile's id before
            // those loaders post. The name block repeats its text in a .tooltipBox that is shown
            // when the name overflows.
            @__output.Write("</h1>\n                            <i class=\"menu-close-icon\"></i>\n                        </div>\n                        <ul data-bind=\"foreach: editVisibilitySettings\">\n                            <li data-bind=\"css: { checked: checked, disabled: disabled }\">\n                                <i class=\"checkbox-icon\" data-bind=\"click: $parent.toogleVisibilitySetting\"></i>\n                                <span data-bind=\"text: text\"></span>\n                            </li>\n                        </ul>\n                    </div>\n                </div>\n            </div>\n\n            <div class=\"profile-right-scroll\">\n                <div class=\"profile-right-scroll-content\">\n                    <div class=\"page-block profile-settings\">\n                        <div class=\"profile-id\">\n                            <input id=\"current-profile-id\" type=\"hidden\" value=\"\" /> \n                        </div>\n                        <div class=\"block-common\">\n                            <div class=\"block-group name\">\n                                <div class=\"title\">");
            @__output.Write(global::Calvanex.I18N.Calvanex.Profile.Name);
            @__output.Write("</div>\n                                <div class=\"tooltipTrigger\">\n                                    <div \r\n                                        onmouseleave=\"hideTooltip(this)\" \r\n                                        onmouseenter=\"showTooltip(this)\">\n                                        <div class=\"text\" data-bind=\"text: currentProfile().Name\"></div>\n                                    </div>\n                                    <span class=\"tooltipBox\" data-bind=\"text: currentProfile().Name\"></span>\n                                </div>\n                            </div>\n                            <div class=\"block-group alternative-name\">\n                                <div class=\"title\">");
            @__output.Write(global::Calvanex.I18N.Calvanex.Profile.AlternativeName);
            @__output.Write("</div>\n                                <div class=\"text\" data-bind=\"text: currentProfile().AlternativeName()\"></div>\n                            </div>\n                            <div class=\"block-group periodicity\">\n                                <div class=\"title\">");
            @__output.Write(global::Calvanex.I18N.Calvanex.Profile.Periodicity);
            // Visibility tests differ by field. Email and exam settings hide on an empty string,
            // the three count fields hide on the number 0, and learning duration hides on
            // undefined. A text value '0' passes a '!== 0' test, so the currentProfile
            // subscription in the script hides those blocks by class when the value is the string
            // '0'.
            @__output.Write("</div>\n                                <div class=\"text\" data-bind=\"text: currentProfile().Periodicity()\"></div>\n                            </div>\n                    \n                            <div class=\"block-group email\" data-bind=\"visible: currentProfile().ResponsibleEmail() !== \'\'\">\n                                <div class=\"title\">");
            @__output.Write(global::Calvanex.I18N.Calvanex.Profile.ResponsibleEmail);
            @__output.Write("</div>\n                                <div class=\"text\" data-bind=\"text: currentProfile().ResponsibleEmail()\"></div>\n                            </div>\n                            <div class=\"block-group exam-early-access\" data-bind=\"visible: currentProfile().ExamEarlyAccessInDays() !== 0\">\n                                <div class=\"title\">");
            @__output.Write(global::Calvanex.I18N.Calvanex.Profile.ExamEarlyAccessInDays);
            @__output.Write("</div>\n                                <div class=\"text\" data-bind=\"text: currentProfile().ExamEarlyAccessInDays()\"></div>\n                            </div>\n                            <div class=\"block-group limit-failed-passes\" data-bind=\"visible: currentProfile().LimitFailedPasses() !== 0\">\n                                <div class=\"title\">");
            @__output.Write(global::Calvanex.I18N.Calvanex.Profile.LimitFailedPasses);
            @__output.Write("</div>\n                                <div class=\"text\" data-bind=\"text: currentProfile().LimitFailedPasses()\"></div>\n                            </div>\n                            <div class=\"block-group days-to-reopen\" data-bind=\"visible: currentProfile().DaysToReopen() !== 0\">\n                                <div class=\"title\">");
            @__output.Write(global::Calvanex.I18N.Calvanex.Profile.DaysToReopen);
            @__output.Write("</div>\n                                <div class=\"text\" data-bind=\"text: currentProfile().DaysToReopen()\"></div>\n                            </div>\n                            <div class=\"block-group learning-duration-in-hours\" data-bind=\"visible: currentProfile().LearningDurationInHours() !== undefined\">\n                                <div class=\"title\">");
            @__output.Write(global::Calvanex.I18N.Calvanex.Profile.LearningDurationInHours);
            @__output.Write("</div>\n                                <div class=\"text\" data-bind=\"text: currentProfile().LearningDurationInHours()\"></div>\n                            </div>\n                            <div class=\"block-group exam-settings\" data-bind=\"visible: currentProfile().ExamSettings() !== \'\'\">\n                                <div class=\"title\">");
            @__output.Write(global::Calvanex.I18N.Calvanex.Profile.ExamScript);
            // The checkbox section appears when at least one of twelve flags is strictly true.
            // Each row inside repeats its own flag in a visible binding, so the section condition
            // and the rows must be kept in step when a flag is added or removed.
            @__output.Write("</div>\n                                <div class=\"text\" data-bind=\"text: currentProfile().ExamSettings()\"></div>\n                            </div>\n                        </div>\n                \n                        <div class=\"block-common block-checkboxes block-checkboxes__main\" data-bind=\"visible: currentProfile().IsPreliminaryExamRequired() === true || currentProfile().IsGlobal() === true\r\n                                || currentProfile().CanConfirmePreparationOnlyAfterEarlyAccess() === true || currentProfile().AreaAutoFill() === true\r\n                                || currentProfile().ExcludeFromEmailNotifications() === true || currentProfile().PrepareIsAlwaysAvailable() === true\r\n                                || currentProfile().IsSaveToProtocol() === true || currentProfile().AllowCloseWithUnsatisfactoryResults() === true\r\n                                || currentProfile().FinishProfilesAfterProctoringResultReceived() === true || currentProfile().IsActivationCodeRequired() === true\r\n                                || currentProfile().PreparationExamTestsAccess() === true || currentProfile().AllowSync() === true\">\n                            <div class=\"block-field preliminary-exam\" data-bind=\"visible: currentProfile().IsPreliminaryExamRequired() === true\">\n                                <i data-bind=\"css: currentProfile().IsPreliminaryExamRequired() == true\r\n                                       ? \'checkbox-enabled-grey\' : \'checkbox-disabled-grey\'\"></i>\n                                <div class=\"text\">");
            @__output.Write(global::Calvanex.I18N.Calvanex.Profile.IsPreliminaryExamRequired);
            @__output.Write("</div>\n                            </div>\n                            <div class=\"block-field global\" data-bind=\"visible: currentProfile().IsGlobal() === true\">\n                                <i data-bind=\"css: currentProfile().IsGlobal() == true\r\n                                       ? \'checkbox-enabled-grey\' : \'checkbox-disabled-grey\'\"></i>\n                                <div class=\"text\">");
            @__output.Write(global::Calvanex.I18N.Calvanex.Profile.IsGlobal);
            @__output.Write("</div>\n                            </div>\n                            <div class=\"block-field activation-code-required\" data-bind=\"visible: currentProfile().IsActivationCodeRequired() === true\">\n                                <i data-bind=\"css: currentProfile().IsActivationCodeRequired() == true\r\n                                       ? \'checkbox-enabled-grey\' : \'checkbox-disabled-grey\'\"></i>\n                                <div class=\"text\">");
            @__output.Write(global::Calvanex.I18N.Calvanex.Profile.IsActivationCodeRequired);
            @__output.Write("</div>\n                            </div>\n                            <div class=\"block-field preparation-exam-tests-access\" data-bind=\"visible: currentProfile().PreparationExamTestsAccess() === true\">\n                                <i data-bind=\"css: currentProfile().PreparationExamTestsAccess() == true\r\n                                       ? \'checkbox-enabled-grey\' : \'checkbox-disabled-grey\'\"></i>\n                                <div class=\"text\">");
            @__output.Write(global::Calvanex.I18N.Calvanex.Profile.PreparationExamTestsAccess);
            @__output.Write("</div>\n                            </div>\n                            <div class=\"block-field allow-sync\" data-bind=\"visible: currentProfile().AllowSync() === true\">\n                                <i data-bind=\"css: currentProfile().AllowSync() == true\r\n                                       ? \'checkbox-enabled-grey\' : \'checkbox-disabled-grey\'\"></i>\n                                <div class=\"text\">");
            @__output.Write(global::Calvanex.I18N.Calvanex.Profile.AllowSync);
            @__output.Write("</div>\n                            </div>\n                            <div class=\"block-field limit-access-on-schedule\" data-bind=\"visible: currentProfile().CanConfirmePreparationOnlyAfterEarlyAccess() === true\">\n                                <i data-bind=\"css: currentProfile().CanConfirmePreparationOnlyAfterEarlyAccess() == true\r\n                                       ? \'checkbox-enabled-grey\' : \'checkbox-disabled-grey\'\"></i>\n                                <div class=\"text\">");
            @__output.Write(global::Calvanex.I18N.Calvanex.Profile.CanConfirmePreparationOnlyAfterEarlyAccess);
            @__output.Write("</div>\n                            </div>\n                            <div class=\"block-field auto-fill-areas\" data-bind=\"visible: currentProfile().AreaAutoFill() === true\">\n                                <i data-bind=\"css: currentProfile().AreaAutoFill() == true\r\n                                       ? \'checkbox-enabled-grey\' : \'checkbox-disabled-grey\'\"></i>\n                                <div class=\"text\">");
            @__output.Write(global::Calvanex.I18N.Calvanex.Profile.AutoFillAreas);
            @__output.Write("</div>\n                            </div>\n                            <div class=\"block-field exclude-from-email-notifications\" data-bind=\"visible: currentProfile().ExcludeFromEmailNotifications() === true\">\n                                <i data-bind=\"css: currentProfile().ExcludeFromEmailNotifications() == true\r\n                                       ? \'checkbox-enabled-grey\' : \'checkbox-disabled-grey\'\"></i>\n                                <div class=\"text\">");
            @__output.Write(global::Calvanex.I18N.Calvanex.Profile.ExcludeFromEmailNotifications);
            @__output.Write("</div>\n                            </div>\n                            <div class=\"block-field no-date-show-checkbox\" data-bind=\"visible: currentProfile().PrepareIsAlwaysAvailable() === true\">\n                                <i data-bind=\"css: currentProfile().PrepareIsAlwaysAvailable() == true\r\n                                       ? \'checkbox-enabled-grey\' : \'checkbox-disabled-grey\'\"></i>\n                                <div class=\"text\">");
            @__output.Write(global::Calvanex.I18N.Calvanex.Profile.PrepareIsAlwaysAvailable);
            @__output.Write("</div>\n                            </div>\n                            <div class=\"block-field save-to-protocols\" data-bind=\"visible: currentProfile().IsSaveToProtocol() === true\">\n                                <i data-bind=\"css: currentProfile().IsSaveToProtocol() == true\r\n                                       ? \'checkbox-enabled-grey\' : \'checkbox-disabled-grey\'\"></i>\n                                <div class=\"text\">");
            @__output.Write(global::Calvanex.I18N.Calvanex.Profile.IsSaveToProtocol);
            @__output.Write("</div>\n                            </div>\n                            <div class=\"block-field save-to-protocols\" data-bind=\"visible: currentProfile().AllowCloseWithUnsatisfactoryResults() === true\">\n                                <i data-bind=\"css: currentProfile().AllowCloseWithUnsatisfactoryResults() == true\r\n                                       ? \'checkbox-enabled-grey\' : \'checkbox-disabled-grey\'\"></i>\n                                <div class=\"text\">");
            @__output.Write(global::Calvanex.I18N.Calvanex.Profile.AllowCloseWithUnsatisfactoryResults);
            // The proctoring row is wrapped in an 'if' on viewModel.allowProctoring, which comes
            // from the model's AllowProctoring text. When that is false the row is not rendered at
            // all, whatever the profile's flag holds.
            @__output.Write("</div>\n                            </div>\n                            <!-- ko if: viewModel.allowProctoring -->\n                            <div class=\"block-field allow-proctoring\" data-bind=\"visible: currentProfile().FinishProfilesAfterProctoringResultReceived() === true\">\n                                <i data-bind=\"css: currentProfile().FinishProfilesAfterProctoringResultReceived() == true\r\n                                        ? \'checkbox-enabled-grey\' : \'checkbox-disabled-grey\'\"></i>\n                                <div class=\"text\">");
            @__output.Write(global::Calvanex.I18N.Calvanex.Profile.FinishProfilesAfterProctoringResultReceived);
            // Section visibility combines the user's visibility setting, looked up by the key
            // 'courses', with a non-empty Courses array. isVisibilitySettingChecked returns
            // something callable, which is invoked again to get the flag. The sections below use
            // the keys examAreas, appointments, groups, companies and tagsAndAdditionalEvents.
            @__output.Write("</div>\n                            </div>\n                            <!-- /ko  -->\n                        </div>\n                    </div>\n          \n                    <div class=\"page-block profile-materials toggle-content\" data-bind=\"visible: isVisibilitySettingChecked(\'courses\')() && currentProfile().Courses.length > 0\">\n\n                        <div class=\"header\">\n                            <div>\n                                <h1>");
            @__output.Write(global::Calvanex.I18N.Calvanex.Profile.SelectedCourses);
            @__output.Write("</h1>\n                            </div>\n                            <i class=\"show-content-icon\"></i>\n                        </div>\n                        <div class=\"content\">\n                            <div class=\"profile-inscription\" data-bind=\"visible: currentProfile().Courses.length === 0\">");
            @__output.Write(global::Calvanex.I18N.Calvanex.Profile.InscriptionCourses);
            // The course tooltip list gets its items from viewModel.renderCoursesView, which
            // flattens the selected nodes of a course tree and attaches ancestor names as tooltip
            // items. Its max-height of 500 matches the max-height that the style block gives the
            // appointments, groups and companies views.
            @__output.Write("</div>\n                            <calvanex-courses-tooltip-list\r\n                                id=\"scrolling-courses-view\" \r\n                                max-height=\"500\"\r\n                                show-ellipsis-overflow=\"false\"\r\n                                show-last-element-in-tooltip=\"false\">\n                            </calvanex-courses-tooltip-list>\n                        </div>\n                    </div>\n\n                    <div class=\"page-block profile-exam-areas toggle-content\" data-bind=\"visible: isVisibilitySettingChecked(\'examAreas\')() && currentProfile().ExamAreas.length > 0\">\n                        <div class=\"header\">\n                            <h1>\n                                ");
            @__output.Write(global::Calvanex.I18N.Calvanex.Profile.ExamArea);
            @__output.Write("\n                            </h1>\n                            <i class=\"show-content-icon\"></i>\n                        </div>\n                        <div class=\"content\">\n                            <div class=\"profile-inscription\" data-bind=\"visible: currentProfile().ExamAreas.length === 0\">");
            @__output.Write(global::Calvanex.I18N.Calvanex.Profile.InscriptionExamArea);
            @__output.Write("</div>\n                            <div class=\"subblock-content\"></div>\n                        </div>\n                    </div>\n            \n                    <div class=\"page-block profile-appointments toggle-content\" data-bind=\"visible: isVisibilitySettingChecked(\'appointments\')() && currentProfile().Appointments.length > 0\">\n                        <div class=\"header\">\n                            <div>\n                                <h1>");
            @__output.Write(global::Calvanex.I18N.Calvanex.Profile.AssignByAppointments);
            @__output.Write("</h1>\n                            </div>\n                            <i class=\"show-content-icon\"></i>\n                        </div>\n                        <div class=\"content\">\n                            <div class=\"profile-inscription\" data-bind=\"visible: currentProfile().Appointments.length === 0\">");
            @__output.Write(global::Calvanex.I18N.Calvanex.Profile.InscriptionAppointments);
            // These read-only lists turn off creation, the toolbar and the show-selected switch,
            // and use selection-type none, so they display a profile's items without letting the
            // user change them.
            @__output.Write("</div>\n                            <div id=\"scrolling-appointments-view-container\" class=\"angular-virtual-scroll-wrapper\">\n                                <calvanex-virtual-scroll \r\n                                    id=\"scrolling-appointments-view\"\r\n                                    creation-mode=\"false\"\r\n                                    use-toolbar=\"false\"\r\n                                    selection-type=\"none\"\r\n                                    use-show-selected=\"false\"\r\n                                    with-disabled-selection=\"false\"\r\n                                    with-disabled-selection-style=\"false\">\n                                </calvanex-virtual-scroll>\n                            </div>\n                        </div>\n                    </div>\n\n                    <div class=\"page-block profile-groups toggle-content\" data-bind=\"visible: isVisibilitySettingChecked(\'groups\')() && currentProfile().Groups.length > 0\">\n\n                        <div class=\"header\">\n                            <div>\n                                <h1>");
            @__output.Write(global::Calvanex.I18N.Calvanex.Profile.AssignByGroups);
            @__output.Write("</h1>\n                            </div>\n                            <i class=\"show-content-icon\"></i>\n                        </div>\n                        <div class=\"content\">\n                            <div class=\"profile-inscription\" data-bind=\"visible: currentProfile().Groups.length === 0\">");
            @__output.Write(global::Calvanex.I18N.Calvanex.Profile.InscriptionGroups);
            @__output.Write("</div>\n                            <div id=\"scrolling-groups-view-container\" class=\"angular-virtual-scroll-wrapper\">\n                                <calvanex-virtual-scroll \r\n                                    id=\"scrolling-groups-view\"\r\n                                    creation-mode=\"false\"\r\n                                    use-toolbar=\"false\"\r\n                                    selection-type=\"none\"\r\n                                    use-show-selected=\"false\"\r\n                                    with-disabled-selection=\"false\"\r\n                                    with-disabled-selection-style=\"false\">\n                                </calvanex-virtual-scroll>\n                            </div>\n                        </div>\n                    </div>\n\n                    <div class=\"page-block profile-companies toggle-content\" data-bind=\"visible: isVisibilitySettingChecked(\'companies\')() && currentProfile().Companies.length > 0\">\n\n                        <div class=\"header\">\n                            <div>\n                                <h1>");
            @__output.Write(global::Calvanex.I18N.Calvanex.Profile.AssignByCompanies);
            @__output.Write("</h1>\n                            </div>\n                            <i class=\"show-content-icon\"></i>\n                        </div>\n                        <div class=\"content\">\n                            <div class=\"profile-inscription\" data-bind=\"visible: currentProfile().Companies.length === 0\">");
            @__output.Write(global::Calvanex.I18N.Calvanex.Profile.InscriptionCompanies);
            // The tags block and the additional events block share one condition, either list
            // non-empty, so they show and hide together. A profile with tags but no events still
            // shows the events block, with its empty-list inscription.
            @__output.Write("</div>\n                            <div id=\"scrolling-companies-view-container\" class=\"angular-virtual-scroll-wrapper\">\n                                <calvanex-virtual-scroll \r\n                                    id=\"scrolling-companies-view\"\r\n                                    creation-mode=\"false\"\r\n                                    use-toolbar=\"false\"\r\n                                    use-levels=\"false\"\r\n                                    selection-type=\"none\"\r\n                                    use-show-selected=\"false\"\r\n                                    with-disabled-selection=\"false\"\r\n                                    with-disabled-selection-style=\"false\">\n                                </calvanex-virtual-scroll>\n                            </div>\n                        </div>\n                    </div>\n\n                    <div class=\"block-row\">\n                        <div class=\"subblock block-profile-additional-events\" data-bind=\"visible: isVisibilitySettingChecked(\'tagsAndAdditionalEvents\')() && (currentProfile().AdditionalEvents.length > 0 || currentProfile().Tags.length > 0)\">\n                            <div>\n                                <div class=\"title\">");
            @__output.Write(global::Calvanex.I18N.Calvanex.Profile.AdditionalEvents);
            @__output.Write("</div>\n                                <div class=\"profile-inscription\" data-bind=\"visible: currentProfile().AdditionalEvents.length === 0\">");
            @__output.Write(global::Calvanex.I18N.Calvanex.Profile.InscriptionAdditionalEvents);
            @__output.Write("</div>\n                            </div>\n                            <div class=\"subblock-content\"></div>\n                        </div>\n\n\n                        <div class=\"subblock block-profile-tags\" data-bind=\"visible: isVisibilitySettingChecked(\'tagsAndAdditionalEvents\')() && (currentProfile().Tags.length > 0 || currentProfile().AdditionalEvents.length > 0)\">\n\n                            <div>\n                                <div class=\"title\">");
            @__output.Write(global::Calvanex.I18N.Calvanex.Profile.Tags);
            @__output.Write("</div>\n                                <div class=\"profile-inscription\" data-bind=\"visible: currentProfile().Tags.length === 0\">");
            @__output.Write(global::Calvanex.I18N.Calvanex.Profile.InscriptionTags);
            // The tag and course search dialogs are filled by getTagsData and getCoursesData and
            // turned into dialogs by initSearchDialog. The tag scroll sets use-levels to false,
            // while the course scroll omits that attribute.
            @__output.Write("</div>\n                            </div>\n                            <div class=\"subblock-content\"></div>\n                        </div>\n                    </div>\n                </div>\n            </div>\n        </div>\n        \n        <!--the profile search tags dialog-->\n        <div id=\"virtual-scroll-search-tags-container\" class=\"angular-virtual-scroll-wrapper\">\n            <calvanex-virtual-scroll \r\n                id=\"virtual-scroll-tags\"\r\n                creation-mode=\"false\"\r\n                with-disabled-selection=\"false\"\r\n                with-disabled-selection-style=\"false\"\r\n                use-levels=\"false\">\n            </calvanex-virtual-scroll>\n        </div>\n        \n        <!--the profile search courses dialog-->\n        <div id=\"virtual-scroll-search-courses-container\" class=\"angular-virtual-scroll-wrapper\">\n            <calvanex-virtual-scroll \r\n                id=\"virtual-scroll-courses\"\r\n                creation-mode=\"false\"\r\n                with-disabled-selection=\"false\"\r\n                with-disabled-selection-style=\"false\">\n            </calvanex-virtual-scroll>\n        </div>\n\n        <!--the profile dialog-->\n        <div id=\"profile-dialog\" class=\"mb-0\">\n            ");
            // The Edit partial renders inside #profile-dialog with a new ProfileViewModel that
            // carries only CreateCompaniesEnabled and AllowViewCourses, copied from this page's
            // model. Every other member of that model keeps its default value.
            this.Html.RenderPartial("Edit", new ProfileViewModel {CreateCompaniesEnabled = this.Model.CreateCompaniesEnabled, AllowViewCourses = this.Model.AllowViewCourses});
            // The course-list dialog is a two-step wizard: tab1 holds the course tree and tab2 a
            // profile list with selection-type radio, so one profile is chosen. The Next and Back
            // buttons swap which tab and which buttons are shown.
            @__output.Write("</div>\n        <div id=\"profile-template-dialog\" class=\"mb-0\">\n            <div id=\"scrolling-profiles-template-container\" class=\"angular-virtual-scroll-wrapper\">\n                <calvanex-courses-by-profile-virtual-scroll\r\n                    id=\"scrolling-profiles-template\">\n                </calvanex-courses-by-profile-virtual-scroll>\n            </div>\n        </div>\n        <div id=\"course-list-dialog\" class=\"mb-0\">\n            <div class=\"tab1 tab\">\n                <div class=\"tab-head\">");
            @__output.Write(global::Calvanex.I18N.Calvanex.Profile.Step1);
            @__output.Write("</div>\n                <div class=\"tab-body\">\n                     <div id=\"scrolling-course-list-container\" class=\"angular-virtual-scroll-wrapper\">\n                         <calvanex-virtual-scroll \r\n                             id=\"scrolling-course-list\"\r\n                             creation-mode=\"false\"\r\n                             with-disabled-selection=\"false\"\r\n                             with-disabled-selection-style=\"false\"\r\n                             use-levels=\"false\">\n                         </calvanex-virtual-scroll>\n                     </div>\n                </div>\n            </div>\n            <div class=\"tab2 tab\">\n                <div class=\"tab-head\">");
            @__output.Write(global::Calvanex.I18N.Calvanex.Profile.Step2);
            // The delete confirmation is the modal the script listens to: confirming it posts
            // deleteProfile for the current profile. Its texts are fixed at render time, unlike
            // the create modal, whose message is rewritten before each use.
            @__output.Write("</div>\n                <div class=\"tab-body\">\n                    <div id=\"scrolling-profile-list-container\" class=\"angular-virtual-scroll-wrapper\">\n                        <calvanex-virtual-scroll \r\n                            id=\"scrolling-profile-list\"\r\n                            creation-mode=\"false\"\r\n                            with-disabled-selection=\"false\"\r\n                            with-disabled-selection-style=\"false\"\r\n                            selection-type=\"radio\"\r\n                            use-levels=\"false\">\n                        </calvanex-virtual-scroll>\n                    </div>\n               </div>\n            </div>\n        </div>\n    </div>\n\n    <calvanex-modal-confirm\r\n        id=\"modalDeleteConfirmWrapper\"\r\n        modal-id=\"modalDeleteConfirm\"\r\n        message=\"");
            @__output.Write(global::Calvanex.I18N.Calvanex.Profile.ConfirmationMessageToDeleteProfile);
            @__output.Write("\"\r\n        optional-message=\"");
            @__output.Write(PlatformShared.ConfirmAction);
            @__output.Write("\"\r\n        locale=\"");
            @__output.Write(CultureInfo.CurrentUICulture.Name);
            @__output.Write("\"\r\n        cancel-button-title=\"");
            // The delete modal labels its cancel button with the shared Back text and its confirm
            // button with Delete.
            @__output.Write(PlatformShared.Back);
            @__output.Write("\"\r\n        confirm-button-title=\"");
            @__output.Write(PlatformShared.Delete);
            // The locale is stored as a global before DOMContentLoaded fires, so the listener can
            // pass it to calvanexLocalizationService.use. When either the service or the value is
            // missing, the call is skipped.
            @__output.Write("\">\n    </calvanex-modal-confirm>\n\n    <script type=\"text/javascript\">\n        window.__CURRENT_LOCALE__ = \'");
            @__output.Write(CultureInfo.CurrentUICulture.Name);
            // The ready handler waits for loadNamespace to load the profile translation namespace
            // before it builds data and viewModel. Until that callback runs, viewModel is
            // undefined, so code outside the callback must not assume it exists earlier.
            // onlySelected is the shared flag that the search-window openers set before a dialog
            // opens.
            @__output.Write("\';\n\n        document.addEventListener(\'DOMContentLoaded\', function () {\n            if (window.calvanexLocalizationService && window.__CURRENT_LOCALE__) {\n                window.calvanexLocalizationService.use(window.__CURRENT_LOCALE__);\n            }\n        });\n    </script>\n\n    <script>\n        var viewModel;\n        var onlySelected;\n        $(function () {\n            $.i18n.loadNamespace(\"Calvanex.Profile.I18N\", function () {\n                var data = getData();\n\n                var isDefaultNode = \'");
            @__output.Write(this.Model.IsDefaultNode);
            // The model value is written as text and compared with 'True'. Only that exact text,
            // which is what .NET produces for a Boolean true, yields true; 'true' or any other
            // text yields false.
            @__output.Write("\' === \'True\' ? true : false;\n                var allowProctoring = \'");
            @__output.Write(this.Model.AllowProctoring);
            // On confirm, the handler returns when no profile is current, or when a non-default
            // node targets a global profile, and otherwise posts deleteProfile/{Id}. On success it
            // keeps the selection near the removed row. With [A,B,C], deleting C at index 2 leaves
            // length 2, equal to the index, so B at index 1 is selected; deleting A selects B at
            // index 0; deleting the last profile sets a new Profile. In
            // extractSelectedCoursesWithPath, a selected course C under S under R yields
            // tooltipItems ['R','S'], and repeats of a uniqueId or id are dropped.
            @__output.Write("\' === \'True\' ? true : false;\n\n                viewModel = ProfileViewModel(data, isDefaultNode, allowProctoring);\n                ko.applyBindings(viewModel, $(\'#profile-block\')[0]);\n\n                viewModel.currentProfile.subscribe(function (profile) {\n                    if (profile.LearningDurationInHours() === \'0\' || profile.LearningDurationInHours() === \'\')\n                        $(\".learning-duration-in-hours.block-group\").hide();\n                    if (profile.DaysToReopen() === \'0\')\n                        $(\".days-to-reopen.block-group\").hide();\n                    if (profile.LimitFailedPasses() === \'0\')\n                        $(\".limit-failed-passes.block-group\").hide();\n                    if (profile.ExamEarlyAccessInDays() === \'0\')\n                        $(\".exam-early-access.block-group\").hide();\n                });\n\n                selectCurrentProfile(data);\n                initProfileAddDialog(data);\n                initProfileTemplateDialog();\n                initCourseListDialog();\n                var modalWrapper = $(\'#modalDeleteConfirmWrapper\');\n\n                if (modalWrapper.length > 0) {\n                    modalWrapper.on(\'confirm\', function (e) {\n                        let currentProfile = viewModel.currentProfile();\n\n                        if (!currentProfile) {\n                            return;\n                        }\n\n                        if (!viewModel.isDefaultNode() && currentProfile.IsGlobal())\n                            return;\n\n                        $.post(data.urls.deleteProfile + \'/\' + currentProfile.Id, function (response) {\n                            if (response.successes) {\n                                var profileIndex = viewModel.profiles().indexOf(currentProfile);\n                                viewModel.profiles.remove(currentProfile);\n\n                                var profilesCount = viewModel.profiles().length;\n                                if (profilesCount === profileIndex && profilesCount > 0)\n                                    profileIndex--;\n\n                                if (profilesCount > 0)\n                                    viewModel.currentProfile(viewModel.profiles()[profileIndex]);\n                                else\n                                    viewModel.currentProfile(new Profile());\n\n                                $.Calvanex.showMessageNotify(\n                                    $.Calvanex.messageNotifyType.success,\n                                    response.message\n                                );\n                            } else {\n                                $.Calvanex.showMessageNotify(\n                                    $.Calvanex.messageNotifyType.error,\n                                    response.message\n                                );\n                            }\n                        }).fail(function (error) {\n                            $.Calvanex.showMessageNotify(\n                                $.Calvanex.messageNotifyType.error,\n                                error\n                            );\n                        });\n                    });\n                }\n\n                viewModel.renderCoursesView = function (items) {\n                    var coursesView = $(\"#scrolling-courses-view\")[0];\n                    if (coursesView) {\n                        var selectedCourses = extractSelectedCoursesWithPath(items);\n                        coursesView.items = selectedCourses;\n                    }\n                }\n\n                function extractSelectedCoursesWithPath(courses) {\n                    var coursesMap = new Map();\n                    var result = [];\n                    var uniqueIds = new Set();\n\n                    function buildMap(nodes) {\n                        for (var i = 0; i < nodes.length; i++) {\n                            var node = nodes[i];\n                            if (!coursesMap.has(node.id))\n                                coursesMap.set(node.id, node);\n                            if (node.children && node.children.length)\n                                buildMap(node.children);\n                        }\n                    }\n\n                    function getFullPath(node) {\n                        var path = [];\n                        var current = node;\n                        while (current && current.parent) {\n                            var parent = coursesMap.get(current.parent);\n                            if (parent) {\n                                path.unshift(parent.name);\n                                current = parent;\n                            } else\n                                break;\n                        }\n                        return path;\n                    }\n\n                    function findSelected(nodes) {\n                        for (var i = 0; i < nodes.length; i++) {\n                            var node = nodes[i];\n                            if (node.selected === true) {\n                                var id = node.uniqueId || node.id;\n                                if (!uniqueIds.has(id)) {\n                                    uniqueIds.add(id);\n                                    var path = getFullPath(node);\n                                    result.push({\n                                        id: id,\n                                        name: node.name,\n                                        tooltipItems: path.length > 0 ? path : undefined\n                                    });\n                                }\n                            }\n                            if (node.children && node.children.length)\n                                findSelected(node.children);\n                        }\n                    }\n\n                    buildMap(courses);\n                    findSelected(courses);\n\n                    return result;\n                }\n\n                $(\".toggle-content div.header\").on(\'click\', function (e) {\n                    toggleContent(e);\n                });\n\n                var examSetting = $(\"#exam-setting-name\");\n\n                examSetting.combobox({\n                    alternativeView: true,\n                    source: function (request, response) {\n                        $.post(\'");
            // Url.Action with only an action name resolves against the current request's
            // controller. The combobox posts { filter: term } there. When typed text matches no
            // item, its change handler puts back the current profile's ExamSettings.
            @__output.Write(this.Url.Action("GetExamSettings"));
            // onLeave copies a tab's selection into currentEditProfile only when that tab has been
            // loaded, as tracked by the activated flags that the get* loaders set. Tab indexes map
            // as 1 courses, 2 exam areas, 3 companies, 4 groups, 5 appointments, 6 additional
            // events and 7 tags. The maximize handlers save the list heights before enlarging a
            // dialog and restore them on unmaximize. The document click handler closes the
            // settings menu and resets its pending choices when a click lands outside it.
            @__output.Write(@"', { filter: request.term }, response);
                    },
                    change: function (event, selected) {
                        if (selected.item != null)
                            $(""#exam-setting-name"").val(selected.item.label);
                        else {
                            if ($(event.currentTarget).val() != '')
                                $(""#exam-setting-name"").val(viewModel.currentProfile().ExamSettings())
                        }
                    }
                });
            });

            $("".tab"").on(""onLeave"", function () {
                var index = this.dataset.index;
                var currentEditProfile = viewModel.currentEditProfile();
                switch (index) {
                    case ""1"":
                        if (viewModel.profileTabs.activatedCourses) {
                            var selected = $(""#scrolling-courses"")[0].selectedNodes;
                            currentEditProfile.Courses = mapUniqueIdToArrayFromObject(selected);
                        }
                        break;
                    case ""2"":
                        if (viewModel.profileTabs.activatedExamAreas) {
                            currentEditProfile.ExamAreas = $(""#scrolling-examareas"")[0].selectedNodes;
                        }
                        break;
                    case ""3"":
                        if (viewModel.profileTabs.activatedCompanies) {
                            currentEditProfile.Companies = $(""#scrolling-companies"")[0].selectedNodes;
                        }
                        break;
                    case ""4"":
                        if (viewModel.profileTabs.activatedGroups) {
                            currentEditProfile.Groups = $(""#scrolling-groups"")[0].selectedNodes;
                        }
                        break;
                    case ""5"":
                        if (viewModel.profileTabs.activatedAppointments) {
                            currentEditProfile.Appointments = $(""#scrolling-appointments"")[0].selectedNodes;
                        }
                        break;
                    case ""6"":
                        if (viewModel.profileTabs.activatedAdditionalEvents) {
                            currentEditProfile.AdditionalEvents = $(""#scrolling-additional-events"")[0].selectedNodes;
                        }
                        break;
                    case ""7"":
                        if (viewModel.profileTabs.activatedTags) {
                            currentEditProfile.Tags = $(""#scrolling-tags"")[0].selectedNodes;
                        }
                        break;
                    default:
                        break;
                }
            });

            $('#profile-dialog').on(""dialogMaximized"", function (event, dialog) {
                dialog.uiDialog.css({ 'top': '0', 'bottom': '0', 'border-radius': '0px' });
                dialog.element.height('calc(100% - 115px)');
            });

            $('#profile-dialog').on(""dialogUnmaximized"", function (event, dialog) {
                dialog.uiDialog.css({ 'border-radius': '8px' });
            });

            var scrolling_profiles_template_height = $('#scrolling-profiles-template')[0].height;
            $('#profile-template-dialog').on(""dialogMaximized"", function (event, dialog) {
                dialog.uiDialog.css({ 'top': '0', 'bottom': '0', 'border-radius': '0px' });
                scrolling_profiles_template_height = $('#scrolling-profiles-template')[0].height;
                dialog.element.height('calc(100% - 115px)');
            });

            $('#profile-template-dialog').on(""dialogUnmaximized"", function (event, dialog) {
                dialog.uiDialog.css({ 'border-radius': '8px' });
                $('#scrolling-profiles-template')[0].height = scrolling_profiles_template_height;
            });

            var scrolling_course_list_height = $('#scrolling-course-list')[0].height;
            var scrolling_profile_list_height = $('#scrolling-profile-list')[0].height;
            $('#course-list-dialog').on(""dialogMaximized"", function (event, dialog) {
                dialog.uiDialog.css({ 'top': '0', 'bottom': '0', 'border-radius': '0px' });
                scrolling_course_list_height = $('#scrolling-course-list')[0].height;
                scrolling_profile_list_height = $('#scrolling-profile-list')[0].height;
                dialog.element.height('calc(100% - 115px)');
            });

            $('#course-list-dialog').on(""dialogUnmaximized"", function (event, dialog) {
                dialog.uiDialog.css({ 'border-radius': '8px' });
                $('#scrolling-course-list')[0].height = scrolling_course_list_height;
                $('#scrolling-profile-list')[0].height = scrolling_profile_list_height;
            });
        });

        var contextMenuCreate = $(""#context-menu-create"");
        // profile-settings-menu
        var settingsMenu = $('#profile-menu-settings');
        var settingsMenuBtn = $('#profile-menu-settings-button__icon');

        settingsMenuBtn.on('click', function (e) {
            e.stopPropagation();
            toogleProfileSettingsMenu();
        });

        $('#profile-menu-settings .menu-close-icon').on('click', function (e) {
            settingsMenu.removeClass('show');
            viewModel.resetEditVisibilitySettings();
        });

        document.addEventListener('click', function (e) {
            if (!$.contains(settingsMenu[0], e.target) && e.target !== settingsMenuBtn[0]) {
                settingsMenu.removeClass('show');
                viewModel.resetEditVisibilitySettings();
            } else if ($(e.target).hasClass('profile-menu-settings__save-button') || $(e.target).hasClass('profile-menu-settings__reset-button')) {
                settingsMenu.removeClass('show');
            }

            if (!$.contains(contextMenuCreate[0], e.target) && e.target !== contextMenuCreate[0]) {
                if (contextMenuCreate.hasClass('block-expanded'))
                    contextMenuCreate.removeClass('block-expanded').addClass('block-collapsed');
            }
        });

        function toogleProfileSettingsMenu() {
            settingsMenu.toggleClass('show');
        }

        function toggleContent(e) {
            var header = $(e.currentTarget);
            var content = $(header).next();
            var icon = header.find(""i.show-content-icon"");

            if (icon.hasClass(""content-closed"")) {
                icon.removeClass(""content-closed"");
                content.removeClass(""hide-content"");
            } else {
                icon.addClass(""content-closed"");
                content.addClass(""hide-content"");
            }
        }

        function getCourses() {
            if (!viewModel.isDefaultNode() && viewModel.currentEditProfile().IsGlobal())
                return;

            var items;
            var select = function () {
                var courses = viewModel.currentEditProfile().Courses;
                
                    for (var i = 0; i < items.length; i++) {
                        if (courses.indexOf(items[i].uniqueId) >= 0) {
                            items[i].selected = true;
                        } else {
                            items[i].selected = false;
                        }
                    }

                
                viewModel.profileTabs.activatedCourses = true;
                $('#scrolling-courses')[0].raw = items.map(item => ({ ...item, value: { uniqueId: item.uniqueId, hasTickets: item.hasTickets }}));
            };

            if (viewModel.AllCourses().length > 0) {
                items = viewModel.AllCourses();
                select();
            }
            else {
                $.post('/Admin/ManageProfile/GetCourse', function (nodes) {
                    viewModel.AllCourses(nodes);
                    items = nodes;
                    select();
                });
            }
        }

        function getExamAreas() {
            setTimeout(function () {
                var items = [];
                if (viewModel.currentEditProfile().AreaAutoFill()) {
                    viewModel.fillAreaAutoFill();
                    items = mapExamAreasToScrollingItems(viewModel.AutoFillMaterialAreas);
                    for (var i = 0; i < items.length; i++) {
                        items[i].selected = true;
                        items[i].enabled = false;
                    }

                } else {
                    items = mapExamAreasToScrollingItems(viewModel.AllExamAreas());
                    var selected = viewModel.currentEditProfile().ExamAreas;
                    if (selected && selected.length > 0) {
                        for (var j = 0; j < items.length; j++) {
                            for (var k = 0; k < selected.length; k++) {
                                if (items[j].id === selected[k].id) {
                                    items[j].selected = true;
                                    break;
                                }
                            }
                        }
                    }
                }

                viewModel.profileTabs.activatedExamAreas = true;
                $(""#scrolling-examareas"")[0].raw = items;
            }, 10);
        }

        function getAdditionalEvents() {
            setTimeout(function () {

                var items;

                var select = function () {
                    var selected = viewModel.currentEditProfile().AdditionalEvents;
                    if (selected && selected.length > 0) {
                        for (var i = 0; i < items.length; i++) {
                            for (var j = 0; j < selected.length; j++) {
                                if (items[i].name === selected[j].value) {
                                    items[i].selected = true;
                                    break;
                                }
                            }
                        }
                    }
                    viewModel.profileTabs.activatedAdditionalEvents = true;
                    $(""#scrolling-additional-events"")[0].raw = items;
                };

                if (viewModel.AllAdditionalEvents().length > 0) {
                    items = viewModel.AllAdditionalEvents();
                    select();
                }
                else {
                    $.post('");
            // Action URL for additional events, resolved against the current controller. The
            // response goes through mapToScrollingItems and is cached in AllAdditionalEvents, so
            // reopening the tab before the dialog closes reuses the cache instead of posting
            // again.
            @__output.Write(this.Url.Action("GetAdditionalEvents"));
            // getTags follows the same pattern as getAdditionalEvents: an item counts as selected
            // when its name exactly equals a selected entry's value, and the first match ends the
            // inner loop for that item.
            @__output.Write("', function (json) {\n                        items = mapToScrollingItems(json, getNameByValue);\n                        viewModel.AllAdditionalEvents(items);\n                        select();\n                    });\n                }\n            }, 10);\n        }\n\n        function getTags() {\n            setTimeout(function () {\n\n                var items;\n\n                var select = function () {\n                    var selected = viewModel.currentEditProfile().Tags;\n                    if (selected && selected.length > 0) {\n                        for (var i = 0; i < items.length; i++) {\n                            for (var j = 0; j < selected.length; j++) {\n                                if (items[i].name === selected[j].value) {\n                                    items[i].selected = true;\n                                    break;\n                                }\n                            }\n                        }\n                    }\n                    viewModel.profileTabs.activatedTags = true;\n                    $(\"#scrolling-tags\")[0].raw = items;\n                };\n\n                if (viewModel.AllTags().length > 0) {\n                    items = viewModel.AllTags();\n                    select();\n                }\n                else {\n                    $.post('");
            // Tags endpoint, resolved from the current controller like the additional events URL.
            @__output.Write(this.Url.Action("GetTags"));
            // getCompanies compares names without regard to case and skips entries that lack a
            // name or a value, so 'North' and 'north' match. Its request sends the edited
            // profile's Id as ProfileId.
            @__output.Write("', function (json) {\n                        items = mapToScrollingItems(json, getNameByValue);\n                        viewModel.AllTags(items);\n                        select();\n                    });\n                }\n            }, 10);\n        }\n\n        function getCompanies() {\n            setTimeout(function () {\n\n                var items;\n\n                var select = function () {\n                    var selected = viewModel.currentEditProfile().Companies;\n                    if (selected && selected.length > 0) {\n                        for (var i = 0; i < items.length; i++) {\n                            for (var j = 0; j < selected.length; j++) {\n                                if (items[i]?.name && selected[j]?.value && items[i].name.toLowerCase() === selected[j].value.toLowerCase()) {\n                                    items[i].selected = true;\n                                    break;\n                                }\n                            }\n                        }\n                    }\n                    viewModel.profileTabs.activatedCompanies = true;\n                    $(\"#scrolling-companies\")[0].raw = items;\n                };\n\n                if (viewModel.AllCompanies().length > 0) {\n                    items = viewModel.AllCompanies();\n                    select();\n                }\n                else {\n                    var data = { ProfileId: viewModel.currentEditProfile().Id }\n                    $.post('");
            // Companies endpoint of the current controller; the request body carries { ProfileId
            // }.
            @__output.Write(this.Url.Action("GetCompanies"));
            // getGroups matches items by id and posts the #current-profile-id value as id.
            // getAppointments first gives each selected id a single 'a#' prefix before comparing
            // it with item ids: 'a#15' becomes '15' and then 'a#15', and '15' becomes 'a#15'. Its
            // setTimeout passes no delay, so the callback runs on the next turn of the event loop.
            @__output.Write("', data, function (json) {\n                        items = mapToScrollingItems(json, getNameByValue);\n                        viewModel.AllCompanies(items);\n                        select();\n                    });\n                }\n            }, 10);\n        }\n\n        function getGroups() {\n            setTimeout(function () {\n                var items;\n\n                var select = function () {\n                    var selected = viewModel.currentEditProfile().Groups;\n                    if (selected && selected.length > 0) {\n                        for (var i = 0; i < items.length; i++) {\n                            for (var j = 0; j < selected.length; j++) {\n                                if (items[i].id === selected[j].id) {\n                                    items[i].selected = true;\n                                    break;\n                                }\n                            }\n                        }\n                    }\n                    viewModel.profileTabs.activatedGroups = true;\n                    $(\"#scrolling-groups\")[0].raw = items;\n                };\n\n                if (viewModel.AllGroups().length > 0) {\n                    items = viewModel.AllGroups();\n                    select();\n                }\n                else {\n                    var params = {\n                        id: $('#current-profile-id').val()\n                    };\n                    $.post('/Admin/GroupsTreeData/GetScrollGroupsAvailableForProfile', params, function (groups) {\n                        viewModel.AllGroups(groups);\n                        items = groups;\n                        select();\n                    });\n                }\n            }, 10);\n        }\n\n        function getAppointments() {\n            setTimeout(function () {\n\n                var items;\n\n                var select = function () {\n                    var selected = viewModel.currentEditProfile().Appointments;\n                    if (selected && selected.length > 0) {\n                        var ids = [];\n                        for (var k = 0; k < selected.length; k++) {\n                            ids.push(\"a#\" + selected[k].id.replace(\"a#\", \"\"));\n                        }\n\n                        for (var i = 0; i < items.length; i++) {\n                            for (var j = 0; j < ids.length; j++) {\n                                if (items[i].id === ids[j]) {\n                                    items[i].selected = true;\n                                    break;\n                                }\n                            }\n                        }\n                    }\n                    viewModel.profileTabs.activatedAppointments = true;\n                    $(\"#scrolling-appointments\")[0].raw = items;\n                };\n\n                if (viewModel.AllAppointments().length > 0) {\n                    items = viewModel.AllAppointments();\n                    select();\n                }\n                else {\n                    var params = {\n                        profileId: $('#current-profile-id').val()\n                    };\n                    $.post('/Admin/GroupsTreeData/GetScrollAppointmentsAvailableForProfile', params, function (appointments) {\n                        viewModel.AllAppointments(appointments);\n                        items = appointments;\n                        select();\n                    });\n                }\n            });\n        }\n\n        function getData() {\n            return {\n                'examAreasWithMaterialIds': ");
            // ExamAreasWithMaterialIds is written verbatim into the object literal, so its text
            // must already be a valid script expression, such as a JSON array.
            @__output.Write(this.Model.ExamAreasWithMaterialIds);
            @__output.Write(",\n                'profiles': extractDataFromServer(");
            // Profiles is written verbatim as the argument of extractDataFromServer, so its text
            // must be a valid script expression.
            @__output.Write(this.Model.Profiles);
            @__output.Write("),\n                'profileId': extractDataFromServer(");
            // selectCurrentProfile later compares this value with each profile's Id using ===. The
            // result of extractDataFromServer must therefore have the same type as those Ids;
            // otherwise no profile matches and the first one is selected.
            @__output.Write(this.Model.ProfileId);
            @__output.Write("),\n                'AllCompanies': ");
            // AllCompanies, AllTags, AllExamAreas and AllAdditionalEvents are also emitted raw
            // into the literal and reach ProfileViewModel through data.
            @__output.Write(this.Model.AllCompanies);
            @__output.Write(",\n                'AllTags': ");
            @__output.Write(this.Model.AllTags);
            @__output.Write(",\n                'AllExamAreas': ");
            @__output.Write(this.Model.AllExamAreas);
            @__output.Write(",\n                'AllAdditionalEvents': ");
            @__output.Write(this.Model.AllAdditionalEvents);
            @__output.Write(",\n                'urls': {\n                    'addProfile': \'");
            // URLs that name the ManageProfile controller explicitly stay correct whichever
            // controller rendered the page. getCurrentProfile and getFinalTests are resolved
            // against the current controller.
            @__output.Write(this.Url.Action("AddProfile", new { controller = "ManageProfile" }));
            @__output.Write("\',\n                    \'editProfile\': \'");
            @__output.Write(this.Url.Action("EditProfile", new { controller = "ManageProfile" }));
            @__output.Write("\',\n                    \'deleteProfile\': \'");
            // The delete handler appends '/' and the profile Id to this URL, so deleting profile
            // 42 posts to the resolved URL followed by /42.
            @__output.Write(this.Url.Action("DeleteProfile", new { controller = "ManageProfile" }));
            @__output.Write("\',\n                    \'getTree\': \'");
            @__output.Write(this.Url.Action("GetTree", new { controller = "ManageProfile" }));
            @__output.Write("\',\n                    \'getCurrentProfile\': \'");
            @__output.Write(this.Url.Action("Get"));
            @__output.Write("\',\n                    \'getFinalTests\': \'");
            @__output.Write(this.Url.Action("GetFinalTests"));
            @__output.Write(@"'
                },
                'messages': {
                    'confirmDeleteProfile': '");
            // The messages are placed in single-quoted script strings. The same delete
            // confirmation text also fills the delete modal's message attribute.
            @__output.Write(global::Calvanex.I18N.Calvanex.Profile.ConfirmationMessageToDeleteProfile);
            @__output.Write("\',\n                    \'profileValidationMessage\': \'");
            @__output.Write(PlatformShared.RequiredInvalid);
            @__output.Write("\',\n                    \'incorrectProfileName\': \'");
            @__output.Write(global::Calvanex.I18N.Calvanex.Profile.IncorrectProfileName);
            // selectCurrentProfile picks the profile whose Id strictly equals data.profileId,
            // falls back to index 0, and sets a new Profile when the list is empty. Dialog size
            // defaults to 1288 by 828 and drops to 859 wide when the window is 1280 pixels or
            // narrower; this is measured once, when the script runs. initCourseListDialog turns on
            // showSelectedCheckbox for the profile list and aligns its buttons to the end before
            // building the wizard.
            @__output.Write("\'\n                }\n            }\n        }\n\n        function selectCurrentProfile(data) {\n            var p = ko.utils.arrayFirst(viewModel.profiles(), function (e) {\n                return e.Id === data.profileId;\n            });\n            var currentProfileIndex = 0;\n            if (p) {\n                currentProfileIndex = viewModel.profiles().indexOf(p);\n            }\n\n            if (viewModel.profiles().length > 0)\n                viewModel.currentProfile(viewModel.profiles()[currentProfileIndex]);\n\n            if (!viewModel.currentProfile())\n                viewModel.currentProfile(new Profile());\n        }\n\n        function hideErrors() {\n            $(\"#profile-name-input-error\").hide();\n            $(\"#periodicity-input-error\").hide();\n            $(\"#responsible-email-input-error\").hide();\n            $(\"#exam-early-access-input-error\").hide();\n            $(\"#limit-failed-passes-input-error\").hide();\n            $(\"#days-to-reopen-input-error\").hide();\n            $(\"#learning-duration-input-error\").hide();\n            $(\"#profile-dialog input.input-border-validation-error\").removeClass(\"input-border-validation-error\");\n            $(\"#profile-dialog label.input-label-validation-error\").removeClass(\"input-label-validation-error\");\n        }\n\n        var width = 1288;\n        var height = 828;\n\n        if ($(window).width() <= 1280) {\n            width = 859;\n            height = 828;\n        }\n\n        function initCourseListDialog() {\n            $(\'#scrolling-profile-list\')[0].showSelectedCheckbox = true;\n            $(\'#scrolling-profile-list .buttons\').css(\'justify-content\', \'end\');\n\n            $(\'#course-list-dialog\').olimpdialog({\n                title: $.i18n.t(\"Calvanex.Profile.I18N:CreateByCourse\"),\n                draggable: false,\n                autoOpen: false,\n                alternativeView: true,\n                modal: true,\n                dialogClass: \"profile-by-course-dialog\",\n                width: width,\n                height: height,\n                canMaximize: true,\n                buttons: {\n                    \"");
            // The button key and its text both use the localized Next string, so the key changes
            // with the UI language.
            @__output.Write(PlatformShared.Next);
            @__output.Write("\": {\n                        text: \"");
            @__output.Write(PlatformShared.Next);
            // Next maps the checked course nodes through mapUniqueIdToArray and stays on step one
            // when none are chosen. Otherwise it hides tab1, shows tab2, swaps Next and Cancel for
            // Save and Back, and sets resizeViewport on the profile list once that list is
            // visible.
            @__output.Write("\",\n                        id: \"next-by-course\",\n                        click: function () {\n                            var selected = $(\"#scrolling-course-list\")[0].selectedNodes;\n                            var courses = mapUniqueIdToArray(selected, true);\n\n                            if (courses.length == 0)\n                                return;\n\n                            $(\'#course-list-dialog div.tab1\').hide();\n                            $(\'#course-list-dialog div.tab2\').show();\n                            $(\'#next-by-course\').hide();\n                            $(\'#generate-by-course\').show();\n                            $(\'#cancel-by-course\').hide();\n                            $(\'#back-by-course\').show();\n\n                            $(\'#scrolling-profile-list\')[0].resizeViewport = true;\n                        }\n                    },\n                    \"");
            @__output.Write(PlatformShared.Save);
            // Save needs at least one profile chosen on step two. It then re-reads the chosen
            // courses, formats the confirmation text and opens the create modal. With 3 courses,
            // {0} becomes 3 and getSuffix(3) supplies the profileGenitive text.
            @__output.Write("\": {\n                        click: function () {\n                            var selectedProfile = $(\"#scrolling-profile-list\")[0].selectedNodes;\n                            if (selectedProfile.length == 0)\n                                return;\n\n                            var selected = $(\"#scrolling-course-list\")[0].selectedNodes;\n                            var courses = mapUniqueIdToArray(selected, true);\n                            var modalWrapper = $(\'#modalCreateConfirmWrapper\');\n                            var suffix = getSuffix(courses.length);\n                            var message = \'");
            // The resource text sits in a single-quoted script string and is formatted with
            // regular expressions that replace the first {0} and the first {1}.
            @__output.Write(global::Calvanex.I18N.Calvanex.Profile.ConfirmProfileCreation);
            // Calling off('confirm') before on('confirm') replaces the previous handler, so one
            // confirmation sends one request even after several Save clicks. Course ids are joined
            // with '#-#', so ids a and b become 'a#-#b'. ProfileId is the id of the first selected
            // profile.
            @__output.Write("\'.replace(/\\{0\\}/, courses.length).replace(/\\{1\\}/, suffix);\n\n                            modalWrapper.attr(\"optional-message\", message);\n                            modalWrapper.off(\'confirm\').on(\'confirm\', function (e) {\n                                var data = { CoursesIds: courses.join(\'#-#\'), ProfileId: selectedProfile[0].id };\n                                $.post(\'");
            // GenerateByCourse is resolved against the current controller; it receives CoursesIds
            // and ProfileId.
            @__output.Write(this.Url.Action("GenerateByCourse"));
            // On success with profiles, the handler maps them, merges them in bulk, reapplies the
            // current search, selects the first and scrolls to it by name. An ErrorMessage
            // alongside Success shows an error notice; otherwise Message is shown as a success
            // notice, and a false Success shows nothing. The modal opens only when it is found and
            // not already open, and the wizard closes at once, before the user confirms.
            @__output.Write("\', data, function (result) {\n                                    if (result.Success === true && result.Profiles.length > 0) {\n                                        var profiles = viewModel.MapFromServerData(result.Profiles);\n                                        viewModel.updateProfilesBulk(profiles());\n                                        viewModel.searchProfilesRepeat();\n                                        viewModel.selectProfile(profiles()[0]);\n                                        scrollToProfile(result.Profiles[0].Name);\n                                    }\n\n                                    if (result.Success === true && !!result.ErrorMessage) {\n                                        $.Calvanex.showMessageNotify(\n                                            $.Calvanex.messageNotifyType.error,\n                                            result.ErrorMessage\n                                        );\n                                    } else if (result.Success === true && !result.ErrorMessage) {\n                                        $.Calvanex.showMessageNotify(\n                                            $.Calvanex.messageNotifyType.success,\n                                            result.Message\n                                        );\n                                    }\n                                });\n                            });\n\n                            var modal = window.calvanexModalService._modals()\n                                .find(function (modal) { return modal._id() === \"modalCreateConfirm\" })\n                            if (modal && !modal._isOpen())\n                                window.calvanexModalService.open(\"modalCreateConfirm\");\n\n                            $(this).olimpdialog(\"close\");\n                        },\n                        text: \"");
            @__output.Write(PlatformShared.Save);
            @__output.Write("\",\n                        id: \"generate-by-course\"\n                    },\n                    \"");
            @__output.Write(global::Calvanex.I18N.Calvanex.Shared.CancelBtn);
            @__output.Write("\": {\n                        text: \"");
            @__output.Write(global::Calvanex.I18N.Calvanex.Shared.CancelBtn);
            // Cancel only closes the wizard; the selections stay in the scrolls until onOpen
            // reloads them.
            @__output.Write("\",\n                        click: function () {\n                            $(this).olimpdialog(\"close\");\n                        },\n                        class: \"button-color-white\",\n                        id: \"cancel-by-course\"\n                    },\n                    \"");
            @__output.Write(PlatformShared.Back);
            @__output.Write("\": {\n                        text: \"");
            @__output.Write(PlatformShared.Back);
            // Back restores the step-one layout, the same layout onOpen sets each time the wizard
            // opens. onOpen reloads both lists, gives each course a value equal to its uniqueId,
            // and sets heights 564 and 591, also stored as origHeight. getSuffix reads the last
            // two digits: 1 and 21 give profileNominative, 2 to 4 and 22 give profileGenitive, and
            // 0, 5 to 20 and 25 give profileGenitiveMultiple.
            @__output.Write("\",\n                        click: function () {\n                            $(\'#course-list-dialog div.tab1\').show();\n                            $(\'#course-list-dialog div.tab2\').hide();\n                            $(\'#next-by-course\').show();\n                            $(\'#generate-by-course\').hide();\n                            $(\'#cancel-by-course\').show();\n                            $(\'#back-by-course\').hide();\n                        },\n                        class: \"button-color-white\",\n                        id: \"back-by-course\"\n                    },\n                },\n                onOpen: function (event) {\n                    $(\'#course-list-dialog div.tab1\').show();\n                    $(\'#course-list-dialog div.tab2\').hide();\n                    $(\'#next-by-course\').show();\n                    $(\'#generate-by-course\').hide();\n                    $(\'#cancel-by-course\').show();\n                    $(\'#back-by-course\').hide();\n\n                    $.post(\'/Admin/ManageProfile/GetCourse\', function (items) {\n                        $(\"#scrolling-course-list\")[0].raw = items.map(item => ({ ...item, value: item.uniqueId }));\n                    });\n\n                    $.post(\'/Admin/GroupsTreeData/GetScrollProfilesAvailibleForCurrentSystemUserForTemplate\', function (items) {\n                        $(\"#scrolling-profile-list\")[0].raw = items;\n                    });\n\n                    $(\'#scrolling-course-list\')[0].height = 564;\n                    $(\'#scrolling-profile-list\')[0].height = 591;\n                    $(\'#scrolling-course-list\').data(\"origHeight\", 564);\n                    $(\'#scrolling-profile-list\').data(\"origHeight\", 591);\n                }\n            });\n        }\n\n        function getSuffix(count) {\n            var suffix = $.i18n.t(\'profileNominative\');\n            var last2Digits = count % 100;\n            if (last2Digits > 4 && last2Digits < 21) {\n                suffix = $.i18n.t(\'profileGenitiveMultiple\');\n            }\n            else {\n                var lastDigit = count % 10;\n\n                if (lastDigit > 1 && lastDigit < 5) {\n                    suffix = $.i18n.t(\'profileGenitive\');\n                }\n\n                if (lastDigit > 4 || lastDigit == 0) {\n                    suffix = $.i18n.t(\'profileGenitiveMultiple\');\n                }\n            }\n\n            return suffix;\n        }\n\n        function initProfileTemplateDialog() {\n            var isErrorLoadTemplateFile = false;\n            var errorMessageLoadTemplateFile = \'\';\n\n            $(\'#profile-template-dialog\').olimpdialog({\n                title: $.i18n.t(\"Calvanex.Profile.I18N:CreateByTemplate\"),\n                draggable: false,\n                autoOpen: false,\n                alternativeView: true,\n                modal: true,\n                dialogClass: \"profile-by-template-dialog\",\n                width: width,\n                height: height,\n                canMaximize: true,\n                buttons: {\n                    \"");
            @__output.Write(PlatformShared.Save);
            // Template Save refuses to continue when the last template load reported an error, and
            // shows that message again. Otherwise it collects the names of the checked templates,
            // stops when there are none, and formats the create confirmation the same way as the
            // course wizard.
            @__output.Write(@""": function () {

                        if (isErrorLoadTemplateFile) {
                            $.Calvanex.showMessageNotify(
                                $.Calvanex.messageNotifyType.error,
                                errorMessageLoadTemplateFile
                            );
                            return;
                        }

                        var items = $(""#scrolling-profiles-template"")[0].selectedNodes;
                        var names = [];
                        if (items) {
                            for (var i = 0; i < items.length; i++) {
                                names.push(items[i].name);
                            }
                        }

                        if (names.length == 0)
                            return;

                        var modalWrapper = $('#modalCreateConfirmWrapper');
                        var suffix = getSuffix(names.length);
                        var message = '");
            @__output.Write(global::Calvanex.I18N.Calvanex.Profile.ConfirmProfileCreation);
            // Template names are joined with '#-#' into templateNames, so names x and y are sent
            // as 'x#-#y'; as in the course wizard, off('confirm') keeps a single handler.
            @__output.Write("\'.replace(/\\{0\\}/, names.length).replace(/\\{1\\}/, suffix);\n\n                        modalWrapper.attr(\"optional-message\", message);\n                        modalWrapper.off(\'confirm\').on(\'confirm\', function (e) {\n                            var data = { templateNames: names.join(\'#-#\') };\n\n                            $.post(\'");
            // GenerateByTemplate is resolved against the current controller.
            @__output.Write(this.Url.Action("GenerateByTemplate"));
            // Result handling follows the course wizard, except that errors arrive as an
            // ErrorMessages array, which is shown as an error notice when it is non-empty.
            @__output.Write("', data, function (result) {\n                                if (result.Success === true && result.Profiles.length > 0) {\n                                    var profiles = viewModel.MapFromServerData(result.Profiles);\n                                    viewModel.updateProfilesBulk(profiles());\n                                    viewModel.searchProfilesRepeat();\n                                    viewModel.selectProfile(profiles()[0]);\n                                    scrollToProfile(result.Profiles[0].Name);\n                                }\n\n                                if (result.Success === true && result.ErrorMessages && result.ErrorMessages.length > 0) {\n                                    $.Calvanex.showMessageNotify(\n                                        $.Calvanex.messageNotifyType.error,\n                                        result.ErrorMessages\n                                    );\n                                } else if (result.Success === true && !result.ErrorMessage) {\n                                    $.Calvanex.showMessageNotify(\n                                        $.Calvanex.messageNotifyType.success,\n                                        result.Message\n                                    );\n                                }\n                            });\n                        });\n\n                        var modal = window.calvanexModalService._modals()\n                            .find(function (modal) { return modal._id() === \"modalCreateConfirm\" })\n                        if (modal && !modal._isOpen())\n                            window.calvanexModalService.open(\"modalCreateConfirm\");\n\n                        $(this).olimpdialog(\"close\");\n                    },\n                    \"");
            @__output.Write(global::Calvanex.I18N.Calvanex.Shared.CancelBtn);
            @__output.Write("\": {\n                        text: \"");
            @__output.Write(global::Calvanex.I18N.Calvanex.Shared.CancelBtn);
            // onOpen clears the error state first, so a failed load from an earlier open does not
            // block Save. A response with ErrorMessage sets the flag and shows the message;
            // otherwise handleProfileDataForVirtualScroll moves each status.text into value and
            // links children by id. If item 7 lists child 9, both that child entry and item 9 get
            // parent 7, unless item 9 already had a parent. handleTagsCreateRequest ignores events
            // without a name.
            @__output.Write("\",\n                        click: function () {\n                            $(this).olimpdialog(\"close\");\n                        },\n                        class: \"button-color-white\"\n                    },\n                },\n                onOpen: function (event) {\n                    isErrorLoadTemplateFile = false;\n                    errorMessageLoadTemplateFile = \'\';\n                    $.post(\'/Admin/GroupsTreeData/GetProfileTemplates\', function (json) {\n                        if (json.ErrorMessage) {\n                            isErrorLoadTemplateFile = true;\n                            errorMessageLoadTemplateFile = json.ErrorMessage;\n                            $.Calvanex.showMessageNotify(\n                                $.Calvanex.messageNotifyType.error,\n                                json.ErrorMessage\n                            );\n                        }\n                        else {\n                            $(\"#scrolling-profiles-template\")[0].raw = handleProfileDataForVirtualScroll(json);\n                        }\n                    });\n\n                    var height = 610;\n                    $('#scrolling-profiles-template')[0].height = height;\n                    $('#scrolling-profiles-template').data(\"origHeight\", height);\n                }\n            });\n        }\n\n        function handleProfileDataForVirtualScroll(data) {\n            if (!data || !Array.isArray(data)) return data;\n\n            const itemMap = new Map(data.map(item => [item.id, item]));\n\n            data.forEach(item => {\n                if (item.status) {\n                    item.value = item.status.text;\n                    delete item.status;\n                }\n\n                if (item.children?.length) {\n                    item.children.forEach(child => {\n                        const childItem = itemMap.get(child.id);\n                        if (childItem && !childItem.parent) {\n                            childItem.parent = item.id;\n                            if (childItem.status) {\n                                childItem.value = childItem.status.text;\n                                delete childItem.status;\n                            }\n                        }\n                        child.parent = item.id;\n                    });\n                }\n            });\n\n            return data;\n        }\n\n        function handleTagsCreateRequest(event) {\n            const { name } = event.detail;\n            if (!name) return;\n\n            const tagsScroll = document.getElementById('scrolling-tags');\n            tagsScroll.createItem({\n                name: name,\n                parentId: null,\n                select: true\n            });\n        }\n\n        function initProfileAddDialog() {\n            $('#profile-dialog').olimpdialog({\n                draggable: false,\n                autoOpen: false,\n                alternativeView: true,\n                dialogClass: \"profile-edit-dialog\",\n                width: width,\n                height: height,\n                modal: true,\n                canMaximize: true,\n                buttons: {\n                    \"");
            @__output.Write(PlatformShared.Save);
            // Save runs viewModel.save(), clears earlier error markers with hideErrors, and then
            // shows each entry of validationErrors. Each key is an element id: its span receives
            // the message, and the nearest preceding input sibling is marked through
            // InputValidationError. A key profile-name-input-error, for example, puts its text in
            // #profile-name-input-error>span.
            @__output.Write(@""": function () {
                        viewModel.save();
                        hideErrors();

                        if (viewModel.validationErrors != null) {
                            var errorsKeys = Object.keys(viewModel.validationErrors);
                            if (errorsKeys.length !== 0) {
                                errorsKeys.forEach(function (key) {
                                    $(""#"" + key + "">span"").text(viewModel.validationErrors[key]);
                                    var errorElement = $(""#"" + key + """");
                                    var inputElement = $(""#"" + key + """").prevAll(""input"").first();
                                    $.Calvanex.InputValidationError({
                                        inputElement: inputElement,
                                        errorElement: errorElement,
                                        classForLabelInputElement: 'input-label-validation-error',
                                        classForInputElement: 'input-border-validation-error'
                                    });
                                });
                            }
                        }
                    },
                    """);
            @__output.Write(global::Calvanex.I18N.Calvanex.Shared.CancelBtn);
            @__output.Write("\": {\n                        text: \"");
            @__output.Write(global::Calvanex.I18N.Calvanex.Shared.CancelBtn);
            // onOpen hides tabs 1, 2 and 6 when editing is disabled and shows every tab otherwise,
            // resizes the tab scrolls and attaches the selectedChange and createItemRequest
            // listeners. onClose deactivates the tabs, empties the cached lists so the next open
            // fetches fresh data, clears IsNew and makes the first tab and block active again.
            // resizeTabContentIfNeeded sets the lists to 505 and the content to 586 at widths up
            // to 1280, and sets the lists to 550 otherwise.
            @__output.Write("\",\n                        click: function () {\n                            $(this).olimpdialog(\"close\");\n                        },\n                        class: \"button-color-white\"\n                    }\n                },\n                onOpen: function (event) {\n                    hideErrors();\n\n                    if (viewModel.editingEnabled()) {\n                        $(\".tabs .tab\").show();\n                    }\n                    else {\n                        $('.tabs .tab[data-index=\"1\"]').hide();\n                        $('.tabs .tab[data-index=\"2\"]').hide();\n                        $('.tabs .tab[data-index=\"6\"]').hide();\n                    }\n\n                    event.element.css(\"overflow\", \"unset\");\n\n                    resizeTabContentIfNeeded();\n\n                    const coursesVirtualScroll = document.getElementById(\"scrolling-courses\");\n                    coursesVirtualScroll.addEventListener('selectedChange', (e) => {\n                        viewModel.currentEditProfile().Courses = mapUniqueIdToArrayFromObject(e.detail);\n                    });\n\n\n                    const tagsVirtualScroll = document.getElementById('scrolling-tags');\n                    tagsVirtualScroll.addEventListener('createItemRequest', (event) => {\n                        tagsVirtualScroll.externalCreateItemFromSearch();\n                    });\n\n                    const eventsVirtualScroll = document.getElementById('scrolling-additional-events');\n                    eventsVirtualScroll.addEventListener('createItemRequest', (event) => {\n                        eventsVirtualScroll.externalCreateItemFromSearch();\n                    });\n\n                    const companiesVirtualScroll = document.getElementById('scrolling-companies');\n                    companiesVirtualScroll.addEventListener('createItemRequest', (event) => {\n                        companiesVirtualScroll.externalCreateItemFromSearch();\n                    });\n                },\n                onClose: function (event) {\n                    viewModel.deactivateProfileTabs();\n                    viewModel.AllCourses([]);\n                    viewModel.AllGroups([]);\n                    viewModel.AllAppointments([]);\n                    viewModel.AllCompanies([]);\n                    viewModel.AllAdditionalEvents([]);\n                    viewModel.AllTags([]);\n\n                    if (viewModel.currentEditProfile().IsNew)\n                        viewModel.currentEditProfile().IsNew(false);\n\n                    var tabs = $('ul.tabs .tab');\n                    var blocks = $('.tabs-content .tab-block');\n\n                    for (var i = 0; i < tabs.length; i++) {\n                        $(tabs[i]).removeClass('active');\n                    }\n\n                    for (var i = 0; i < blocks.length; i++) {\n                        $(blocks[i]).removeClass('show');\n                    }\n\n                    $(tabs[0]).addClass('active');\n                    $(blocks[0]).addClass('show');\n                }\n            });\n        }\n\n        function resizeTabContentIfNeeded() {\n            if ($(window).width() <= 1280) {\n                let tabContentHeight = 505;\n                $('.tab-block__content').height(586);\n                $('#scrolling-courses')[0].height = tabContentHeight;\n                $('#scrolling-examareas')[0].height = tabContentHeight;\n                $('#scrolling-companies')[0].height = tabContentHeight;\n                $('#scrolling-groups')[0].height = tabContentHeight;\n                $('#scrolling-appointments')[0].height = tabContentHeight;\n                $('#scrolling-additional-events')[0].height = tabContentHeight;\n                $('#scrolling-tags')[0].height = tabContentHeight;\n            }\n            else {\n                $('#scrolling-courses')[0].height = 550;\n                $('#scrolling-examareas')[0].height = 550;\n                $('#scrolling-companies')[0].height = 550;\n                $('#scrolling-groups')[0].height = 550;\n                $('#scrolling-appointments')[0].height = 550;\n                $('#scrolling-additional-events')[0].height = 550;\n                $('#scrolling-tags')[0].height = 550;\n            }\n        }\n\n        ");
            // TabsHelper.InitTabsScript is called here, between the script functions; this method
            // does not write anything it returns.
            global::Calvanex.UI.LearningCenter.Helpers.TabsHelper.InitTabsScript(this.Html);
            // showTooltipForEditForm compares the measured text width with the input's client
            // width minus padding. showTooltipMultiLine splits the value on ';' and lists the
            // parts when there are two or more. getFullTextWidth measures the text in a hidden
            // nowrap span that uses the element's font. setDialogSize gives min(990, 860) = 860
            // wide for innerWidth 1000 and 1288 from 1328 up; innerHeight 900 gives 768, and above
            // 1024 gives 828.
            @__output.Write("\n\n        function hideTooltip(element) {\n            $(element).next().css({ \"visibility\": \"hidden\" });\n        }\n\n        function showTooltip(element) {\n            const text = element.textContent || element.innerText;\n            const textWidth = getFullTextWidth(element, text);\n\n            if (!!element.firstElementChild && textWidth > element.firstElementChild.offsetWidth)\n                $(element).next().css({ \"visibility\": \"visible\" });\n        }\n\n        function getTooltipElement(element, parentId) {\n            if (parentId) {\n                return document.getElementById(parentId);\n            }\n            return element ? $(element).next()[0] : null;\n        }\n\n        function showTooltipApply(tooltip) {\n            tooltip && $(tooltip).css({ \"visibility\": \"visible\", \"opacity\": 0 })\n                .animate({ \"opacity\": 1 }, 200);\n        }\n\n        function hideTooltipForEditForm(element, parentId) {\n            var tooltip = getTooltipElement(element, parentId);\n\n            !!tooltip && $(tooltip).animate({ \"opacity\": 0 }, 200, function () {\n                $(this).css(\"visibility\", \"hidden\");\n            });\n        }\n\n        function showTooltipForEditForm(element, parentId) {\n            if (!element?.value) return;\n\n            var text = element.value;\n            var textWidth = getFullTextWidth(element, text);\n            var computedStyle = window.getComputedStyle(element);\n            var contentWidth = element.clientWidth\n                - (parseFloat(computedStyle.paddingLeft) || 0)\n                - (parseFloat(computedStyle.paddingRight) || 0);\n\n            if (textWidth > contentWidth) {\n                var tooltip = getTooltipElement(element, parentId);\n                tooltip.innerHTML = text;\n                showTooltipApply(tooltip);\n            }\n        }\n\n        function showTooltipMultiLine(element) {\n            if (!element?.value) return;\n\n            var tooltip = getTooltipElement(element);\n            if (!tooltip)\n                return;\n\n            var text = element.value;\n            var lines = text.split(\";\");\n\n            if (lines.length > 1) {\n                var content = lines.map(function (token) { return \"<div>\" + token + \"</div>\" }).join(\"\");\n                tooltip.innerHTML = \"<div class=\'multiline-tooltip\'>\" + content + \"</div>\";\n                showTooltipApply(tooltip);\n            } else {\n                var textWidth = getFullTextWidth(element, text);\n                var computedStyle = window.getComputedStyle(element);\n                var contentWidth = element.clientWidth\n                    - (parseFloat(computedStyle.paddingLeft) || 0)\n                    - (parseFloat(computedStyle.paddingRight) || 0);\n\n                if (textWidth > contentWidth) {\n                    tooltip.innerHTML = text;\n                    showTooltipApply(tooltip);\n                }\n            }\n        }\n\n        function getFullTextWidth(element, text) {\n            const tempEl = document.createElement('span');\n            tempEl.style.visibility = 'hidden';\n            tempEl.style.position = 'absolute';\n            tempEl.style.whiteSpace = 'nowrap';\n            tempEl.style.font = getComputedStyle(element).font;\n            tempEl.textContent = text;\n            document.body.appendChild(tempEl);\n            const width = tempEl.offsetWidth;\n            document.body.removeChild(tempEl);\n            return width;\n        }\n\n        function openTagsSearchWindow(showOnlySelected) {\n            onlySelected = showOnlySelected;\n            openTagsDialogWindow();\n        }\n\n        function openCoursesSearchWindow(showOnlySelected) {\n            onlySelected = showOnlySelected;\n            openCoursesDialogWindow();\n        }\n\n        function openTagsDialogWindow() {\n            setDialogSize('#virtual-scroll-search-tags-container');\n            $('#virtual-scroll-search-tags-container').olimpdialog('open');\n        }\n\n        function openCoursesDialogWindow() {\n            setDialogSize('#virtual-scroll-search-courses-container');\n            $('#virtual-scroll-search-courses-container').olimpdialog('open');\n        }\n\n        function setDialogSize(containerSelector) {\n            var width = window.innerWidth < 1328\n                ? Math.max(0, Math.min(window.innerWidth - 10, 860))\n                : 1288;\n\n            var height = window.innerHeight <= 1024\n                ? Math.max(0, Math.min(window.innerHeight - 10, 768))\n                : 828;\n\n            $(containerSelector).olimpdialog('changeSizeOptions', width, height);\n        }\n\n        $(function () {\n\n            initSearchDialog('#virtual-scroll-search-tags-container', 'tags');\n\n            initSearchDialog('#virtual-scroll-search-courses-container', 'courses');\n\n            function initSearchDialog(containerSelector, type) {\n                var saveDialogTop = '';\n\n                $(containerSelector).olimpdialog({\n                    autoOpen: false,\n                    title: type === 'tags'\n                        ? '");
            // The dialog title depends on type; both titles are placed in single-quoted script
            // strings.
            @__output.Write(global::Calvanex.I18N.Calvanex.Profile.SearchByTagsTitle);
            @__output.Write("\'\n                        : \'");
            @__output.Write(global::Calvanex.I18N.Calvanex.Profile.SearchByCoursesTitle);
            @__output.Write("\',\n                    resizable: false,\n                    modal: true,\n                    canMaximize: true,\n                    alternativeView: true,\n                    buttons: {\n                        \'");
            // The Choose button is keyed by its localized text. It applies the selection through
            // clickHandlerForTags or clickHandlerForCourses and then closes the dialog.
            @__output.Write(global::Calvanex.I18N.Calvanex.Shared.ChooseBtn);
            @__output.Write("\': function () {\n                            if (type === \'tags\') {\n                                clickHandlerForTags();\n                            } else {\n                                clickHandlerForCourses();\n                            }\n                            $(this).olimpdialog(\'close\');\n                        },\n                        \'");
            @__output.Write(global::Calvanex.I18N.Calvanex.Shared.CancelBtn);
            @__output.Write("\': {\n                            text: \'");
            @__output.Write(global::Calvanex.I18N.Calvanex.Shared.CancelBtn);
            // onOpen copies onlySelected, which the open functions set, and requests the data
            // between showing and hiding the spinner. It then centres the dialog and saves its top
            // for unmaximize. Shift+Tab in the search box moves focus to the titlebar close
            // button. onClose refocuses the matching label and clears showSelectedFlag on both
            // scrolls. Hidden inputs keep '#'-joined names; the course search itself uses uniqueId
            // values, and the names serve to reselect courses when the dialog reopens.
            @__output.Write("\',\n                            id: \'cancel-button\',\n                            click: function () {\n                                $(this).olimpdialog(\'close\');\n                            }\n                        }\n                    },\n                    onOpen: function (event) {\n                        var dialog = event.uiDialog[0];\n                        var spinerContainer = $(containerSelector);\n                        $.Calvanex.showAbsoluteSpinner(spinerContainer);\n                        var showOnlySelected = onlySelected;\n\n                        if (type === \'tags\') {\n                            getTagsData(showOnlySelected);\n                        } else {\n                            getCoursesData(showOnlySelected);\n                        }\n\n                        $.Calvanex.hideAbsoluteSpinner(spinerContainer);\n                        $(dialog).position({ my: \"center center\", at: \"center center\", of: window });\n                        saveDialogTop = $(dialog).css(\'top\');\n\n                        $(containerSelector + \' .search-input\').on(\'keydown\', function (e) {\n                            if (e.shiftKey && e.keyCode === $.ui.keyCode.TAB) {\n                                var btnTitlebarWndClose = $(\".calvanex-dialog-titlebar-close\")[0];\n                                if (btnTitlebarWndClose)\n                                    btnTitlebarWndClose.focus();\n                                e.preventDefault();\n                            }\n                        });\n                    },\n                    onClose: function () {\n                        var labelSelector = type === \'tags\'\n                            ? \'#profile-search-tags-label\'\n                            : \'#profile-search-courses-label\';\n                        var label = $(labelSelector);\n                        if (label)\n                            label.focus();\n\n                        var virtualScrollForTags = $(\"#virtual-scroll-tags\")[0];\n                        if (virtualScrollForTags) {\n                            virtualScrollForTags.showSelectedFlag = false;\n                        }\n\n                        var virtualScrollForCourses = $(\"#virtual-scroll-courses\")[0];\n                        if (virtualScrollForCourses) {\n                            virtualScrollForCourses.showSelectedFlag = false;\n                        }\n                    }\n                });\n\n                $(containerSelector).on(\"dialogMaximized\", function (event, dialog) {\n                    dialog.uiDialog.css({\n                        \'top\': \'0\',\n                        \'bottom\': \'0\',\n                        \'border-radius\': \'0\'\n                    });\n                    dialog.element.height(\'calc(100% - 115px)\');\n                    var virtualScrollSelector = type === \'tags\'\n                        ? \'#virtual-scroll-tags\'\n                        : \'#virtual-scroll-courses\';\n                    $(virtualScrollSelector)[0].height = dialog.element.height() - 115;\n                });\n\n                $(containerSelector).on(\"dialogUnmaximized\", function (event, dialog) {\n                    setDialogSize(containerSelector);\n                    dialog.element.css(\'min-height\', \'\');\n                    dialog.uiDialog.css({\n                        \'top\': saveDialogTop,\n                        \'bottom\': \'\',\n                        \'border-radius\': \'\'\n                    });\n                });\n            }\n        });\n\n        function getTagsData(showOnlySelected) {\n            var selectedTags = $(\'#profile-search-tags-hidden\').val() ?\n                $(\'#profile-search-tags-hidden\').val().split(\'#\') : [];\n\n            selectedTags = selectedTags.filter(function (tag) { return tag && tag.length > 0; });\n\n            $.post(\'/Admin/ManageProfile/GetTags\', function (data) {\n                var tagsData = (Array.isArray(data) ? data : []).map(function (tag) {\n                    return {\n                        id: tag.value || tag.id,\n                        name: tag.value || tag.name,\n                        parent: tag.parent || \"\",\n                        selected: false,\n                        expanded: true,\n                        enabled: true\n                    };\n                });\n\n                tagsData.forEach(function (tag) {\n                    if (selectedTags.indexOf(tag.name) >= 0) {\n                        tag.selected = true;\n                    }\n                });\n\n                var virtualScroll = $(\"#virtual-scroll-tags\")[0];\n                if (virtualScroll) {\n                    virtualScroll.raw = tagsData;\n                    virtualScroll.showSelectedFlag = showOnlySelected;\n                }\n            });\n        }\n\n        function clickHandlerForTags() {\n            var virtualScroll = $('#virtual-scroll-tags')[0];\n            var selected = virtualScroll ? (virtualScroll.selectedNodes || []) : [];\n\n            var selectedNames = selected.map(function (item) { return item.name; });\n\n            var hidden = $('#profile-search-tags-hidden');\n            if (!hidden.length) {\n                hidden = $('<input type=\"hidden\" id=\"profile-search-tags-hidden\" name=\"SearchTags\">')\n                    .appendTo('#profile-search-tags-container');\n            }\n            hidden.val(selectedNames.join('#'));\n\n            renderCircleForTags(selectedNames.length);\n\n            if (viewModel && typeof viewModel.searchingProfileByTag === 'function') {\n                viewModel.searchingProfileByTag(selectedNames.join('#'));\n            }\n\n            return true;\n        }\n\n        function renderCircleForTags(count) {\n            var tagCount = $(\"#profile-search-tags-count\");\n            tagCount.text(count);\n        }\n\n        function getCoursesData(showOnlySelected) {\n            var selectedCourses = $('#profile-search-courses-hidden').val() ?\n                $('#profile-search-courses-hidden').val().split('#') : [];\n\n            selectedCourses = selectedCourses.filter(function (course) { return course && course.length > 0; });\n\n            $.post('/Admin/ManageProfile/GetCourse', function (data) {\n                var coursesData = (Array.isArray(data) ? data : []).map(function (course) {\n                    return {\n                        id: course.id,\n                        name: course.name,\n                        parent: course.parent,\n                        selected: false,\n                        expanded: true,\n                        enabled: true,\n                        value: course.uniqueId\n                    };\n                });\n\n                coursesData.forEach(function (course) {\n                    if (selectedCourses.indexOf(course.name) >= 0) {\n                        course.selected = true;\n                    }\n                });\n\n                var virtualScroll = $(\"#virtual-scroll-courses\")[0];\n                if (virtualScroll) {\n                    virtualScroll.raw = coursesData;\n                    virtualScroll.showSelectedFlag = showOnlySelected;\n                }\n            });\n        }\n\n        function clickHandlerForCourses() {\n            var virtualScroll = $('#virtual-scroll-courses')[0];\n            var selected = virtualScroll ? (virtualScroll.selectedNodes || []) : [];\n\n            var selectedNames = selected.map(function (item) { return item.name; });\n\n            var selectedIds = selected.map(function (item) { return item.value; });\n\n            var hidden = $('#profile-search-courses-hidden');\n            if (!hidden.length) {\n                hidden = $('<input type=\"hidden\" id=\"profile-search-courses-hidden\" name=\"SearchCourses\">')\n                    .appendTo('#profile-search-courses-container');\n            }\n            hidden.val(selectedNames.join('#'));\n\n            if (viewModel && typeof viewModel.searchingProfileByCourse === 'function') {\n                viewModel.searchingProfileByCourse(selectedIds.join('#'));\n            }\n\n            renderCircleForCourses(selectedIds.length);\n\n            return true;\n        }\n\n        function renderCircleForCourses(count) {\n            var courseCount = $(\"#profile-search-courses-count\");\n            courseCount.text(count);\n        }\n\n        $(document).ready(function () {\n            if ($('#profile-search-tags-hidden').length === 0) {\n                $('<input type=\"hidden\" id=\"profile-search-tags-hidden\" name=\"SearchTags\">')\n                    .appendTo('#profile-search-tags-container');\n            }\n            if ($('#profile-search-courses-hidden').length === 0) {\n                $('<input type=\"hidden\" id=\"profile-search-courses-hidden\" name=\"SearchCourses\">')\n                    .appendTo('#profile-search-courses-container');\n            }\n\n            var tagsCount = $('#profile-search-tags-hidden').val() ?\n                $('#profile-search-tags-hidden').val().split('#').filter(function (t) { return t && t.length > 0; }).length : 0;\n            renderCircleForTags(tagsCount);\n\n            var coursesCount = $('#profile-search-courses-hidden').val() ?\n                $('#profile-search-courses-hidden').val().split('#').filter(function (c) { return c && c.length > 0; }).length : 0;\n            renderCircleForCourses(coursesCount);\n        });\n    </script>\n");
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControl__bctrl_10(System.Web.UI.Control @__ctrl) {
            // Same wiring as __BuildControl__bctrl_8, for the main content placeholder.
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Render__bctrl_10));
        }

        /// <summary>
        /// Runs before the page lifecycle events. After base initialisation it points the page at
        /// the string resource, builds the control tree, registers the cached file dependencies and
        /// turns on request validation. The dependency list must already exist at this point, which
        /// the constructor guarantees for every instance.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::Calvanex.Profile.Views.ManageProfile.IndexPage.@__fileDependencies);
            // ValidateInput marks Form, QueryString and Cookies for validation, so a later read of
            // a value that looks like markup throws HttpRequestValidationException.
            this.Request.ValidateInput();
        }

        /// <summary>
        /// Gets a unique identifier for the current type.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            // Returns a fixed constant that the page framework uses for this type; it does not
            // depend on instance state.
            return 612947828;
        }

        /// <summary>
        /// An explicit static constructor with an empty body, so the static fields keep their
        /// default values until assigned: false, null, null and 0.
        /// </summary>
        static IndexPage() {
        }
    }
}
