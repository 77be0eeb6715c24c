/*
 * Builds the page that searches for a terminal and, failing that, asks for a four-digit PIN,
 * filling six placeholders of the BriefingTouchWithSidebar master page. __BuildControlTree
 * registers one template per placeholder. Two are fixed literals; the rest render through
 * delegates that read Model, Url and Html at render time. In the browser, the script asks
 * TerminalRegistrator to request a terminal on each port in Model.Ports, and switches to the PIN
 * dialog on error or when there are no ports. It checks an entered PIN through the CheckPin action
 * before redirecting to Model.ReturnUrl.
 */
namespace Calvanex.Views.RequestCookie
{
    using System;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Profile;
    using System.Web.Routing;
    
    using Calvanex.Briefing.UI;
    using Calvanex.Briefing.Domain.NotPersisted;
    using Calvanex.Core.Mvc;
    using Calvanex.UI.Helpers;
    
    
    /// <summary>
    /// IRequiresSessionState makes ASP.NET load read-write session state for requests this page
    /// handles.
    /// </summary>
    public class IndexPage : Calvanex.Core.Mvc.CalvanexViewPage<Calvanex.ViewModels.RequestCookieViewModel>, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        /// <summary>
        /// Holds the wrapped list built in the constructor; each instance hands this same object to
        /// AddWrappedFileDependencies.
        /// </summary>
        private static object @__fileDependencies;
        
        private static int @__autoHandlers;
        
        public IndexPage() {
            this.AppRelativeVirtualPath = "~/Views/RequestCookie/Index.aspx";
            // The list is built only while the static flag is still false; instances created after
            // it is set reuse the stored list.
            if ((IndexPage.@__initialized == false)) {
                System.String[] dependencies;
                dependencies = new System.String[2];
                dependencies[0] = "/Views/Shared/BriefingTouchWithSidebar.master";
                dependencies[1] = "~/Views/RequestCookie/Index.aspx";
                IndexPage.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                IndexPage.@__initialized = true;
            }
        }
        
        [System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                return IndexPage.@__autoHandlers;
            }
            set {
                IndexPage.@__autoHandlers = value;
            }
        }
        
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        private void @__BuildControlTree(global::Calvanex.Views.RequestCookie.IndexPage @__ctrl) {
            // Assigning MasterPageFile during FrameworkInitialize happens before PreInit, the last
            // stage at which ASP.NET accepts a master page.
            this.MasterPageFile = "/Views/Shared/BriefingTouchWithSidebar.master";
            this.InitializeCulture();
            // Each name passed to AddContentTemplate has to match a ContentPlaceHolder ID in the
            // master page, or ASP.NET throws. The LiteralControl newlines are the whitespace
            // between the content blocks.
            this.AddContentTemplate("Briefing_Css", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_1)));
            global::System.Web.UI.IParserAccessor @__parser = @__ctrl;
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Briefing_Js", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_2)));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Briefing_Content", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_3)));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n"));
            this.AddContentTemplate("Briefing_Sidebar", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_4)));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n"));
            this.AddContentTemplate("Briefing_SidebarFooter", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_5)));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n"));
            this.AddContentTemplate("Briefing_SidebarBottom", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_6)));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n"));
        }
        
        private void @__BuildControl__bctrl_1(global::System.Web.UI.Control @__ctrl) {
            global::System.Web.UI.IParserAccessor @__parser = @__ctrl;
            // .long-downloading starts hidden. At 991px and narrower, the media query shows
            // #mobile-sidebar, hides #sidebar-container and trims the spacing of the *-with-error
            // classes that the script adds after a rejected PIN.
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n    <style>\n        .long-downloading {\n            display: none;\n        }\n\n        .error-content {\n            width: 500px;\n        }\n\n        #error .error-img {\n            width: 150px;\n        }\n\n        #container {\n            display: table-cell;\n            vertical-align: middle;\n            text-align: center;\n        }\n        #search-table, #pin-edit-dialog {\n            display: inline-block;\n        }\n\n        .sidebar-footer .briefing-button {\n            font-size: 16px;\n            height: 68px;\n            width: 100%;\n        }\n\n        @media only screen and (max-width: 991px) {\n            #mobile-sidebar {\n                display: block;\n            }\n\n            #sidebar-container {\n                display: none;\n            }\n\n            .panel-with-error {\n                padding-top: 10px !important;\n            }\n\n            .numbers-with-error {\n                padding-top: 10px !important;\n            }\n\n            .controls-with-error {\n                margin-top: 0px !important;\n            }\n\n            .controls-mobile-with-error {\n                padding-top: 20px !important;\n            }\n        }\n    </style>\n"));
        }
        
        private void @__Render__bctrl_2(global::System.Web.UI.HtmlTextWriter @__output, global::System.Web.UI.Control parameterContainer) {
            @__output.Write("\n    ");

            Platform.RenderExtensions("/briefing/validate/js");

            // A form that fails validation only turns .dialog-title red and sends nothing.
            // Otherwise the BindingKey cookie (the entered PIN) and the TerminalType cookie are
            // created before the CheckPin request, each with 7 as createCookie's third argument.
            // ClearTerminalCookies deletes the same two names.
            @__output.Write("<script>\n        var ClearTerminalCookies = function () {\n            TerminalRegistrator.deleteCookie(\'BindingKey\');\n            TerminalRegistrator.deleteCookie(\'TerminalType\');\n        }\n\n        dialogSubmit = function () {\n            var form = $(\"#pin-edit-dialog\").find(\'form\');\n            if (!form.valid()) {\n                $(\".dialog-title\").css(\"color\", \"red\");\n                return;\n            }\n            TerminalRegistrator.createCookie(\'BindingKey\', form[0].elements[\"Pin\"].value, 7);\n            TerminalRegistrator.createCookie(\'TerminalType\', \'");
            // ToString on the enum member gives its name, so the cookie holds "Pin" rather than a
            // number.
            @__output.Write(Calvanex.Briefing.Domain.NotPersisted.TerminalType.Pin.ToString());
            @__output.Write("\', 7);\n            $.ajax({\n                url: \"");
            // Url.Action builds the CheckPin URL from the route table. jQuery's cache: false adds
            // a timestamp parameter so the browser never answers this GET from cache.
            @__output.Write(Url.Action("CheckPin", "RequestCookie"));
            // A reply equal to true redirects through TerminalRegistrator with the model's return
            // URL, method and query. A reply carrying errortext shows that text and adds the error
            // classes. ClearTerminalCookies runs at the end of every success callback, and the
            // error callback shows "terminal error" and clears the cookies as well.
            @__output.Write("\",\n                data: { pin: form[0].elements[\"Pin\"].value },\n                cache: false,\n                success: function (data) {\n                    if (data == true) {\n                        TerminalRegistrator.terminalRecieved = true;\n                        TerminalRegistrator.redirect(\'");
            @__output.Write(Model.ReturnUrl);
            @__output.Write("\', \'");
            @__output.Write(Model.Method);
            @__output.Write("\', \'");
            @__output.Write(Model.Query);
            // On load, both keyboards are bound to #Pin with a length of 4 and dialogSubmit as
            // callback. Global ajaxError handlers are removed from document, and onError points at
            // showKeyboard, which swaps the search table for the PIN dialog.
            @__output.Write("\');\n                    }\n\n                    if (data.errortext != undefined) {\n                        $(\"#pin-edit-dialog-error\").text(data.errortext);\n                        $(\"#pin-edit-dialog-error\").show();\n                        $(\"#numbers\").addClass(\"numbers-with-error\");\n                        $(\"#controls\").addClass(\"controls-with-error\");\n                        $(\"#panel\").addClass(\"panel-with-error\");\n                        $(\"#controls-mobile\").addClass(\"controls-mobile-with-error\");\n                    }\n\n                    ClearTerminalCookies();\n                },\n                error: function () {\n                    $(\"#pin-edit-dialog-error\").text(\"terminal error\");\n                    $(\"#pin-edit-dialog-error\").show();\n                    ClearTerminalCookies();\n                }\n            });\n        };\n\n        showKeyboard = function () {\n            $(\"#search-table\").hide();\n            $(\'#pin-edit-dialog\').show();\n        }\n\n        $(function () {\n            KeyboardPanelInput.Init($(\"#Pin\"), 4, dialogSubmit);\n            MobileKeyboardPanelInput.Init($(\"#Pin\"), 4, dialogSubmit);\n\n            $(document).off(\'ajaxError\');\n\n            TerminalRegistrator.terminalRecieved = false;\n            TerminalRegistrator.onError = showKeyboard;\n            TerminalRegistrator.portsCount = ");
            // The count is written as a bare number, so portsCount is a JavaScript number, not a
            // string.
            @__output.Write(Model.Ports.Count);
            @__output.Write(";\n            if (TerminalRegistrator.portsCount > 0) {\n                ");
            // One requestTerminal call is emitted per port, so a model with two ports produces two
            // calls, each with the same return URL, method and query. With no ports, the else
            // branch shows the keyboard at once.
            foreach (int p in Model.Ports) {
                @__output.Write("\n                TerminalRegistrator.requestTerminal(");
                @__output.Write(p);
                @__output.Write(", \'");
                @__output.Write(Model.ReturnUrl);
                @__output.Write("\', \'");
                @__output.Write(Model.Method);
                @__output.Write("\', \'");
                @__output.Write(Model.Query);
                @__output.Write("\');\n                ");
            }
            @__output.Write("\n            }\n            else {\n                showKeyboard();\n            }\n        });\n    </script>\n");
        }
        
        private void @__BuildControl__bctrl_2(global::System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Render__bctrl_2));
        }
        
        private void @__Render__bctrl_3(global::System.Web.UI.HtmlTextWriter @__output, global::System.Web.UI.Control parameterContainer) {
            @__output.Write("\n    <div id=\"container\">\n        <table id=\"search-table\">\n            <tbody>\n                <tr>\n                    <td class=\"error-img\">\n                        <img src=\"");
            @__output.Write(HttpUtility.HtmlEncode(Url.Content("~/Content/Images/loader.gif")));
            @__output.Write("\" />\n                    </td>\n                    <td class=\"error-content\">\n                        <h1>\n                            <span class=\"error-title\">");
            // The failed-search text appears twice: in the hidden .long-downloading heading, and
            // as the starting text of the hidden error heading, which the script overwrites before
            // showing it.
            @__output.Write(Calvanex.I18N.Shared.SearchingTreminal);
            @__output.Write("</span>\n                        </h1>\n                        <div class=\"long-downloading\">\n                            <h2>");
            @__output.Write(Calvanex.I18N.Shared.SearchingTreminalFailed);
            @__output.Write("</h2>\n                        </div>\n                    </td>\n                </tr>\n            </tbody>\n        </table>\n        <div id =\"pin-edit-dialog\" style=\"display: none\">\n            <h1 id=\"pin-edit-dialog-error\" style=\"display: none;color: red;\" >");
            @__output.Write(Calvanex.I18N.Shared.SearchingTreminalFailed);
            @__output.Write("</h1>\n            ");
            // The partial receives this page's model. dialogSubmit finds the form as the one
            // inside #pin-edit-dialog, so the partial has to stay inside this div.
            Html.RenderPartial("PinInput", Model);
            @__output.Write("</div>\n    </div>\n");
        }
        
        private void @__BuildControl__bctrl_3(global::System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Render__bctrl_3));
        }
        
        private void @__BuildControl__bctrl_4(global::System.Web.UI.Control @__ctrl) {
            global::System.Web.UI.IParserAccessor @__parser = @__ctrl;
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n    <div>&nbsp</div>\n"));
        }
        
        private void @__Render__bctrl_5(global::System.Web.UI.HtmlTextWriter @__output, global::System.Web.UI.Control parameterContainer) {
            @__output.Write("\n    ");

            // Builds an exit button to Splash/Index through the Default route with the
            // sidebar-system-button class; the SidebarBottom template renders the same button.
            Html.BriefingButton("Выход", @Url.RouteUrl("Default", new { controller = "Splash", action = "Index" }), new { @class="sidebar-system-button" });
        }
        
        private void @__BuildControl__bctrl_5(global::System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Render__bctrl_5));
        }
        
        private void @__Render__bctrl_6(global::System.Web.UI.HtmlTextWriter @__output, global::System.Web.UI.Control parameterContainer) {
            @__output.Write("\n    ");

            Html.BriefingButton("Выход", @Url.RouteUrl("Default", new { controller = "Splash", action = "Index" }), new { @class="sidebar-system-button" });
        }
        
        private void @__BuildControl__bctrl_6(global::System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Render__bctrl_6));
        }
        
        /// <summary>
        /// Base setup runs first, then the control tree (master page and content templates), then
        /// the shared file dependencies built in the constructor are attached.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(IndexPage.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(IndexPage.@__fileDependencies);
        }
        
        public override int GetTypeHashCode() {
            // Returns a fixed value for this page type.
            return 1360734827;
        }
    }
}
