/*
 * Shows a fixed warning inside the Popup master: a centered table with an attention image and a
 * message that the materials are reachable only through a proxy server. The page has no model and
 * no render delegates. FrameworkInitialize sets the master and adds one literal to the
 * Calvanex_Body placeholder. Dependencies for the master and this view are resolved once per type
 * in the constructor.
 */
#pragma warning disable 1591

namespace Calvanex.ShowInstruction.Views.ShowBriefing {
    
    
    /// <summary>
    ///NotAvailablePage
    ///</summary>
    public class NotAvailablePage : Calvanex.Core.Mvc.CalvanexViewPage, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.IHttpHandler {
        
        /// <summary>
        /// The static flag lets only the first instance build the dependency array.
        /// </summary>
        private static bool __initialized;
        
        private static object __stringResource;
        
        /// <summary>
        /// Shared by all instances and attached to each one in FrameworkInitialize.
        /// </summary>
        private static object __fileDependencies;
        
        private static int __autoHandlers;
        
        public NotAvailablePage() {
            this.AppRelativeVirtualPath = "~/Views/ShowBriefing/NotAvailable.aspx";
            if (!__initialized) {
                string[] dependencies = new string[2];
                dependencies[0] = "/Views/Shared/Popup.master";
                dependencies[1] = "~/Views/ShowBriefing/NotAvailable.aspx";
                __fileDependencies = this.GetWrappedFileDependencies(dependencies);
                __initialized = true;
            }
        }
        
        [global::System.Obsolete]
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
                return ((System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// The direct cast throws InvalidCastException if the configured profile is not a
        /// DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        private void __BuildControlTree(NotAvailablePage __ctrl) {
            this.MasterPageFile = "/Views/Shared/Popup.master";
            this.InitializeCulture();
            // Calvanex_Body must match a placeholder ID in Popup.master for the warning to appear.
            this.AddContentTemplate("Calvanex_Body", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_48)));
        }

        private void __BuildControl__bctrl_48(global::System.Web.UI.Control __ctrl) {
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            // Fixed markup; the image src is rooted at /Content rather than resolved through
            // Url.Content.
            __parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n    <center>\n        <table id=\"error\" style=\"max-width: 615px;\">\n            <tbody>\n            <tr>\n                <td class=\"error-img\">\n                    <img src=\"/Content/Images/attention.gif\" alt=\"WARNING!\">\n                </td>\n                <td class=\"warning-message-content\">\n                    <h2>Материалы доступны только через прокси сервер. Пожалуйста обратитесь к администратору сервера.</h2>\n                </td>\n            </tr>\n            </tbody>\n        </table>\n    </center>\n"));
        }
        /// <summary>
        /// The master and template are set before the shared dependencies are attached, in the same
        /// order as the instruction-set page.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
            base.AddWrappedFileDependencies(__fileDependencies);
        }
        /// <summary>
        /// Returns a constant, so every instance reports the same type hash.
        /// </summary>
        public override int GetTypeHashCode() {
            return 760720436;
        }
    }
}
#pragma warning restore 1591
