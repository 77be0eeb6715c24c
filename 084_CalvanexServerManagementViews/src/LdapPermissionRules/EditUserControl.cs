/*
 * Renders the form for creating or editing one LDAP permission rule: a table of labelled inputs
 * inside a POST form to the Edit action of LdapPermissionRules. Each input carries a data-bind
 * attribute naming a model property, so client-side script fills and reads the values. The option
 * lists come from Model.GlobalModel, which must be set before rendering; the list view sets it
 * when it renders this form into its dialog. FrameworkInitialize registers __RenderTree as the
 * render delegate, so that method produces all output when the control renders.
 */
namespace Calvanex.ServerManagement.Views.LdapPermissionRules {
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using Calvanex.Core;
    
    
    /// <summary>
    ///Представляет класс для кода представления Views/LdapPermissionRules/Edit.ascx 
    ///</summary>
    public class EditUserControl : Calvanex.Core.Mvc.CalvanexViewUserControl<Calvanex.ServerManagement.ViewModels.LdapRuleEditViewModel> {
        
        #line 1 "C:\\Work\\Trunk\\Calvanex.ServerManagement\\Calvanex.design\\Views\\LdapPermissionRules\\Edit.ascx"
        /// <summary>
        /// Static, so it is shared by every instance in the process; the first constructed instance
        /// sets it to true and nothing resets it.
        /// </summary>
        private static bool __initialized;
        
        #line default
        #line hidden
        
        
        #line 1 "C:\\Work\\Trunk\\Calvanex.ServerManagement\\Calvanex.design\\Views\\LdapPermissionRules\\Edit.ascx"
        /// <summary>
        /// Passed to SetStringResourcePointer in FrameworkInitialize with offset 0; being static,
        /// every instance points at the same resource object.
        /// </summary>
        private static object __stringResource;
        
        #line default
        #line hidden
        
        
        #line 1 "C:\\Work\\Trunk\\Calvanex.ServerManagement\\Calvanex.design\\Views\\LdapPermissionRules\\Edit.ascx"
        /// <summary>
        /// Backing store for AutoHandlers; because it is static, a value set through any instance
        /// is seen by all instances.
        /// </summary>
        private static int __autoHandlers;
        
        #line default
        #line hidden
        
        /// <summary>
        /// Records the app-relative path of the markup this control renders; the flag check runs on
        /// every construction but changes state only the first time.
        /// </summary>
        public EditUserControl() {
            this.AppRelativeVirtualPath = "~/Views/LdapPermissionRules/Edit.ascx";
            if ((global::Calvanex.ServerManagement.Views.LdapPermissionRules.EditUserControl.__initialized == false)) {
                global::Calvanex.ServerManagement.Views.LdapPermissionRules.EditUserControl.__initialized = true;
            }
        }
        
        /// <summary>
        /// Getter and setter go straight to the static field, so there is no per-instance value.
        /// </summary>
        [System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                return global::Calvanex.ServerManagement.Views.LdapPermissionRules.EditUserControl.__autoHandlers;
            }
            set {
                global::Calvanex.ServerManagement.Views.LdapPermissionRules.EditUserControl.__autoHandlers = value;
            }
        }
        
        /// <summary>
        /// Needs a live Context; reading it outside a request fails.
        /// </summary>
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        /// The explicit cast throws InvalidCastException if the request's profile is not a
        /// DefaultProfile.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Writes the markup in document order, mixing literal HTML with helper output; every
        /// option list dereferences Model.GlobalModel, so a null GlobalModel throws here.
        /// </summary>
        private void __RenderTree(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            
            #line 2 "C:\Work\Trunk\Calvanex.ServerManagement\Calvanex.design\Views\LdapPermissionRules\Edit.ascx"
            
            // Set before any input helper runs, so each helper below sees client validation as
            // enabled when it builds its attributes.
            this.Html.EnableClientValidation();
            
            
            #line default
            #line hidden
            
            #line 3 "C:\Work\Trunk\Calvanex.ServerManagement\Calvanex.design\Views\LdapPermissionRules\Edit.ascx"
            
            // autocomplete=off asks the browser not to prefill the fields; the using block closes
            // the form after the table, so every input below belongs to this form.
            using(Html.BeginForm("Edit", "LdapPermissionRules", FormMethod.Post, new { autocomplete = "off"})) { 
            
            
            #line default
            #line hidden
            
            #line 5 "C:\Work\Trunk\Calvanex.ServerManagement\Calvanex.design\Views\LdapPermissionRules\Edit.ascx"
            // The id attribute is set to ldapRoleId; MVC turns the underscore in data_bind into a
            // hyphen, giving data-bind="value: Id", and the same conversion applies to every
            // data_bind below.
            __output.Write(Html.HiddenFor(m => m.Id, new { @id = "ldapRoleId", @name = "ldapRoleId", data_bind = "value: Id" }));
            
            #line default
            #line hidden
            __output.Write("\n\n    <table class=\"form-table\">\n        <tr class=\"first\">\n            <th>");
            
            #line 8 "C:\Work\Trunk\Calvanex.ServerManagement\Calvanex.design\Views\LdapPermissionRules\Edit.ascx"
            __output.Write(Html.LabelFor(m => m.RoleId));
            
            #line default
            #line hidden
            __output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
            
            #line 10 "C:\Work\Trunk\Calvanex.ServerManagement\Calvanex.design\Views\LdapPermissionRules\Edit.ascx"
            __output.Write(Html.ValidationMessageFor(m => m.RoleId));
            
            #line default
            #line hidden
            __output.Write("</div>\n                ");
            
            #line 11 "C:\Work\Trunk\Calvanex.ServerManagement\Calvanex.design\Views\LdapPermissionRules\Edit.ascx"
            // The edit-combobox class is the hook the list view's script uses to turn this select
            // into a combobox; the options come from AllRoles with no option label.
            __output.Write(Html.DropDownListFor(m => m.RoleId, Model.GlobalModel.AllRoles, new { data_bind = "value: RoleId", @class = "edit-combobox" }));
            
            #line default
            #line hidden
            __output.Write("                \n            </td>\n        </tr> \n        <tr>\n            <th>");
            
            #line 15 "C:\Work\Trunk\Calvanex.ServerManagement\Calvanex.design\Views\LdapPermissionRules\Edit.ascx"
            __output.Write(Html.LabelFor(m => m.ExcludedPermissions));
            
            #line default
            #line hidden
            __output.Write("</th>\n             <td>\n                <div class=\"calvanex-validation-error\">");
            
            #line 17 "C:\Work\Trunk\Calvanex.ServerManagement\Calvanex.design\Views\LdapPermissionRules\Edit.ascx"
            __output.Write(Html.ValidationMessageFor(m => m.ExcludedPermissions));
            
            #line default
            #line hidden
            __output.Write("</div>\n                ");
            
            #line 18 "C:\Work\Trunk\Calvanex.ServerManagement\Calvanex.design\Views\LdapPermissionRules\Edit.ascx"
            // Renders a multi-select; the selectedOptions binding holds an array of chosen
            // permissions, matching the empty string array a new rule starts with, and the
            // multiselect class is what the list view's script turns into a widget.
            __output.Write(Html.ListBoxFor(m => m.ExcludedPermissions, Model.GlobalModel.AllPermissions, new { data_bind = "selectedOptions: ExcludedPermissions", @class = "multiselect" }));
            
            #line default
            #line hidden
            __output.Write("                \n            </td>\n        </tr>       \n        <tr>\n            <th>");
            
            #line 22 "C:\Work\Trunk\Calvanex.ServerManagement\Calvanex.design\Views\LdapPermissionRules\Edit.ascx"
            __output.Write(Html.LabelFor(m => m.NodeId));
            
            #line default
            #line hidden
            __output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
            
            #line 24 "C:\Work\Trunk\Calvanex.ServerManagement\Calvanex.design\Views\LdapPermissionRules\Edit.ascx"
            __output.Write(Html.ValidationMessageFor(m => m.NodeId));
            
            #line default
            #line hidden
            __output.Write("</div>\n                ");
            
            #line 25 "C:\Work\Trunk\Calvanex.ServerManagement\Calvanex.design\Views\LdapPermissionRules\Edit.ascx"
            // Unlike the role list, this one has an option label: the localized AllNodes text is
            // added as a first option with an empty value, so an empty NodeId shows as all nodes.
            __output.Write(Html.DropDownListFor(m => m.NodeId, Model.GlobalModel.AllNodes, Calvanex.I18N.Calvanex.LdapPermissionRules.AllNodes, new { data_bind = "value: NodeId", @class = "edit-combobox" }));
            
            #line default
            #line hidden
            __output.Write("\n            </td>\n        </tr>\t\n        <tr>\n            <th>");
            
            #line 28 "C:\Work\Trunk\Calvanex.ServerManagement\Calvanex.design\Views\LdapPermissionRules\Edit.ascx"
            __output.Write(Html.LabelFor(m => m.LdapGroupDN));
            
            #line default
            #line hidden
            __output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
            
            #line 30 "C:\Work\Trunk\Calvanex.ServerManagement\Calvanex.design\Views\LdapPermissionRules\Edit.ascx"
            __output.Write(Html.ValidationMessageFor(m => m.LdapGroupDN));
            
            #line default
            #line hidden
            __output.Write("</div>\n                ");
            
            #line 31 "C:\Work\Trunk\Calvanex.ServerManagement\Calvanex.design\Views\LdapPermissionRules\Edit.ascx"
            // Free-text input for the group DN; the list table shows this value through its
            // LdapGroupDNWithSpaces column instead.
            __output.Write(Html.TextBoxFor(m => m.LdapGroupDN, new { data_bind = "value: LdapGroupDN" }));
            
            #line default
            #line hidden
            __output.Write("\n            </td>\n        </tr>\n        <tr>\n            <th>");
            
            #line 34 "C:\Work\Trunk\Calvanex.ServerManagement\Calvanex.design\Views\LdapPermissionRules\Edit.ascx"
            __output.Write(Html.LabelFor(m => m.AccessLevelId));
            
            #line default
            #line hidden
            __output.Write("</th>\n            <td>\n                ");
            
            #line 36 "C:\Work\Trunk\Calvanex.ServerManagement\Calvanex.design\Views\LdapPermissionRules\Edit.ascx"
            // Gets the fixed id select-access-level-ldap, which the list view's script targets by
            // id; this row, unlike the others, has no validation-message placeholder.
            __output.Write(Html.DropDownListFor(m => m.AccessLevelId, Model.GlobalModel.AccessLevels, new { id = "select-access-level-ldap", data_bind = "value: AccessLevelId" }));
            
            #line default
            #line hidden
            __output.Write("\n            </td>\n        </tr>\n        <tr class=\"last\">\n            <th>");
            
            #line 39 "C:\Work\Trunk\Calvanex.ServerManagement\Calvanex.design\Views\LdapPermissionRules\Edit.ascx"
            __output.Write(Html.LabelFor(m => m.Description));
            
            #line default
            #line hidden
            __output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
            
            #line 41 "C:\Work\Trunk\Calvanex.ServerManagement\Calvanex.design\Views\LdapPermissionRules\Edit.ascx"
            __output.Write(Html.ValidationMessageFor(m => m.Description));
            
            #line default
            #line hidden
            // Description is a literal textarea rather than a helper, so its name, data-bind and
            // data-val attributes are fixed here, and its content is a single space until the
            // binding sets a value.
            __output.Write("</div>\n                <textarea style=\"width: 100%; height: 180px;\" name=\"Description\" data-bind=\"value: Description\" data-val=\"true\"> </textarea>\n            </td>\n        </tr>\n    </table>\n");
            
            #line 46 "C:\Work\Trunk\Calvanex.ServerManagement\Calvanex.design\Views\LdapPermissionRules\Edit.ascx"
            } 
            
            #line default
            #line hidden
        }
        
        private void __BuildControlTree(EditUserControl __ctrl) {
            // Makes the control render through __RenderTree rather than through a tree of child
            // controls.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderTree));
        }
        
        /// <summary>
        /// The base initialization runs first, then the string resource pointer is set, then the
        /// render delegate is attached; once this returns, rendering always has a delegate.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(global::Calvanex.ServerManagement.Views.LdapPermissionRules.EditUserControl.__stringResource, 0);
            global::Calvanex.ServerManagement.Views.LdapPermissionRules.EditUserControl __ctrl = this;
            this.__BuildControlTree(__ctrl);
        }
    }
}
