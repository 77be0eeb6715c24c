/*
 * Renders an admin page for proxy settings. The page has two settings tables bound to the view
 * model, a partial view for HTTPS files, and a script block. The script enables or disables
 * fields, checks hostname input as it is typed, and posts each table to its own controller action
 * by AJAX. The constructor records the master and view files as dependencies, once per type.
 * FrameworkInitialize then builds the control tree: the master page plus three content templates,
 * two of which render through delegates to the render methods below. Almost all markup and script
 * is written as literal text around HTML helper calls, so element ids in the helpers and in the
 * script must stay in step.
 */
namespace Calvanex.ServerManagement.Views.ProxyServerSettings {
    using Calvanex.Core;
    using Calvanex.Core.Mvc;
    using Calvanex.Domain;
    using Calvanex.Domain.Catalogue;
    using Calvanex.I18N;
    using Calvanex.UI.Mvc;
    using System;
    using System.Net.Mail;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    
    /// <summary>
    /// A view page over ProxyServerSettingsViewModel. IRequiresSessionState makes session state
    /// available while the page runs, and IHttpHandler lets the page process requests itself. Every
    /// static field is shared by all instances and so by all concurrent requests for this page.
    /// </summary>
    public class IndexPage : Calvanex.Core.Mvc.CalvanexViewPage<Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel>, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Set by the first constructor run, so later instances skip building the dependency list
        /// and reuse the stored one.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Passed with offset 0 to SetStringResourcePointer in FrameworkInitialize. Nothing in this
        /// class assigns it.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// The wrapped list built from the two paths in the constructor. It is added to every
        /// instance in FrameworkInitialize, so editing either file invalidates the page.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// Backing store for AutoHandlers. Because it is static, a value set through any instance
        /// is seen by all of them.
        /// </summary>
        private static int @__autoHandlers;
        
        /// <summary>
        /// Sets the page's virtual path on every construction. The file-dependency list is built
        /// only while __initialized is still false.
        /// </summary>
        public IndexPage() {
            // The app-relative path that the page reports as its own. It matches the second
            // dependency entry below.
            this.@AppRelativeVirtualPath = "~/Views/ProxyServerSettings/Index.aspx";
            if ((Calvanex.ServerManagement.Views.ProxyServerSettings.IndexPage.@__initialized == false)) {
                // Exactly two entries: the master page first, then this view's own markup file.
                string[] dependencies = new string[2];
                dependencies[0] = "/Views/Shared/ServerManagement.master";
                dependencies[1] = "~/Views/ProxyServerSettings/Index.aspx";
                // Converts the plain paths into the wrapped form that AddWrappedFileDependencies
                // accepts later, so the conversion runs once rather than per request.
                Calvanex.ServerManagement.Views.ProxyServerSettings.IndexPage.@__fileDependencies = this.@GetWrappedFileDependencies(dependencies);
                // Set only after the field above is assigned, so a true flag always comes with a
                // stored list.
                Calvanex.ServerManagement.Views.ProxyServerSettings.IndexPage.@__initialized = true;
            }
        }

        /// <summary>
        /// Overrides the base member with a static backing field, so the setter and getter act on
        /// one shared value instead of per-page state.
        /// </summary>
        [System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                return Calvanex.ServerManagement.Views.ProxyServerSettings.IndexPage.@__autoHandlers;
            }
            set {
                Calvanex.ServerManagement.Views.ProxyServerSettings.IndexPage.@__autoHandlers = value;
            }
        }

        /// <summary>
        /// Shortcut to the HttpApplication serving the current request, read from the page context
        /// each time.
        /// </summary>
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return this.@Context.ApplicationInstance;
            }
        }

        /// <summary>
        /// Casts the context's profile to DefaultProfile. A profile object of any other type makes
        /// this getter throw InvalidCastException.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.@Context.Profile));
            }
        }

        /// <summary>
        /// Builds the page's control tree. It sets the master page, runs culture setup, and
        /// registers three content templates by placeholder name: CSS, JS and Content. Literal
        /// newline controls are added straight to the page between registrations. The names given
        /// to AddContentTemplate must match placeholders in the master page.
        /// </summary>
        private void @__BuildControlTree(Calvanex.ServerManagement.Views.ProxyServerSettings.IndexPage @__ctrl) {
            // Set here, before any content template is registered, because content templates are
            // merged into the master page named by this property.
            this.@MasterPageFile = "/Views/Shared/ServerManagement.master";
            // Runs before the templates are registered and rendered, so any culture it sets is
            // already in place when localized strings are written below.
            this.@InitializeCulture();
            // The CSS template is built from a single literal control: a style rule for the
            // hide-elements class.
            this.@AddContentTemplate("Calvanex_ServerManagement_Css", new System.Web.UI.CompiledTemplateBuilder(@__BuildControl__bctrl_46));
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            // The JS template has no child controls. Its builder installs a render delegate
            // instead, so its output is produced at render time.
            this.@AddContentTemplate("Calvanex_ServerManagement_Js", new System.Web.UI.CompiledTemplateBuilder(@__BuildControl__bctrl_47));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
            // The main content template, which also renders through a delegate (see
            // __Render__bctrl_48).
            this.@AddContentTemplate("Calvanex_ServerManagement_Content", new System.Web.UI.CompiledTemplateBuilder(@__BuildControl__bctrl_48));
        }

        /// <summary>
        /// Adds one literal style block to the given container. It has no dynamic parts, so it is
        /// the same on every request.
        /// </summary>
        private void @__BuildControl__bctrl_46(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    <style>\n        .hide-elements {\n            display: none;\n        }\n    </style>\n"));
        }
        
        /// <summary>
        /// Render method for the JS placeholder. EnableClientValidation turns on client-side
        /// validation in the current view context. Because it runs while this placeholder renders,
        /// it only affects helpers that render after this point in the master page's order.
        /// </summary>
        private void @__Render__bctrl_47(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
            @__output.Write("\r\n    ");
            this.@Html.EnableClientValidation();
        }

        /// <summary>
        /// Replaces normal child rendering of the container with __Render__bctrl_47, which is
        /// called with the container's writer.
        /// </summary>
        private void @__BuildControl__bctrl_47(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__bctrl_47));
        }

        /// <summary>
        /// Writes the whole content area: the main proxy table, the HTTPS partial, the network
        /// proxy table, and the script. Each helper gets a strongly typed expression m =&gt;
        /// m.Property, built by hand from the property's getter. The helper reads the field name
        /// from the expression (for example "UseProxyServer"). That name becomes the element name
        /// and id that the script selects with $('#UseProxyServer'). The helper takes the value
        /// from ModelState or the model.
        /// </summary>
        private void @__Render__bctrl_48(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
            // Twenty-seven parameter expressions, each named "m" and each used by exactly one
            // lambda below. Declaring them all up front only provides the parameters; none of them
            // shares state with another.
            System.Linq.Expressions.ParameterExpression parameterExpression = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel), "m");
            System.Linq.Expressions.ParameterExpression parameterExpression1 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel), "m");
            System.Linq.Expressions.ParameterExpression parameterExpression2 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel), "m");
            System.Linq.Expressions.ParameterExpression parameterExpression3 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel), "m");
            System.Linq.Expressions.ParameterExpression parameterExpression4 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel), "m");
            System.Linq.Expressions.ParameterExpression parameterExpression5 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel), "m");
            System.Linq.Expressions.ParameterExpression parameterExpression6 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel), "m");
            System.Linq.Expressions.ParameterExpression parameterExpression7 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel), "m");
            System.Linq.Expressions.ParameterExpression parameterExpression8 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel), "m");
            System.Linq.Expressions.ParameterExpression parameterExpression9 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel), "m");
            System.Linq.Expressions.ParameterExpression parameterExpression10 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel), "m");
            System.Linq.Expressions.ParameterExpression parameterExpression11 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel), "m");
            System.Linq.Expressions.ParameterExpression parameterExpression12 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel), "m");
            System.Linq.Expressions.ParameterExpression parameterExpression13 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel), "m");
            System.Linq.Expressions.ParameterExpression parameterExpression14 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel), "m");
            System.Linq.Expressions.ParameterExpression parameterExpression15 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel), "m");
            System.Linq.Expressions.ParameterExpression parameterExpression16 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel), "m");
            System.Linq.Expressions.ParameterExpression parameterExpression17 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel), "m");
            System.Linq.Expressions.ParameterExpression parameterExpression18 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel), "m");
            System.Linq.Expressions.ParameterExpression parameterExpression19 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel), "m");
            System.Linq.Expressions.ParameterExpression parameterExpression20 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel), "m");
            System.Linq.Expressions.ParameterExpression parameterExpression21 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel), "m");
            System.Linq.Expressions.ParameterExpression parameterExpression22 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel), "m");
            System.Linq.Expressions.ParameterExpression parameterExpression23 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel), "m");
            System.Linq.Expressions.ParameterExpression parameterExpression24 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel), "m");
            System.Linq.Expressions.ParameterExpression parameterExpression25 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel), "m");
            System.Linq.Expressions.ParameterExpression parameterExpression26 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel), "m");
            // Localized strings from the I18N resource classes are written to the output as they
            // are.
            @__output.Write("\r\n    <h1>");
            @__output.Write(Calvanex.I18N.Calvanex.ProxyServerSettings.@ProxyServerSettingsTitle);
            @__output.Write("</h1>\r\n    <div class=\"block\">\r\n        <table class=\"form-table\">\r\n            <tr class=\"first\">\r\n                <th>");
            // Label for UseProxyServer, built from a lambda whose body is a property access
            // through the public or non-public instance getter "get_UseProxyServer". The label's
            // for attribute points at the checkbox rendered below.
            @__output.Write(((object)(global::System.Web.Mvc.Html.LabelExtensions.LabelFor<Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel, bool>(this.@Html, System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel, bool>>(System.Linq.Expressions.Expression.Property(parameterExpression, typeof(Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel).GetMethod("get_UseProxyServer", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new global::System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                                parameterExpression})))));
            @__output.Write("</th>\r\n                <td class=\"checkbox\">\r\n                    <div class=\"calvanex-validation-error\">");
            // Writes any model-state error registered for UseProxyServer into the validation-error
            // div placed just before the checkbox.
            @__output.Write(System.Web.Mvc.Html.ValidationExtensions.ValidationMessageFor<Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel, bool>(this.@Html, System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel, bool>>(System.Linq.Expressions.Expression.Property(parameterExpression1, typeof(Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel).GetMethod("get_UseProxyServer", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new global::System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                                        parameterExpression1})));
            @__output.Write("</div>\r\n                    ");
            // CheckBoxFor writes the checkbox and a hidden "false" input, so an unchecked box
            // still yields a value when submitted as a form. The anonymous object adds
            // autocomplete="off" to the checkbox.
            @__output.Write(((object)(global::System.Web.Mvc.Html.InputExtensions.CheckBoxFor<Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel>(this.@Html, System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel, bool>>(System.Linq.Expressions.Expression.Property(parameterExpression2, typeof(Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel).GetMethod("get_UseProxyServer", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new global::System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                                        parameterExpression2}), new {
                                        autocomplete = "off",
                                    }))));
            @__output.Write("\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <th>");
            // Label for the DefaultHostname text box. This row has no ValidationMessageFor; its
            // error div is filled with fixed text and shown by script instead.
            @__output.Write(((object)(global::System.Web.Mvc.Html.LabelExtensions.LabelFor<Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel, string>(this.@Html, System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel, string>>(System.Linq.Expressions.Expression.Property(parameterExpression3, typeof(Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel).GetMethod("get_DefaultHostname", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new global::System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                                parameterExpression3})))));
            // Starts hidden via inline style. defaultHostnameParser in the script shows or hides
            // it by this id as the user types.
            @__output.Write("</th>\r\n                <td>\r\n                    <div id=\"validationForDefaultHostname\" class=\"calvanex-validation-error\" style=\"display: none;\">");
            @__output.Write(Calvanex.I18N.Calvanex.ProxyServerSettings.@HostnameIsNotValid);
            @__output.Write("</div> \r\n                    ");
            // Renders the input with id "DefaultHostname". The script disables it on load when
            // UseProxyServer is false, and re-enables it when the checkbox is ticked.
            @__output.Write(((object)(global::System.Web.Mvc.Html.InputExtensions.TextBoxFor<Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel, string>(this.@Html, System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel, string>>(System.Linq.Expressions.Expression.Property(parameterExpression4, typeof(Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel).GetMethod("get_DefaultHostname", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new global::System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                                        parameterExpression4})))));
            @__output.Write("\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <th>");
            // Label, validation message and checkbox for DenyAccessApi follow the same three-part
            // pattern as UseProxyServer.
            @__output.Write(((object)(global::System.Web.Mvc.Html.LabelExtensions.LabelFor<Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel, bool>(this.@Html, System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel, bool>>(System.Linq.Expressions.Expression.Property(parameterExpression5, typeof(Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel).GetMethod("get_DenyAccessApi", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new global::System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                                parameterExpression5})))));
            @__output.Write("</th>\r\n                <td class=\"checkbox\">\r\n                    <div class=\"calvanex-validation-error\">");
            @__output.Write(System.Web.Mvc.Html.ValidationExtensions.ValidationMessageFor<Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel, bool>(this.@Html, System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel, bool>>(System.Linq.Expressions.Expression.Property(parameterExpression6, typeof(Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel).GetMethod("get_DenyAccessApi", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new global::System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                                        parameterExpression6})));
            @__output.Write("</div>\r\n                    ");
            // This checkbox is set to checked by script on every click of UseProxyServer, whether
            // that click ticks or clears it.
            @__output.Write(((object)(global::System.Web.Mvc.Html.InputExtensions.CheckBoxFor<Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel>(this.@Html, System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel, bool>>(System.Linq.Expressions.Expression.Property(parameterExpression7, typeof(Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel).GetMethod("get_DenyAccessApi", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new global::System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                                        parameterExpression7}), new {
                                        autocomplete = "off",
                                    }))));
            @__output.Write("\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <th>");
            // Third boolean row, for LimitingAuthenticationAttempts, using the same label, message
            // and checkbox sequence.
            @__output.Write(((object)(global::System.Web.Mvc.Html.LabelExtensions.LabelFor<Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel, bool>(this.@Html, System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel, bool>>(System.Linq.Expressions.Expression.Property(parameterExpression8, typeof(Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel).GetMethod("get_LimitingAuthenticationAttempts", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new global::System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                                parameterExpression8})))));
            @__output.Write("</th>\r\n                <td class=\"checkbox\">\r\n                    <div class=\"calvanex-validation-error\">");
            @__output.Write(System.Web.Mvc.Html.ValidationExtensions.ValidationMessageFor<Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel, bool>(this.@Html, System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel, bool>>(System.Linq.Expressions.Expression.Property(parameterExpression9, typeof(Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel).GetMethod("get_LimitingAuthenticationAttempts", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new global::System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                                        parameterExpression9})));
            @__output.Write("</div>\r\n                    ");
            @__output.Write(((object)(global::System.Web.Mvc.Html.InputExtensions.CheckBoxFor<Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel>(this.@Html, System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel, bool>>(System.Linq.Expressions.Expression.Property(parameterExpression10, typeof(Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel).GetMethod("get_LimitingAuthenticationAttempts", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new global::System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                                        parameterExpression10}), new {
                                        autocomplete = "off",
                                    }))));
            // The first table's save button. Its click handler in the script posts the four values
            // of this table by AJAX, so the table's fields are gathered by id, not by form
            // serialization.
            @__output.Write("\r\n                </td>\r\n            </tr>\r\n            <tr class=\"last\">\r\n                <td><button id=\"proxy-server-save-button\" type=\"submit\">");
            @__output.Write(Calvanex.I18N.Calvanex.ProxyServerSettings.@Save);
            @__output.Write("</button></td>\r\n            </tr>\r\n        </table>\r\n    </div>\r\n    <div id=\"https-form\" style=\"margin-top: 8px;\">\r\n\t    ");
            // RenderPartial writes straight to the view's output instead of returning a string, so
            // it is called as a statement between the surrounding writes. It gets the same model.
            // The save handler later toggles #UseHttps, the certificate/key/passphrase checkboxes
            // and #save-https-settings-button, none of which this method writes itself.
            global::System.Web.Mvc.Html.RenderPartialExtensions.RenderPartial(this.@Html, "HttpsFilesUpload", this.@Model);
            @__output.Write("</div>\r\n    <h1 style=\"margin-top: 8px;\">");
            @__output.Write(Calvanex.I18N.Calvanex.ProxyServerSettings.@SubProxyServerSettingsTitle);
            @__output.Write("</h1>\r\n    <div class=\"block\">\r\n        <table class=\"form-table\">\r\n            <tr class=\"first\">\r\n                <th>");
            // Second table. AutoDetectSystemProxyServer is the only boolean row here without a
            // ValidationMessageFor, so no server-side error for it is displayed on this page.
            @__output.Write(((object)(global::System.Web.Mvc.Html.LabelExtensions.LabelFor<Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel, bool>(this.@Html, System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel, bool>>(System.Linq.Expressions.Expression.Property(parameterExpression11, typeof(Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel).GetMethod("get_AutoDetectSystemProxyServer", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new global::System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                                parameterExpression11})))));
            @__output.Write("</th>\r\n                <td class=\"checkbox\">\r\n                    ");
            // When this box is checked, on load or by click, the script disables
            // UseNetworkProxyServerSettings and all four network sub-fields.
            @__output.Write(((object)(global::System.Web.Mvc.Html.InputExtensions.CheckBoxFor<Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel>(this.@Html, System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel, bool>>(System.Linq.Expressions.Expression.Property(parameterExpression12, typeof(Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel).GetMethod("get_AutoDetectSystemProxyServer", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new global::System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                                        parameterExpression12}), new {
                                        autocomplete = "off",
                                    }))));
            @__output.Write("\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <th>");
            // Label for UseNetworkProxyServerSettings. While AutoDetectSystemProxyServer is
            // unchecked, this checkbox decides whether the four sub-fields below are enabled.
            @__output.Write(((object)(global::System.Web.Mvc.Html.LabelExtensions.LabelFor<Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel, bool>(this.@Html, System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel, bool>>(System.Linq.Expressions.Expression.Property(parameterExpression13, typeof(Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel).GetMethod("get_UseNetworkProxyServerSettings", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new global::System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                                parameterExpression13})))));
            @__output.Write("</th>\r\n                <td class=\"checkbox\">\r\n                    <div class=\"calvanex-validation-error\">");
            @__output.Write(System.Web.Mvc.Html.ValidationExtensions.ValidationMessageFor<Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel, bool>(this.@Html, System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel, bool>>(System.Linq.Expressions.Expression.Property(parameterExpression14, typeof(Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel).GetMethod("get_UseNetworkProxyServerSettings", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new global::System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                                        parameterExpression14})));
            @__output.Write("</div>\r\n                    ");
            @__output.Write(((object)(global::System.Web.Mvc.Html.InputExtensions.CheckBoxFor<Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel>(this.@Html, System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel, bool>>(System.Linq.Expressions.Expression.Property(parameterExpression15, typeof(Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel).GetMethod("get_UseNetworkProxyServerSettings", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new global::System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                                        parameterExpression15}), new {
                                        autocomplete = "off",
                                    }))));
            @__output.Write("\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <th>");
            // NetworkProxyServerHostname row. Like DefaultHostname, it uses a hidden,
            // script-driven error div rather than model-state output.
            @__output.Write(((object)(global::System.Web.Mvc.Html.LabelExtensions.LabelFor<Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel, string>(this.@Html, System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel, string>>(System.Linq.Expressions.Expression.Property(parameterExpression16, typeof(Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel).GetMethod("get_NetworkProxyServerHostname", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new global::System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                                parameterExpression16})))));
            // Shown or hidden by networkHostnameParser; it starts hidden whatever the current
            // value is.
            @__output.Write("</th>\r\n                <td>\r\n                    <div id=\"validationForNetworkProxyServerHostname\" class=\"calvanex-validation-error\" style=\"display: none;\">");
            @__output.Write(Calvanex.I18N.Calvanex.ProxyServerSettings.@HostnameIsNotValid);
            @__output.Write("</div> \r\n                    ");
            @__output.Write(((object)(global::System.Web.Mvc.Html.InputExtensions.TextBoxFor<Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel, string>(this.@Html, System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel, string>>(System.Linq.Expressions.Expression.Property(parameterExpression17, typeof(Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel).GetMethod("get_NetworkProxyServerHostname", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new global::System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                                        parameterExpression17})))));
            @__output.Write("\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <th>");
            // Login row. Its value is posted as plain text in the network save request.
            @__output.Write(((object)(global::System.Web.Mvc.Html.LabelExtensions.LabelFor<Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel, string>(this.@Html, System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel, string>>(System.Linq.Expressions.Expression.Property(parameterExpression18, typeof(Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel).GetMethod("get_NetworkProxyServerProxyLogin", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new global::System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                                parameterExpression18})))));
            @__output.Write("</th>\r\n                <td>\r\n                    <div class=\"calvanex-validation-error\">");
            @__output.Write(System.Web.Mvc.Html.ValidationExtensions.ValidationMessageFor<Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel, string>(this.@Html, System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel, string>>(System.Linq.Expressions.Expression.Property(parameterExpression19, typeof(Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel).GetMethod("get_NetworkProxyServerProxyLogin", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new global::System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                                        parameterExpression19})));
            @__output.Write("</div> \r\n                    ");
            @__output.Write(((object)(global::System.Web.Mvc.Html.InputExtensions.TextBoxFor<Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel, string>(this.@Html, System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel, string>>(System.Linq.Expressions.Expression.Property(parameterExpression20, typeof(Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel).GetMethod("get_NetworkProxyServerProxyLogin", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new global::System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                                        parameterExpression20})))));
            @__output.Write("\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <th>");
            // Password row label. The script encrypts this field's value before posting.
            @__output.Write(((object)(global::System.Web.Mvc.Html.LabelExtensions.LabelFor<Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel, string>(this.@Html, System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel, string>>(System.Linq.Expressions.Expression.Property(parameterExpression21, typeof(Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel).GetMethod("get_NetworkProxyServerProxyPassword", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new global::System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                                parameterExpression21})))));
            @__output.Write("</th>\r\n                <td>\r\n                    <div class=\"calvanex-validation-error\">");
            @__output.Write(System.Web.Mvc.Html.ValidationExtensions.ValidationMessageFor<Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel, string>(this.@Html, System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel, string>>(System.Linq.Expressions.Expression.Property(parameterExpression22, typeof(Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel).GetMethod("get_NetworkProxyServerProxyPassword", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new global::System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                                        parameterExpression22})));
            @__output.Write("</div>\r\n                    ");
            // The type="password" attribute replaces the default text type, so the browser masks
            // the entry. The element id stays NetworkProxyServerProxyPassword, which the script
            // reads.
            @__output.Write(((object)(global::System.Web.Mvc.Html.InputExtensions.TextBoxFor<Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel, string>(this.@Html, System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel, string>>(System.Linq.Expressions.Expression.Property(parameterExpression23, typeof(Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel).GetMethod("get_NetworkProxyServerProxyPassword", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new global::System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                                        parameterExpression23}), new {
                                        type = "password",
                                    }))));
            @__output.Write("\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <th>");
            // Last network sub-field. Its checkbox is one of the four inputs switched together by
            // setSubFieldsDisabledValue.
            @__output.Write(((object)(global::System.Web.Mvc.Html.LabelExtensions.LabelFor<Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel, bool>(this.@Html, System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel, bool>>(System.Linq.Expressions.Expression.Property(parameterExpression24, typeof(Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel).GetMethod("get_NetworkProxyServerBypassProxyOnLocal", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new global::System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                                parameterExpression24})))));
            @__output.Write("</th>\r\n                <td class=\"checkbox\">\r\n                    <div class=\"calvanex-validation-error\">");
            @__output.Write(System.Web.Mvc.Html.ValidationExtensions.ValidationMessageFor<Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel, bool>(this.@Html, System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel, bool>>(System.Linq.Expressions.Expression.Property(parameterExpression25, typeof(Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel).GetMethod("get_NetworkProxyServerBypassProxyOnLocal", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new global::System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                                        parameterExpression25})));
            @__output.Write("</div>\r\n                    ");
            @__output.Write(((object)(global::System.Web.Mvc.Html.InputExtensions.CheckBoxFor<Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel>(this.@Html, System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel, bool>>(System.Linq.Expressions.Expression.Property(parameterExpression26, typeof(Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel).GetMethod("get_NetworkProxyServerBypassProxyOnLocal", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new global::System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                                        parameterExpression26}), new {
                                        autocomplete = "off",
                                    }))));
            // Second save button. Its handler posts the six network fields to a separate action
            // from the first table's.
            @__output.Write("\r\n                </td>\r\n            </tr>\r\n            <tr class=\"last\">\r\n                <td><button id=\"network-proxy-server-save-button\" type=\"submit\">");
            @__output.Write(Calvanex.I18N.Calvanex.ProxyServerSettings.@Save);
            @__output.Write("</button></td>\r\n            </tr>\r\n        </table>\r\n    </div>\r\n    <script type=\"text/ecmascript\">\r\n        var defaultHostnameParser = function (hostnameInput, val) {\r\n            const hostnameRegExp = new RegExp(/^(https?:\\/\\/(?=.))?[^\\s:/]*$/);\r\n\r\n            if (hostnameRegExp.test(val)) {\r\n                hostnameInput.hide();\r\n            } else {\r\n                hostnameInput.show();\r\n            }\r\n        }\r\n\r\n        var networkHostnameParser = function (hostnameInput, val) {\r\n            const hostnameRegExp = new RegExp(/^(https?:\\/\\/)?[^\\s:/]*(:\\d+)?$/);\r\n\r\n            if (hostnameRegExp.test(val)) {\r\n                hostnameInput.hide();\r\n            } else {\r\n                hostnameInput.show();\r\n            }\r\n        }\r\n\r\n        $(function () {\r\n            $('button').olimpbutton();\r\n\r\n            $(\"#DefaultHostname\").prop(\"disabled\", '");
            // Writes !UseProxyServer as .NET bool text, "True" or "False", inside a JS string
            // compared with 'True'. With UseProxyServer false the script reads 'True' == 'True',
            // so DefaultHostname starts disabled.
            @__output.Write(((object)(!(this.@Model.@UseProxyServer))));
            // The click handler links the hostname's enabled state to the checkbox. It also always
            // checks DenyAccessApi, so clearing UseProxyServer leaves DenyAccessApi checked too.
            @__output.Write("' == 'True');\r\n\r\n            $('#UseProxyServer').on('click', function () {\r\n                $(\"#DefaultHostname\").prop(\"disabled\", !$('#UseProxyServer')[0].checked);\r\n                $(\"#DenyAccessApi\").prop('checked', true);\r\n            });\r\n\r\n            var notCheckedNetworkProxySetting = '");
            // Same bool-to-text trick: true here means the network settings box was unchecked in
            // the model.
            @__output.Write(((object)(!(this.@Model.@UseNetworkProxyServerSettings))));
            @__output.Write("' == 'True';\r\n            var checkedAutoDetectSystemProxyServer = '");
            // Start state: if auto-detect is true, the sub-fields and the network checkbox are
            // disabled. Otherwise the sub-fields are disabled only when the network box is
            // unchecked. setSubFieldsDisabledValue is a function declaration, so the calls before
            // it in the same callback work. Clearing auto-detect re-enables the network box and
            // sets the sub-fields from its current state.
            @__output.Write(((object)(this.@Model.@AutoDetectSystemProxyServer)));
            // The first save handler builds its request from element state with .val() and
            // .checked. A disabled DefaultHostname is therefore still sent. global: false keeps
            // jQuery's global AJAX events, such as ajaxStart, from firing for this call.
            @__output.Write("' == 'True';\r\n\r\n            if (checkedAutoDetectSystemProxyServer) {\r\n                setSubFieldsDisabledValue(checkedAutoDetectSystemProxyServer);\r\n\r\n                $('#UseNetworkProxyServerSettings').prop(\"disabled\", checkedAutoDetectSystemProxyServer);\r\n            } else {\r\n                setSubFieldsDisabledValue(notCheckedNetworkProxySetting);\r\n            }\r\n\r\n            $('#UseNetworkProxyServerSettings').on('click', function () {\r\n                var notCheckedNetworkProxySetting = !$('#UseNetworkProxyServerSettings')[0].checked;\r\n\r\n                setSubFieldsDisabledValue(notCheckedNetworkProxySetting);\r\n            });\r\n\r\n            $('#AutoDetectSystemProxyServer').on('click', function () {\r\n                var checkedAutoDetectSystemProxyServer = $('#AutoDetectSystemProxyServer')[0].checked;\r\n\r\n                if (checkedAutoDetectSystemProxyServer === true) {\r\n                    setSubFieldsDisabledValue(checkedAutoDetectSystemProxyServer);\r\n\r\n                    $('#UseNetworkProxyServerSettings').prop(\"disabled\", checkedAutoDetectSystemProxyServer);\r\n                } else {\r\n                    var notCheckedNetworkProxySetting = !$('#UseNetworkProxyServerSettings')[0].checked;\r\n\r\n                    setSubFieldsDisabledValue(notCheckedNetworkProxySetting);\r\n                    $('#UseNetworkProxyServerSettings').prop(\"disabled\", checkedAutoDetectSystemProxyServer);\r\n                }\r\n            });\r\n\r\n            function setSubFieldsDisabledValue(disabledValue) {\r\n                $(\"#NetworkProxyServerHostname\").prop(\"disabled\", disabledValue);\r\n                $(\"#NetworkProxyServerProxyLogin\").prop(\"disabled\", disabledValue);\r\n                $(\"#NetworkProxyServerProxyPassword\").prop(\"disabled\", disabledValue);\r\n                $(\"#NetworkProxyServerBypassProxyOnLocal\").prop(\"disabled\", disabledValue);\r\n            }\r\n        });\r\n\r\n        $(\"#proxy-server-save-button\").click(function () {\r\n            var request = {\r\n                UseProxyServer: $('#UseProxyServer')[0].checked,\r\n                DenyAccessApi: $('#DenyAccessApi')[0].checked,\r\n                LimitingAuthenticationAttempts: $('#LimitingAuthenticationAttempts')[0].checked,\r\n                DefaultHostname: $('#DefaultHostname').val()\r\n            };\r\n\r\n            $.ajax({\r\n                url: '");
            // Url.Action resolves the Save action of the ProxyServerSettings controller. The
            // result is placed inside the single-quoted url string.
            @__output.Write(this.@Url.@Action("Save", "ProxyServerSettings"));
            // When the server reports success and useProxy, UseHttps and the HTTPS save button are
            // enabled. The certificate, key and passphrase controls are enabled only if UseHttps
            // is already checked. When useProxy is false, all of them are disabled, whatever
            // UseHttps says. Success messages and server-reported errors come from
            // response.message.
            @__output.Write("',\r\n                data: request,\r\n                global: false,\r\n                type: 'POST',\r\n                success: function (response) {\r\n                    if (response.success) {\r\n                        $.Calvanex.showNewSuccess(response.message);\r\n\r\n                        var saveHttpsSettingsButton = $(\"#save-https-settings-button\");\r\n\r\n                        if (response.useProxy) {\r\n                            $(\"#UseHttps\").prop(\"disabled\", false);\r\n                            saveHttpsSettingsButton.prop(\"disabled\", false);\r\n                            saveHttpsSettingsButton.removeClass('ui-olimpbutton-disabled ui-state-disabled');\r\n                            if ($(\"#UseHttps\")[0].checked) {\r\n                                $(\"#IsCertificateFileExist\").prop(\"disabled\", false);\r\n                                $(\"#IsPrivateKeyFileExist\").prop(\"disabled\", false);\r\n                                $(\"#IsPassphraseFileExist\").prop(\"disabled\", false);\r\n                                $(\"#checkboxForCertFile>input\").prop(\"disabled\", false);\r\n                                $(\"#checkboxForKeyFile>input\").prop(\"disabled\", false);\r\n                                $(\"#checkboxForPassphraseFile>input\").prop(\"disabled\", false);\r\n                            }\r\n                        } else {\r\n                            $(\"#UseHttps\").prop(\"disabled\", true);\r\n                            saveHttpsSettingsButton.prop(\"disabled\", true);\r\n                            saveHttpsSettingsButton.addClass('ui-olimpbutton-disabled ui-state-disabled');\r\n                            $(\"#IsCertificateFileExist\").prop(\"disabled\", true);\r\n                            $(\"#IsPrivateKeyFileExist\").prop(\"disabled\", true);\r\n                            $(\"#IsPassphraseFileExist\").prop(\"disabled\", true);\r\n                            $(\"#checkboxForCertFile>input\").prop(\"disabled\", true);\r\n                            $(\"#checkboxForKeyFile>input\").prop(\"disabled\", true);\r\n                            $(\"#checkboxForPassphraseFile>input\").prop(\"disabled\", true);\r\n                        }\r\n                    } else {\r\n                        $.Calvanex.showNewError(response.message);\r\n                    }\r\n                },\r\n            }).fail(function (e) {\r\n                $.Calvanex.hideLoader();\r\n                $.Calvanex.showNewError('");
            // Localized text shown when the request itself fails, after the fail handler hides the
            // loader.
            @__output.Write(Calvanex.I18N.Calvanex.ServerManagement.@GoToMainAddress);
            // The second save handler sends the six network fields. Only the password goes through
            // encrypt before posting; the login and hostname are sent as typed.
            // AutoDetectSystemProxyServer is included even though it sits outside the four
            // sub-fields.
            @__output.Write("');\r\n            });\r\n        });\r\n\r\n        $(\"#network-proxy-server-save-button\").click(function () {\r\n            var request = {\r\n                UseNetworkProxyServerSettings: $('#UseNetworkProxyServerSettings')[0].checked,\r\n                NetworkProxyServerHostname: $('#NetworkProxyServerHostname').val(),\r\n                NetworkProxyServerBypassProxyOnLocal: $('#NetworkProxyServerBypassProxyOnLocal')[0].checked,\r\n                NetworkProxyServerProxyLogin: $('#NetworkProxyServerProxyLogin').val(),\r\n                NetworkProxyServerProxyPassword: encrypt($('#NetworkProxyServerProxyPassword').val()),\r\n                AutoDetectSystemProxyServer: $('#AutoDetectSystemProxyServer')[0].checked\r\n            };\r\n\r\n            $.ajax({\r\n                url: '");
            // Resolves SaveNetworkProxyServerSettings on the same controller. This request's
            // result changes no other elements on the page.
            @__output.Write(this.@Url.@Action("SaveNetworkProxyServerSettings", "ProxyServerSettings"));
            // Unlike the first handler, success here only shows the message.
            @__output.Write("',\r\n                data: request,\r\n                global: false,\r\n                type: 'POST',\r\n                success: function (response) {\r\n                    if (response.success) {\r\n                        $.Calvanex.showNewSuccess(response.message);\r\n                    } else {\r\n                        $.Calvanex.showNewError(response.message);\r\n                    }\r\n                },\r\n            }).fail(function (e) {\r\n                $.Calvanex.hideLoader();\r\n                $.Calvanex.showNewError('");
            // Same failure text as the first save handler, written into a single-quoted script
            // string.
            @__output.Write(Calvanex.I18N.Calvanex.ServerManagement.@GoToMainAddress);
            // The input handlers re-run the matching parser on every change. They only show or
            // hide the message and never block either save. encrypt uses the global CryptoJS with
            // the key and IV parsed as UTF-8 bytes. With a WordArray key that means AES in CBC
            // mode with PKCS7 padding, and toString returns Base64 ciphertext. The receiving
            // action must use the same key, IV and mode to read it.
            @__output.Write("');\r\n            });\r\n        });\r\n\r\n        $(\"#DefaultHostname\").on(\"input\", function () {\r\n            defaultHostnameParser($(\"#validationForDefaultHostname\") , $(this).val());\r\n        });\r\n\r\n        $(\"#NetworkProxyServerHostname\").on(\"input\", function () {\r\n            networkHostnameParser($(\"#validationForNetworkProxyServerHostname\"), $(this).val());\r\n        });\r\n\r\n        function encrypt(data) {\r\n            var key = CryptoJS.enc.Utf8.parse('<AES_KEY_PLACEHOLDER>');\r\n            var iv = CryptoJS.enc.Utf8.parse('<AES_IV_PLACEHOLDER>');\r\n            return CryptoJS.AES.encrypt(data, key, { iv: iv }).toString();\r\n        }\r\n    </script>\r\n");
        }
        
        /// <summary>
        /// Installs __Render__bctrl_48 as the Content placeholder's render delegate, so the method
        /// above runs when that container renders.
        /// </summary>
        private void @__BuildControl__bctrl_48(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__bctrl_48));
        }
        
        /// <summary>
        /// Order matters. The base initialization runs first, then the string resource pointer is
        /// set before building the tree. The dependencies stored by the constructor are attached
        /// after that, and request validation is turned on last.
        /// </summary>
        protected override void @FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@SetStringResourcePointer(Calvanex.ServerManagement.Views.ProxyServerSettings.IndexPage.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.@AddWrappedFileDependencies(Calvanex.ServerManagement.Views.ProxyServerSettings.IndexPage.@__fileDependencies);
            // Turns on validation of request input. Form, query string and cookie values
            // containing markup then raise an HttpRequestValidationException when they are read.
            this.@Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a fixed value for this page type, the same for every instance and request.
        /// </summary>
        public override int GetTypeHashCode() {
            return 258819471;
        }
    }
}
