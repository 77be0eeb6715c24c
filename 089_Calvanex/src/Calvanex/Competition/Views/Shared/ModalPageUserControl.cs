/*
 * Emits an inline script, a style block and a #modal-page overlay that client code drives through
 * UpdateModalState. A 'Freeze' state shows the overlay with a localized message, 'Unfreeze' hides
 * it, and any other state id does nothing. The two localized strings are read from Calvanex.I18N
 * at render time and escaped into JavaScript string literals.
 */
namespace Calvanex.Competition.Views.Shared {
    using Calvanex.UI.Helpers;
    
    using Calvanex.I18N;
    
    public class ModalPageUserControl : Calvanex.Core.Mvc.CalvanexViewUserControl {
        private static bool @__initialized;

        private static object @__stringResource;

        /// <summary>
        /// Static backing store for AutoHandlers, shared by every instance of this control.
        /// </summary>
        private static int @__autoHandlers;

        public ModalPageUserControl() {
            this.AppRelativeVirtualPath = "~/Views/Shared/ModalPage.ascx";
            if ((global::Calvanex.Competition.Views.Shared.ModalPageUserControl.@__initialized == false)) {
                global::Calvanex.Competition.Views.Shared.ModalPageUserControl.@__initialized = true;
            }
        }

        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }

        [System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                return global::Calvanex.Competition.Views.Shared.ModalPageUserControl.@__autoHandlers;
            }
            set {
                global::Calvanex.Competition.Views.Shared.ModalPageUserControl.@__autoHandlers = value;
            }
        }

        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// The script calls $ and expects jQuery to be loaded on the page already. In 'Freeze' with
        /// a lastAnsweredTableName, the first '{0}' in the HasAnswered text is replaced by that
        /// name; for example, a text of '{0} answered' and the name 'Table 3' give 'Table 3
        /// answered'. Without the name, ExpectTheNextQuestion is shown. LockOn and LockOff swap the
        /// two CSS classes that show or hide the full-screen overlay.
        /// </summary>
        private void @__RenderTree(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            __output.Write("<script>\nfunction LockOn() {\n    $(\'#modal-page\').removeClass(\'LockOff\').addClass(\'Lo" +
                    "ckOn\');\n}\n\nfunction LockOff() {\n    $(\'#modal-page\').removeClass(\'LockOn\').addClass(" +
                    "\'LockOff\');\n}\n\nfunction UpdateModalState(stateId, data) {\n    if (stateId === \'" +
                    "Freeze\') {\n        if (!data) data = {};\n        var message;\n        if (dat" +
                    "a.lastAnsweredTableName) {\n            var str = \'");
            
            // JavaScriptStringEncode escapes quotes and other special characters so the translated
            // text cannot end the single-quoted literal early.
            __output.Write(global::System.Web.HttpUtility.JavaScriptStringEncode(Calvanex.I18N.Calvanex.Competition.HasAnswered));
            
            __output.Write("\';\n            message = str.replace(\'{0}\', data.lastAnsweredTableName);\n        }" +
                    " else {\n            message = \'");
            
            __output.Write(global::System.Web.HttpUtility.JavaScriptStringEncode(Calvanex.I18N.Calvanex.Competition.ExpectTheNextQuestion));
            
            // A missing data object is replaced by an empty one before its property is read, and
            // FreezeWithMessage turns a missing message into an empty string.
            __output.Write("\';\n        }\n        FreezeWithMessage(message);\n    } else if (stateId === \'U" +
                    "nfreeze\') {\n        UnFreeze();\n    }\n}\n\nfunction FreezeWithMessage(msg) {\n   " +
                    " if (!msg) msg = \'\';\n    $(\'#modal-message\').html(msg);\n    LockOn();\n}\n\nfunc" +
                    "tion UnFreeze() {\n    LockOff();\n}\n</script>\n\n<style>\n     .LockOff {\n         " +
                    "display: none;\n         visibility: hidden;\n     }\n\n    .LockOn {\n        disp" +
                    "lay: block;\n        visibility: visible;\n        position: fixed;\n        z" +
                    "-index: 10000;\n        top: 0;\n        left: 0;\n        width: 100%;\n        " +
                    "height: 100%;\n        background-color: rgba(45, 45, 45, 0.83);\n        text" +
                    "-align: center;\n        padding-top: 20%;\n    }\n\n    #modal-body {\n        w" +
                    "idth: 50%;\n        margin: 0 auto;\n        padding: 86px 1px;\n        border" +
                    "-radius: 8px;\n        background: #fff;\n    }\n\n    #modal-message {\n        fo" +
                    "nt-size: 40px;\n    }\n</style>\n\n<div id=\"modal-page\">\n    <div id=\"modal-body\">" +
                    "\n        <span id=\"modal-message\"></span>\n    </div>\n</div>");
        }
        
        /// <summary>
        /// The render delegate makes __RenderTree the only source of this control's output.
        /// </summary>
        private void @__BuildControlTree(Calvanex.Competition.Views.Shared.ModalPageUserControl @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderTree));
        }
        
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(global::Calvanex.Competition.Views.Shared.ModalPageUserControl.@__stringResource, 0);
            this.@__BuildControlTree(this);
        }
    }
}
