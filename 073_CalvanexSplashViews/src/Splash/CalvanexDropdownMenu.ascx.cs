/*
 * Renders a fixed Bootstrap dropdown whose button text and items come entirely from Knockout
 * bindings, so it shows nothing useful until a view model exposing nodes(), selectedNode(),
 * selectNode, getNodeName and getNodeValue is bound to an ancestor element. ClusterIndexPage's
 * script defines a viewModel with those members and binds it to #header.
 */
namespace Calvanex.Splash.Views.Splash
{
    using System;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    
    
    public class CalvanexDropdownMenuUserControl : System.Web.Mvc.ViewUserControl {
        
        /// <summary>
        /// Static and shared by all instances; only the constructor touches it.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        private static int @__autoHandlers;
        
        [global::System.Obsolete()]
        protected override int AutoHandlers {
            get {
                return CalvanexDropdownMenuUserControl.@__autoHandlers;
            }
            set {
                CalvanexDropdownMenuUserControl.@__autoHandlers = value;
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

        /// <summary>
        /// Sets the virtual path the control is known by; unlike the pages here, it registers no
        /// placeholders or file dependencies.
        /// </summary>
        public CalvanexDropdownMenuUserControl() {
            this.AppRelativeVirtualPath = "~/Views/Splash/CalvanexDropdownMenu.ascx";
            if ((CalvanexDropdownMenuUserControl.@__initialized == false)) {
                CalvanexDropdownMenuUserControl.@__initialized = true;
            }
        }
        
        /// <summary>
        /// The whole control is one literal string with no server-side code, so every dynamic part
        /// happens in the browser through the data-bind attributes.
        /// </summary>
        private void __BuildControlTree(CalvanexDropdownMenuUserControl __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            // Items get selected-option by comparing each Id with selectedNode().Id, or with ''
            // when nothing is selected, so with no selection no item with a non-empty Id is
            // marked. The label and items carry refresh-dropdown-language and a value binding that
            // refreshLanguage reads to retranslate them; an empty value leaves the bound text
            // unchanged.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("<div class=\"dropdown navbar-nav me-auto nav-select-list\">\n    <button class=\"form-select-custom btn\" type=\"button\" id=\"dropdownMenuButton1\" data-bs-toggle=\"dropdown\" aria-expanded=\"false\">\n        <span class=\"refresh-dropdown-language\" data-bind=\"value: getNodeValue(selectedNode()), text: getNodeName(selectedNode())\"></span>\n    </button>\n    <div class=\"dropdown-menu\" aria-labelledby=\"dropdownMenuButton1\" data-bind=\"foreach: nodes()\">\n        <a class=\"cp-dropdown__select-option dropdown-item refresh-dropdown-language\" data-bind=\"value: $root.getNodeValue($data), text: $root.getNodeName($data), click: $root.selectNode, css: { \'selected-option\': Id == ($root.selectedNode() ? $root.selectedNode().Id : \'\') }\" ></a>\n    </div>\n</div>"));
        }
        
        /// <summary>
        /// Builds the literal tree after base initialisation, with the string resource pointer set
        /// between the two steps.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(CalvanexDropdownMenuUserControl.@__stringResource, 0);
            this.__BuildControlTree(this);
        }
    }
}
