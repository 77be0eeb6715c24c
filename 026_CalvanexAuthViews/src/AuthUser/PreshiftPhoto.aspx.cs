/*
 * Renders the pre-shift photo step of user authorization as a page inside a shared touch layout
 * with a sidebar. The build method fills five named layout sections: inline script, style
 * overrides, a participant sidebar, the camera area with a snapshot button, and a footer with
 * cancel and enter forms. The inline script links the webcam to the page. When the camera goes
 * live it runs a five-second countdown and then presses the snapshot button. After repeated camera
 * errors it presses the enter button instead. Static fields hold the file dependency list, which
 * the first instance builds and every later instance reuses during framework initialization.
 */
namespace Calvanex.Auth.Views.AuthUser
{
    using System;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.Profile;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    
    using Calvanex.Auth.ViewModels;
    using Calvanex.Briefing.UI;
    using Calvanex.Core.Mvc;
    using Calvanex.UI.Helpers;
    using Calvanex.UI.Mvc;
    /// <summary>
    /// Strongly typed on the photo view model; the session marker interface gives the handler
    /// session state access, which the model-driven rendering may rely on.
    /// </summary>
    public class PreshiftPhotoPage : CalvanexViewPage<PreshiftPhotoViewModel>, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler   {
        
        
        static object @__stringResource;
        
        /// <summary>
        /// Wrapped dependency set for the layout and this page, shared by all instances and
        /// attached to each one in FrameworkInitialize.
        /// </summary>
        static object @__fileDependencies;

        static int @__autoHandlers;

        /// <summary>
        /// Guards the one-time dependency setup in the constructor; once it is true, later
        /// instances skip building the array.
        /// </summary>
        static bool @__initialized = false;
    
        #region Master

        /// <summary>
        /// Sets the virtual path before anything else. The first instance then records the layout
        /// file and this page as dependencies, so a change to either one invalidates the page.
        /// </summary>
        public PreshiftPhotoPage() {
            this.AppRelativeVirtualPath = "~/Views/AuthUser/PreshiftPhoto.aspx";
            if ((global::Calvanex.Auth.Views.AuthUser.PreshiftPhotoPage.@__initialized == false)) 
            {
                string[] @__wrappedFileDependencies = new string[2];
                @__wrappedFileDependencies[0] = "/Views/Shared/BriefingTouchWithSidebar.master";
                @__wrappedFileDependencies[1] = "~/Views/AuthUser/PreshiftPhoto.aspx";
                @__fileDependencies = GetWrappedFileDependencies(@__wrappedFileDependencies);
                @__initialized = true;
            }
        }

        /// <summary>
        /// Backed by a static field, so a value set through any instance is seen by all of them.
        /// </summary>
        [Obsolete]
        protected override int AutoHandlers {
            get {
                return @__autoHandlers;
            }
            set {
                @__autoHandlers = value;
            }
        }
    
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return ((HttpContext)(this.Context)).ApplicationInstance;
            }
        }
        
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        #endregion
        
        #region Build Method
        
        /// <summary>
        /// The layout must be assigned before the content templates are added, because each
        /// template name has to match a placeholder in that layout. The literal controls in between
        /// carry only whitespace.
        /// </summary>
        private void @__BuildControlTree(PreshiftPhotoPage @__ctrl) {
            @__ctrl.MasterPageFile = "/Views/Shared/BriefingTouchWithSidebar.master";
            this.InitializeCulture();
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl(" "));
            
            #line default
            #line hidden

            #line 3 "..\..\Views\AuthUser\PreshiftPhoto.aspx"
            @__ctrl.AddContentTemplate("Briefing_Js", new System.Web.UI.CompiledTemplateBuilder(@__BuildControl__bctrl26));

            #line default
            #line hidden
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            
            #line default
            #line hidden

            #line 41 "..\..\Views\AuthUser\PreshiftPhoto.aspx"
            @__ctrl.AddContentTemplate("Briefing_Css", new System.Web.UI.CompiledTemplateBuilder(@__BuildControl__bctrl27));

            #line default
            #line hidden
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            
            #line default
            #line hidden

            #line 108 "..\..\Views\AuthUser\PreshiftPhoto.aspx"
            @__ctrl.AddContentTemplate("Briefing_Sidebar", new System.Web.UI.CompiledTemplateBuilder(@__BuildControl__bctrl28));

            #line default
            #line hidden
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            
            #line default
            #line hidden

            #line 114 "..\..\Views\AuthUser\PreshiftPhoto.aspx"
            @__ctrl.AddContentTemplate("Briefing_Content", new System.Web.UI.CompiledTemplateBuilder(@__BuildControl__bctrl29));

            #line default
            #line hidden
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            
            #line default
            #line hidden

            #line 144 "..\..\Views\AuthUser\PreshiftPhoto.aspx"
            @__ctrl.AddContentTemplate("Briefing_ContentFooter", new System.Web.UI.CompiledTemplateBuilder(@__BuildControl__bctrl30));

            #line default
            #line hidden
        }

        /// <summary>
        /// Writes the script section. Extension output for the photo script key comes first, and
        /// the inline timer and webcam handlers follow it.
        /// </summary>
        private void @__Render__bctrl26(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
            @__output.Write("\n    ");
            
            #line 4 "..\..\Views\AuthUser\PreshiftPhoto.aspx"
            // Passes the current platform and the photo script path key to the extension renderer
            // ahead of the inline script.
            PlatformExtensions.RenderExtensions(base.Platform, "/briefing/auth/photo/js");

#line default
#line hidden
            // The error handler counts failures and, on the third one (count above two), enables
            // and clicks the element with id submit. The live handler enables the snapshot button
            // and starts the timer. The timer draws five second-markers and disables the element
            // with id authPreshift. Each tick marks one marker as passed. The first tick sets the
            // counter to 0, and ticks two to five raise it to 4. The sixth tick, about six seconds
            // after live, pushes it past 4, stops the interval and clicks the snapshot button.
            @__output.Write("<script>\n        function InitTimer(seconds, contentSelector) {\n            var p" +
                    "rogressLine = $(\"<div>\").addClass(\"timer-progress-line\");\n            var wrappe" +
                    "r = $(\"<div>\").addClass(\"timer-progress-line-wrapper\").appendTo(progressLine);\n" +
                    "            var results = $(\"<div>\").addClass(\"timer-seconds\").appendTo(wrapper);\n " +
                    "           for (var s = 0; s < seconds; s++) $(\"<div>\").addClass(\"timer-second\").appe" +
                    "ndTo(results);\n            $(contentSelector).append(progressLine);\n        }\n" +
                    "\n        var _webcamAttachAttempt = 0;\n\n        Webcam.on(\"error\", function () {\n " +
                    "           _webcamAttachAttempt++;\n            if (_webcamAttachAttempt > 2) {\n   " +
                    "             $(\"#submit\").enable().click();\n            }\n        });\n\n        " +
                    "Webcam.on(\"live\", function () {\n            $(\"#take-preshift-snapshot\").enable();\n         " +
                    "   StartTimer();\n        });\n\n        function StartTimer() {\n            InitTi" +
                    "mer(5, \'#timer-container\');\n            $(\"#authPreshift\").disable();\n\n          " +
                    "  var timerInterval = setInterval(function() {\n                this.passedSeconds =" +
                    " this.passedSeconds != undefined ? this.passedSeconds + 1 : 0;\n                $(" +
                    "$(\'#timer-container .timer-second\').get(this.passedSeconds)).addClass(\"timer-second" +
                    "-passed\");\n                if (this.passedSeconds > 4) {\n                    cl" +
                    "earInterval(timerInterval);\n                    $(\"#take-preshift-snapshot\").clic" +
                    "k();\n                }\n            }, 1000);\t\n        };\n    </script>\n");
        }
        
        /// <summary>
        /// Sets the script section to render through its render method instead of holding child
        /// controls.
        /// </summary>
        private void @__BuildControl__bctrl26(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__bctrl26));
        }
        
        /// <summary>
        /// The style section is one static literal. Up to a 768px viewport width it hides the
        /// sidebar table rows and stretches the camera, snapshot image and buttons to full width.
        /// </summary>
        private void @__BuildControl__bctrl27(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    <style>\n        #bottom-menu .briefing-button {\n            width: 250px;" +
                    "\n        }\n        @media only screen and (max-width: 768px) {\n            #si" +
                    "debar .sidebar-table-row-group {\n                display: none;\n            }\n" +
                    "\n            #preshiftTakePhotoButton {\n        " +
                    "        width: 100%;\n            }\n\n            #timer-container {\n               " +
                    " width: auto;\n            }\n\n            .auth-photo-container {\n               " +
                    " width: calc(100vw - 70px);\n                height: 386px;\n            }\n\n       " +
                    "     #snapshot-result img {\n                object-fit: contain;\n            }\n" +
                    "\n            #camera-container,\n            #snapshot-result,\n            #snapshot" +
                    "-result img {\n                width: 100% !important;\n                height: 100%" +
                    " !important;\n            }\n\n            .footer-buttons .briefing-button,\n        " +
                    "    #take-preshift-snapshot\n            {\n                height: 59px;\n        " +
                    "    }\n\n            #bottom-menu .briefing-button {\n                width: 100%;" +
                    "\n                margin: 0 0 20px 0;\n            }\n\n            #content {\n   " +
                    "             margin: 0px;\n            }\n\n            .step {\n                displ" +
                    "ay: flex;\n            }\n\n            .step .step-bullet{\n                flex-s" +
                    "hrink: 0;\n            }\n        }\n    </style>\n"));
        }
        
        /// <summary>
        /// Renders the sidebar. The signed-in participant always appears with id
        /// current-participant. The other participants are added only for destinations other than
        /// the two manager modes.
        /// </summary>
        private void @__Render__bctrl28(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
            @__output.Write("\n    ");
            
            #line 109 "..\..\Views\AuthUser\PreshiftPhoto.aspx"
            SessionParticipantExtensions.AuthSessionParticipant(base.Html, this.Model.Login, new System.Collections.Generic.Dictionary<string, object> { { "id", "current-participant" } });

#line default
#line hidden
            
            #line 110 "..\..\Views\AuthUser\PreshiftPhoto.aspx"
            // For a manager visitor or incognito destination the participants list is left out
            // entirely.
            if (this.Model.Destination != SplashscreenButtons.ManagerVisitor && this.Model.Destination != SplashscreenButtons.ManagerIncognito)
            {
                SessionParticipantExtensions.AuthSessionParticipants(base.Html, this.Model.OtherLogins, new { id = "participants" });
            }

#line default
#line hidden
        }
        
        private void @__BuildControl__bctrl28(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__bctrl28));
        }
        
        /// <summary>
        /// Renders the main content: a heading, step 2 of the flow, an empty timer container that
        /// the script fills, and the camera and snapshot containers inside a fixed photo frame.
        /// </summary>
        private void @__Render__bctrl29(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
            @__output.Write("\n    <h1>Авторизация</h1>\n\t<div>\n\t\t");
            
            #line 117 "..\..\Views\AuthUser\PreshiftPhoto.aspx"
            // Passes the step number and an already HTML-encoded instruction string with guillemet
            // entities.
            StepExtensions.StepHeader(base.Html, 2, "Пожалуйста, посмотрите в камеру и нажмите кнопку &laquo;Сфотографировать&raquo;");

#line default
#line hidden
            @__output.Write("</div>\n    <div id=\"timer-container\" style=\"margin-bottom: 20px;\"></div>\n    <" +
                    "div>\n        <div class=\"auth-photo-container\">\n            <div id=\"camera-co" +
                    "ntainer\"></div>\n            <div id=\"snapshot-result\"></div>\n        </div>\n  " +
                    "  </div>\n    <div id=\"preshiftTakePhotoButton\">\n        ");
            
            #line 126 "..\..\Views\AuthUser\PreshiftPhoto.aspx"
            // The id take-preshift-snapshot ties this button to the script, which enables it when
            // the camera goes live and clicks it when the countdown ends.
            ButtonExtensions.BriefingButton(
                base.Html,
                "Сфотографировать",
                new { id = "take-preshift-snapshot", style = "margin-top:20px; text-transform: uppercase;" });
            
            #line default
            #line hidden
            @__output.Write("</div>\n");
        }
        
        private void @__BuildControl__bctrl29(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__bctrl29));
        }
        
        /// <summary>
        /// Renders the footer: a divider, then a bottom menu that holds two independent forms.
        /// </summary>
        private void @__Render__bctrl30(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
            @__output.Write("\n    <hr class=\"strike\" />\n    \n    ");
            
            #line 145 "..\..\Views\AuthUser\PreshiftPhoto.aspx"
            // The lambda gets the typed helper, so the hidden fields below bind to the view model
            // properties by expression.
            BottomMenuExtensions.BottomMenu(base.Html, (System.Web.Mvc.HtmlHelper<PreshiftPhotoViewModel> model) =>
{

    // The cancel form targets the user controller's photo-cancel action, with the login id and
    // session id as route values. It also posts the subdivision, worker, destination and
    // multi-user settings as hidden fields.
    model.MenuForm("CancelPhoto", "AuthUser", new { id = Model.Login.Id, sessionId = Model.Session.Id }, () =>
    {
        model.RenderHiddenFor(m => m.SubdivisionId);
        model.RenderHiddenFor(m => m.WorkerId);
        model.RenderHiddenFor(m => m.Destination);
        model.RenderHiddenFor(m => m.AllowMultipleUsers);
        model.RenderHiddenFor(m => m.SingleSubdivisonLogin);
        model.RenderHiddenFor(m => m.SubdivisionLimitation);

        // This submit button also passes ForceDelete and false to the button helper.
        model.BriefingSubmit("Отмена", "ForceDelete", false);
    });

   // The enter form targets the pre-shift briefing controller's begin action, with an extra action
   // route value of PreshiftBriefing.
   model.MenuForm("Begin", "PreshiftBriefing", new { action = "PreshiftBriefing" }, () =>
    {
        model.RenderHiddenFor(m => m.WorkerId);
        model.RenderHiddenFor(m => m.LoginId);
        // The evidence field gets the fixed id evidence, so client code can look it up by that id.
        model.RenderHiddenFor(m => m.Login.Evidence, new { id = "evidence" });
        // The id submit is the one the webcam error handler clicks after its third failure. The
        // form can therefore be posted without the snapshot ever being pressed.
        model.BriefingSubmit("Вход", new { id = "submit" });
    });
});


#line default
#line hidden
        }
        
        private void @__BuildControl__bctrl30(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__bctrl30));
        }
        #endregion
        
        #region Framework Initialization

        /// <summary>
        /// The order matters: the base setup runs first, then the string resource pointer is set,
        /// then the control tree is built (which assigns the layout), and the shared file
        /// dependencies are attached last.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(global::Calvanex.Auth.Views.AuthUser.PreshiftPhotoPage.@__stringResource, 0);
            @__BuildControlTree(this);
            AddWrappedFileDependencies(global::Calvanex.Auth.Views.AuthUser.PreshiftPhotoPage.@__fileDependencies);
        }
        
        /// <summary>
        /// A fixed value that identifies this page type to the page framework.
        /// </summary>
        public override int GetTypeHashCode() {
            return 423008247;
        }
        #endregion
    }
}
