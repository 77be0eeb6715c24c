/*
 * Renders the briefing selection page inside the BriefingIntroUser master page. When the model has
 * courses, it shows a POST form to View/Index that lists each course as a radio option; otherwise
 * it shows a no-briefings heading and a script that goes to the Auth reset action on any click or
 * after 20 seconds. The constructor stores the page and master file dependencies once, in static
 * fields. FrameworkInitialize then builds the control tree, which registers a content template
 * that renders through __Render__bctrl_39, and attaches those dependencies. The closing script
 * keeps the hidden isResponsive and is-ispring fields matched to the checked radio and enables
 * submit only once one is chosen.
 */
namespace Calvanex.Briefing.Intro.Views.View {
    /// <summary>
    ///Select 的页类
    ///</summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class SelectPage : Calvanex.Core.Mvc.CalvanexViewPage<Calvanex.Briefing.Intro.ViewModels.SelectBriefingViewModel>, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static, so the first constructed instance fills __fileDependencies and every later
        /// instance skips that work.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Handed to SetStringResourcePointer in FrameworkInitialize with offset 0.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Written by the constructor and read by FrameworkInitialize, so it is already filled
        /// whenever an instance initializes.
        /// </summary>
        private static object @__fileDependencies;
        
        private static int __autoHandlers;
        
        public SelectPage() {
            this.AppRelativeVirtualPath = "~/Views/View/Select.aspx";
            if ((global::Calvanex.Briefing.Intro.Views.View.SelectPage.@__initialized == false)) {
                string[] @__dependencies = new string[2];
                @__dependencies[0] = "/Views/Shared/BriefingIntroUser.master";
                @__dependencies[1] = "~/Views/View/Select.aspx";
                // The master is given as a root-relative path and the page as an app-relative one;
                // both are wrapped together into one shared object.
                global::Calvanex.Briefing.Intro.Views.View.SelectPage.@__fileDependencies = this.GetWrappedFileDependencies(@__dependencies);
                global::Calvanex.Briefing.Intro.Views.View.SelectPage.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Backed by a static field, so a value set through one instance is seen by all instances.
        /// </summary>
        [System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                return global::Calvanex.Briefing.Intro.Views.View.SelectPage.__autoHandlers;
            }
            set {
                global::Calvanex.Briefing.Intro.Views.View.SelectPage.__autoHandlers = value;
            }
        }
        
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        /// A direct cast, so a profile object of another type throws InvalidCastException here.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        private void @__BuildControlTree(global::Calvanex.Briefing.Intro.Views.View.SelectPage @__ctrl) {
            this.MasterPageFile = "/Views/Shared/BriefingIntroUser.master";
            this.InitializeCulture();
            // The key ties this template to the matching placeholder in the master page set just
            // above.
            this.AddContentTemplate("Calvanex_BriefingIntroUser_Content", new System.Web.UI.CompiledTemplateBuilder(this.@__BuildControl__bctrl_39));
        }
        
        private void @__Render__bctrl_39(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
            @__output.Write("\n    \n    ");
            // Enabled before BeginForm so the form and helpers rendered inside it carry client
            // validation data.
            this.Html.EnableClientValidation();
            @__output.Write("<div id=\"briefing-intro-select-container\" class=\"briefing-intro-container\">\n        ");
            System.Web.Mvc.Html.RenderPartialExtensions.RenderPartial(this.Html, "CalvanexBriefingIntroLogo");
            // An empty list takes the else branch; a null Courses collection would throw here.
            if ((this.Model.Courses.Count > 0)) {
                // Disposing the form writes the closing form tag, so the buttons below stay inside
                // it; autocomplete is turned off on the form element.
                using (System.Web.Mvc.Html.FormExtensions.BeginForm(this.Html, "Index", "View", System.Web.Mvc.FormMethod.Post, new { autocomplete = "off" })) {
                    @__output.Write(System.Web.Mvc.Html.InputExtensions.HiddenFor(this.Html, m => m.EmployeeId));
                    @__output.Write("\n                ");
                    @__output.Write(System.Web.Mvc.Html.InputExtensions.HiddenFor(this.Html, m => m.LoginId));
                    @__output.Write("\n                ");
                    // Starts at 0, and its id is overridden to is-ispring so the script can copy
                    // the chosen radio's data-ispring value into it.
                    @__output.Write(System.Web.Mvc.Html.InputExtensions.Hidden(this.Html, "IsIspringScorm", 0, new { id = "is-ispring" }));
                    // Starts as false; the script replaces it with the hidden value next to the
                    // checked radio.
                    @__output.Write("\n                <input type=\"hidden\" name=\"isResponsive\" id=\"isResponsive\" value=\"false\"/>\n\n                " +
                            "<h1>");
                    @__output.Write(Calvanex.I18N.Calvanex.BriefingIntro.Common.SelectTitle);
                    @__output.Write("</h1>\n  \n                <ul id=\"briefing-intro-briefings\" class=\"briefing-intro-check-list" +
                            "\">\n                    ");
                    foreach (Calvanex.Briefing.Intro.ViewModels.BriefingViewModel course in this.Model.Courses) {
                        @__output.Write("<li class=\"briefing-intro-check-list-item\">\n                            <table>\n         " +
                                "                       <tr>\n                                    <td class=\"checker\">\n      " +
                                "                                  <input type=\"radio\" name=\"briefingLink\" valu" +
                                "e=\"");
                        // Id and Link are joined with a pipe, so Id 7 and Link a/b give 7|a/b,
                        // which is then HTML-encoded into the radio value.
                        @__output.Write(System.Web.HttpUtility.HtmlEncode(string.Join("|", course.Id, course.Link)));
                        @__output.Write("\" data-ispring=\"");
                        @__output.Write(course.IsIspringScorm);
                        @__output.Write("\" />\n                                        <input type=\"hidden\" value=\"");
                        // Sibling of the radio; the checkedchanged handler reads it through
                        // siblings(':hidden').
                        @__output.Write(course.IsResponsive);
                        @__output.Write("\"/>\n                                    </td>\n                             " +
                                "       <td class=\"text\">\n                                        <label>");
                        @__output.Write(System.Web.HttpUtility.HtmlEncode(course.Name));
                        @__output.Write("</label>\n                                    </td>\n                        " +
                                "        </tr>\n                            </table>\n                        </li>" +
                                "\n                    ");
                    }
                    @__output.Write("</ul>\n                <div class=\"text-center\">\n                    <button id" +
                            "=\"do-exit\" type=\"button\" class=\"btn calvanex-button-alternative calvanex-btn-outline-blu" +
                            "e\">");
                    // A plain button, not a submit, so it leaves the form unsent; its click is
                    // wired to #do-exit in the closing script.
                    @__output.Write(Calvanex.I18N.Calvanex.BriefingIntro.Common.DoBack);
                    @__output.Write("</button>\n                    <button type=\"submit\" class=\"btn calvanex-button-alt" +
                            "ernative\">");
                    // The script disables this button on load and enables it only after a radio
                    // becomes checked.
                    @__output.Write(Calvanex.I18N.Calvanex.BriefingIntro.Common.DoPass);
                    @__output.Write("</button>\n                </div>\n            ");
                }
            }
            else {
                @__output.Write("<h1>");
                @__output.Write(Calvanex.I18N.Calvanex.BriefingIntro.Common.NoBriefings);
                @__output.Write("</h1>\n\n" +
                        "            <script type=\"text/javascript\">\n" +
                        "                function redirect() { window.location = '");
                // Same reset URL as the exit button, carrying the current LoginId as loginId.
                @__output.Write(this.Url.Action("ResetLoginAndBackToIndex", "Auth", new { loginId = this.Model.LoginId }));
                @__output.Write("'; }\n\n" +
                        "                $(function() {\n" +
                        "                    $(document).on('click', function() { redirect(); });\n\n" +
                        "                    setTimeout(redirect, 20000);\n" +
                        "                });\n" +
                        "            </script>\n" +
                        "        ");
            }
            // Emitted in both branches; with no courses the radio, list and #do-exit selectors
            // match nothing, so only the button styling has an effect.
            @__output.Write("</div>\n\n" +
                    "    <script type=\"text/javascript\">\n" +
                    "        $(function () {\n" +
                    "            var hiddenEl = $('#isResponsive');\n" +
                    "            $('button').addClass('gradient')\n" +
                    "                .filter(':submit').prop('disabled', true);\n\n" +
                    "            $('#briefing-intro-briefings input:radio').olimpcheckradio({\n" +
                    "                clickable: false,\n" +
                    "                alternativeView: true\n" +
                    "            }).on('checkedchanged', function (ev, checked) {\n" +
                    "                var parent = $(this).parents(\".briefing-intro-check-list-item\");\n\n" +
                    "                if (checked) {\n" +
                    "                    var value = $(ev.currentTarget).siblings(':hidden').val();\n" +
                    "                    hiddenEl.val(value);\n\n" +
                    "                    $(\"#is-ispring\").val($(ev.target).data(\"ispring\"));\n" +
                    "                    parent.addClass(\"selected\");\n" +
                    "                    $(':submit').prop('disabled', false);\n" +
                    "                } else {\n" +
                    "                    parent.removeClass(\"selected\");\n" +
                    "                }\n" +
                    "            });\n\n" +
                    "            $('#briefing-intro-briefings li').on('click', function (ev) {\n" +
                    "                $(this).find('input').data('ui-olimpcheckradio').emulateClick();\n" +
                    "            });\n\n" +
                    "            $('#do-exit').on('click', function () { window.location = '");
            // The exit button sends the user to the same Auth reset action as the empty-list
            // redirect.
            @__output.Write(this.Url.Action("ResetLoginAndBackToIndex", "Auth", new { loginId = this.Model.LoginId }));
            @__output.Write("' });\n        })\n    </script>\n\n");
        }
        
        private void @__BuildControl__bctrl_39(System.Web.UI.Control @__ctrl) {
            // The content control draws itself through this delegate rather than through child
            // controls.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__bctrl_39));
        }
        
        /// <summary>
        /// The base call runs first, then the tree is built so the master and template are set
        /// before dependencies are attached and input validation is switched on.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::Calvanex.Briefing.Intro.Views.View.SelectPage.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::Calvanex.Briefing.Intro.Views.View.SelectPage.@__fileDependencies);
            // Marks the request collections for validation, which happens when they are later
            // read.
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a fixed constant rather than a value computed per instance.
        /// </summary>
        public override int GetTypeHashCode() {
            return 313395376;
        }
    }
}
