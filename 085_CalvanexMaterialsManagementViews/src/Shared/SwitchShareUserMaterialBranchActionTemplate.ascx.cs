/*
 * Emits a global toggleShare script and a doT client template with the id share-action, for a
 * ShareUserBranchViewModel. The template shows an active or inactive globe icon according to the
 * row's IsShared, and both icons call toggleShare on click. toggleShare posts the negated state to
 * the Share action of Model.Controller and updates IsShared from the reply. FrameworkInitialize
 * makes __RenderTree the render delegate.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Caching;
using System.Web.Security;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;
using Calvanex.Web.Controllers.Materials;


namespace Calvanex.MaterialsManagement.Views.Shared {
    /// <summary>
    /// SwitchShareUserMaterialBranchActionTemplateUserControl
    /// </summary>
    public  class SwitchShareUserMaterialBranchActionTemplateUserControl : System.Web.Mvc.ViewUserControl<Calvanex.Web.Controllers.Materials.ShareUserBranchViewModel> {
        
        /// <summary>
        /// Static flag set on first construction and read only by the constructor.
        /// </summary>
        private static bool __initialized;
        private static object __stringResource;
        
        /// <summary>
        /// Static, so AutoHandlers is shared by every instance of this control.
        /// </summary>
        private static int __autoHandlers;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public  SwitchShareUserMaterialBranchActionTemplateUserControl() {
            // Ties the instance to its .ascx markup path.
            this.AppRelativeVirtualPath = "~/Views/Shared/SwitchShareUserMaterialBranchActionTemplate.ascx";
            if ((global::Calvanex.MaterialsManagement.Views.Shared.SwitchShareUserMaterialBranchActionTemplateUserControl.__initialized == false)) {
				global::Calvanex.MaterialsManagement.Views.Shared.SwitchShareUserMaterialBranchActionTemplateUserControl.__initialized = true;
            }
        }
        
		/// <summary>
		/// Controls the bindings applied automatically at the start of the control's lifetime.
		/// </summary>
		[global::System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                return global::Calvanex.MaterialsManagement.Views.Shared.SwitchShareUserMaterialBranchActionTemplateUserControl.__autoHandlers;
            }
            set {
                global::Calvanex.MaterialsManagement.Views.Shared.SwitchShareUserMaterialBranchActionTemplateUserControl.__autoHandlers = value;
            }
        }

        /// <summary>
        /// ApplicationInstance property.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return ((global::System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// Profile property.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected new global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Build the view using Literals and Generated Code.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __RenderTree(global::System.Web.UI.HtmlTextWriter __output, global::System.Web.UI.Control parameterContainer) {
            // toggleShare runs with a row view model as this. It remembers the old IsShared value,
            // and its InProgress flag makes a second click return false while a request is
            // pending. showError resets the flag.
            __output.Write("<script type=\"text/javascript\">\n    function toggleShare() {\n        var self = this, oldState = self.IsShared();\n        \n        if (typeof self.InProgress === 'undefined')\n            self.InProgress = false;\n\n        if (self.InProgress === true)\n            return false;\n\n        function showError(message) {\n            $.Calvanex.showNewError(message);\n            self.InProgress = false;\n        }\n        \n        self.InProgress = true;\n        $.ajax({\n            url: '");
            
            #line 24 "..\..\Views\Shared\SwitchShareUserMaterialBranchActionTemplate.ascx"
// The Share URL is resolved on the server from Model.Controller, so the script posts to the
// controller the view model names.
__output.Write(Url.Action("Share", Model.Controller));
            
            #line default
            #line hidden
            // A reply with successes == false is shown as an error. Any other reply sets IsShared
            // to true only if it is exactly true, so any other value counts as not shared. The
            // success message appears only when the state actually changed.
            __output.Write("',\n            method: 'POST',\n            data: { branchId: self.Id(), state: !self.IsShared() },\n            dataType: 'json',\n            global: false,\n            success: function (response) {\n                if (response && response.successes == false) {\n                    showError(response.message);\n                    return;\n                }\n\n                self.IsShared(response === true);\n                self.InProgress = false;\n                if (oldState != self.IsShared())\n                    $.Calvanex.showNewSuccess('");
            
            #line 43 "..\..\Views\Shared\SwitchShareUserMaterialBranchActionTemplate.ascx"
// The success text is the sharing label followed by the localized on or off word, chosen from the
// new IsShared value.
__output.Write(Calvanex.I18N.Calvanex.MaterialsManagement.SharingMaterial);
            
            #line default
            #line hidden
            __output.Write(" ' + (self.IsShared() ? '");
            
            #line 43 "..\..\Views\Shared\SwitchShareUserMaterialBranchActionTemplate.ascx"
__output.Write(Calvanex.I18N.Calvanex.MaterialsManagement.SwitchedOn);
            
            #line default
            #line hidden
            __output.Write("' : '");
            
            #line 43 "..\..\Views\Shared\SwitchShareUserMaterialBranchActionTemplate.ascx"
__output.Write(Calvanex.I18N.Calvanex.MaterialsManagement.SwitchedOff);
            
            #line default
            #line hidden
            // In doT, {{? }} picks the active icon when IsShared unwraps to true and {{??}} the
            // inactive one; both icons bind click to toggleShare in the row's context id.
            __output.Write("'));\n            },\n            error: function (error) {\n                showError(error.responseText);\n            }\n        })\n\n        return false;\n    }\t\n</script>\n    \n<script type=\"text/html\" id=\"share-action\">\n{{? ko.utils.unwrapObservable(it.$data.IsShared) }}\t\n\t<a class=\"icon icon-globe-active action -has-dot-binding\" title=\"");
            
            #line 53 "..\..\Views\Shared\SwitchShareUserMaterialBranchActionTemplate.ascx"
// Tooltip of the active (shared) icon.
__output.Write(Calvanex.I18N.Calvanex.MaterialsManagement.SharingEnableTitle);
            
            #line default
            #line hidden
            __output.Write("\" href=\"#\"\n\t\tdata-dot-bind=\"click: toggleShare\"\n\t\tdata-dot-context=\"{{= it.$$contextId }}\">\n\t</a>\n{{??}}\n\t<a class=\"icon icon-globe-inactive action -has-dot-binding\" title=\"");
            
            #line 57 "..\..\Views\Shared\SwitchShareUserMaterialBranchActionTemplate.ascx"
// Tooltip of the inactive (not shared) icon.
__output.Write(Calvanex.I18N.Calvanex.MaterialsManagement.SharingDisableTitle);
            
            #line default
            #line hidden
            __output.Write("\" href=\"#\"\n\t\tdata-dot-bind=\"click: toggleShare\"\n\t\tdata-dot-context=\"{{= it.$$contextId }}\">\n\t</a>\n{{?}}\n</script>\n");
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(global::Calvanex.MaterialsManagement.Views.Shared.SwitchShareUserMaterialBranchActionTemplateUserControl __ctrl) {
            // The render delegate makes __RenderTree the control's only output.
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__RenderTree));
        }
        
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		protected override void FrameworkInitialize() {
			// The base initialization runs before the string resource pointer is set and the
			// render delegate is installed.
			base.FrameworkInitialize();
            this.SetStringResourcePointer(global::Calvanex.MaterialsManagement.Views.Shared.SwitchShareUserMaterialBranchActionTemplateUserControl.__stringResource, 0);
            this.__BuildControlTree(this);
        }
    }
}
