/*
 * Emits a modal dialog shell, its CSS and three small script functions in one pass, with no model.
 * The dialog sits inside #background, which starts with display: none, so nothing shows until page
 * script reveals it. pasteTitle and pasteBody fill the empty title and body divs, and
 * closeModalWindow, also wired to the header's close button, hides the overlay again. Only the
 * close icon's URL is computed per request; the rest is fixed text.
 */
namespace Calvanex.Views.Shared
{
    using System;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Profile;
    using System.Web.Routing;
    
    
    public class BriefingModalWindowUserControl : System.Web.Mvc.ViewUserControl {
        
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        private static int @__autoHandlers;
        
        public BriefingModalWindowUserControl() {
            this.AppRelativeVirtualPath = "~/Views/Shared/BriefingModalWindow.ascx";
            if ((BriefingModalWindowUserControl.@__initialized == false)) {
                BriefingModalWindowUserControl.@__initialized = true;
            }
        }
        
        [System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                return BriefingModalWindowUserControl.@__autoHandlers;
            }
            set {
                BriefingModalWindowUserControl.@__autoHandlers = value;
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
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__RenderTree(global::System.Web.UI.HtmlTextWriter @__output, global::System.Web.UI.Control parameterContainer) {
            // .briefing-modal-window centers the dialog by putting its top-left corner at the
            // middle of the parent with left/top 50%, then pulling it back by half its own size
            // with translate(-50%,-50%). .modal-window-title is declared twice: the later rule's
            // color #525252 wins over the earlier #171717, while font-size 24px from the first
            // rule still applies. #background lists position twice, so browsers that ignore
            // -ms-page keep position: fixed.
            @__output.Write("<style>\n     .modal-window-header { \n         padding-top: 15.5px; \n         padding-bottom: 15.5px; \n         padding-left: 15px;\n         padding-right: 15px;\n         border-bottom: 1px solid #e5e5e5;\n     } \n\n    .modal-window-title {\n        font-size: 24px;\n        font-family: Arial;\n        font-stretch: condensed;\n        color: #171717;\n    }\n\n    .modal-window-body {\n        font-size: 19px;\n        padding-left: 15px;\n        padding-right: 15px;\n        padding-bottom: 25px;\n        padding-top: 20px;\n        font-family: Arial;\n        font-stretch: condensed;\n        color: #171717;\n        overflow: auto;\n        max-height: 550px;\n    } \n    \n    .briefing-modal-window {\n        position: absolute;\n        left: 50%;\n        top: 50%;\n        transform: translate(-50%,-50%);\n        min-width: 200px;\n    }\n\n    .modal-window-title {\n        font-weight: bold;\n        text-align: left;\n        font-family: Arial;\n        color: #525252;\n        line-height: 1;\n    }\n\n    #background {\n        width: 100%;\n        height: 100%;\n        position: fixed;\n        position: -ms-page;\n        background-color: rgba(152,152,152,0.8);\n        top: 0;\n        z-index: 10000;\n        left: 0;\n    }\n</style>\n\n<div id=\"background\" style=\"display: none\"> \n    <div class=\"briefing-modal-window\" id=\"modal-window-container\"> \n        <div class=\"modal-dialog modal-lg max-width-limiter\"> \n            <div class=\"modal-content\"> \n                <div class=\"modal-window-header\"> \n                    <button onclick=\"closeModalWindow()\" type=\"button\" class=\"close\" data-dismiss=\"modal\" aria-label=\"Close\"> \n       ");
            // The markup is split around the icon URL because that part depends on the request.
            // The three writes must keep the img tag's src quotes balanced between them.
            @__output.Write("             <span aria-hidden=\"true\"><img src=\"");
            // Url.Content resolves the ~-prefixed path against the application root, so the icon
            // still loads when the site runs under a virtual directory.
            @__output.Write(Url.Content("~/Content/Images/helpclose-icon.png"));
            // pasteTitle and pasteBody use jQuery .html(), so their argument is parsed as markup
            // rather than shown as plain text. closeModalWindow only hides #background and leaves
            // the pasted title and body in place until they are replaced.
            @__output.Write("\"/></span></button> \n                    <div id=\"modal-window-title\" class=\"modal-window-title\"></div> \n                </div> \n                <div id=\"modal-window-body\" class=\"modal-window-body\">\n                </div> \n            </div> \n        </div> \n    </div> \n</div> \n\n<script type=\"text/javascript\">\n    function pasteTitle(text) {\n        $(\"#modal-window-title\").html(text);\n    }\n\n    function pasteBody(body) {\n        $(\"#modal-window-body\").html(body);;\n    }\n\n    function closeModalWindow() {\n        $(\"#background\").hide();\n    }\n</script>");
        }
        
        private void @__BuildControlTree(global::Calvanex.Views.Shared.BriefingModalWindowUserControl @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__RenderTree));
        }
        
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(BriefingModalWindowUserControl.@__stringResource, 0);
            this.@__BuildControlTree(this);
        }
    }
}
