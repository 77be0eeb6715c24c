/*
 * Renders the management page for LDAP permission rules: a dialog container holding the edit form
 * and a group-picker tab, a data table of existing rules, and a script that turns the form's
 * selects into widgets. The table's edit action opens the dialog by its element id, and its adding
 * template supplies default values whose names match the data-bind names in the edit form.
 * Model.CanManageLdapPermissions gates the flow: without it the dialog stays empty and adding,
 * editing and deleting are disabled, while the table is still shown.
 */
namespace Calvanex.ServerManagement.Views.LdapPermissionRules {
    using System;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using Calvanex.Core;
    using Calvanex.UI.Helpers;
    using Calvanex.UI.LearningCenter.Helpers;
    
    
    /// <summary>
    ///Представляет класс для кода представления Views/LdapPermissionRules/List.ascx 
    ///</summary>
    public class ListUserControl : Calvanex.Core.Mvc.CalvanexViewUserControl<Calvanex.ServerManagement.ViewModels.LdapPermissionRulesModel> {
        
        #line 1 "C:\\Work\\Trunk\\Calvanex.ServerManagement\\Calvanex.design\\Views\\LdapPermissionRules\\List.ascx"
        /// <summary>
        /// Static and shared by all instances; the first constructed instance sets it to true.
        /// </summary>
        private static bool __initialized;
        
        #line default
        #line hidden
        
        #line 1 "C:\\Work\\Trunk\\Calvanex.ServerManagement\\Calvanex.design\\Views\\LdapPermissionRules\\List.ascx"
        /// <summary>
        /// Handed to SetStringResourcePointer with offset 0 in FrameworkInitialize.
        /// </summary>
        private static object __stringResource;
        
        #line default
        #line hidden
        
        #line 1 "C:\\Work\\Trunk\\Calvanex.ServerManagement\\Calvanex.design\\Views\\LdapPermissionRules\\List.ascx"
        /// <summary>
        /// Static backing store for AutoHandlers, so every instance reads and writes the same
        /// value.
        /// </summary>
        private static int __autoHandlers;
        
        #line default
        #line hidden
        
        /// <summary>
        /// Records the app-relative path of the list markup; the flag only changes on the first
        /// construction.
        /// </summary>
        public ListUserControl() {
            this.AppRelativeVirtualPath = "~/Views/LdapPermissionRules/List.ascx";
            if ((global::Calvanex.ServerManagement.Views.LdapPermissionRules.ListUserControl.__initialized == false)) {
                global::Calvanex.ServerManagement.Views.LdapPermissionRules.ListUserControl.__initialized = true;
            }
        }
        
        /// <summary>
        /// No per-instance value: both accessors use the static field.
        /// </summary>
        [System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                return global::Calvanex.ServerManagement.Views.LdapPermissionRules.ListUserControl.__autoHandlers;
            }
            set {
                global::Calvanex.ServerManagement.Views.LdapPermissionRules.ListUserControl.__autoHandlers = value;
            }
        }
        
        /// <summary>
        /// Needs a live Context to return the current HttpApplication.
        /// </summary>
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        /// Throws InvalidCastException if the request's profile is not a DefaultProfile.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// The dialog div is always opened and closed here; only its contents depend on permission.
        /// </summary>
        private void __RenderTree(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            __output.Write("<div id=\"ldap-permission-rules-edit-dialog\" class=\"without-padding\">\t\n    ");
            
            #line 3 "C:\Work\Trunk\Calvanex.ServerManagement\Calvanex.design\Views\LdapPermissionRules\List.ascx"
            // When false, the dialog div is written empty: the edit form and group picker are left
            // out, but the closing tag after this block is still written.
            if (Model.CanManageLdapPermissions)
            { 
            
            #line default
            #line hidden
            // The back container starts hidden through the d-none class; the main tab holds the
            // edit form.
            __output.Write("<div class=\"tabs-navigator\">\n        <div class=\"back-container d-none\">\n            <div class=\"back-div icon icon-back icon-back-align\"></div>\n        </div>\n        <div class=\"tab-container\">\n            <div class=\"tab main-tab\">\n                <div>\n                    ");
            
            #line 9 "C:\Work\Trunk\Calvanex.ServerManagement\Calvanex.design\Views\LdapPermissionRules\List.ascx"
            // Only GlobalModel is set, which the edit form needs for its option lists; Id, RoleId
            // and the other fields keep their defaults and get their values through the form's
            // data bindings.
            Html.RenderPartial("~/Calvanex.ServerManagement/Views/LdapPermissionRules/Edit.ascx", new Calvanex.ServerManagement.ViewModels.LdapRuleEditViewModel() { GlobalModel = Model.GlobalModel });
            
            #line default
            #line hidden
            // The group tree tab starts hidden with display: none, separate from the main tab
            // holding the form.
            __output.Write("</div>\n            </div>\n            <div id=\"group-tree-tab-ldap\" class=\"tab not-main-tab\" style=\"display: none\">\n                <div class=\"tab-view\">\n                    <div class=\"tab-content\">\n                        <h1>");
            
            #line 13 "C:\Work\Trunk\Calvanex.ServerManagement\Calvanex.design\Views\LdapPermissionRules\List.ascx"
            __output.Write(Calvanex.I18N.Calvanex.Group.SelectGroup);
            
            #line default
            #line hidden
            __output.Write("</h1>\n                        ");
            
            #line 14 "C:\Work\Trunk\Calvanex.ServerManagement\Calvanex.design\Views\LdapPermissionRules\List.ascx"
            // Group picker with search, buttons and multiple selection, a fixed height of 231 and
            // the current UI culture name, for example ru-RU, as its locale.
            Html.VirtualScrolling(new Calvanex.UI.LearningCenter.Helpers.ScrollingOptions { Id = "scrolling-groups-ldap", Search = true, Buttons = true, UseMultipleSelect = true, Height = 231, FixedHeight = true, Locale = System.Globalization.CultureInfo.CurrentUICulture.Name });
            
            #line default
            #line hidden
            // Both buttons are type=button, so neither acts as a submit button.
            __output.Write("</div>\n                    <div class=\"tab-footer\">\n                        <div class=\"tab-buttons\">\n                            <button type=\"button\" class=\"calvanex-button confirm-button\" role=\"button\" aria-disabled=\"false\">\n                                <span class=\"calvanex-button-text\">");
            
            #line 17 "C:\Work\Trunk\Calvanex.ServerManagement\Calvanex.design\Views\LdapPermissionRules\List.ascx"
            __output.Write(Calvanex.I18N.Domain.Group.Select);
            
            #line default
            #line hidden
            __output.Write("</span>\n                            </button>\n                            <button type=\"button\" class=\"calvanex-button cancel-button\" role=\"button\" aria-disabled=\"false\">\n                                <span class=\"calvanex-button-text\">");
            
            #line 20 "C:\Work\Trunk\Calvanex.ServerManagement\Calvanex.design\Views\LdapPermissionRules\List.ascx"
            __output.Write(Calvanex.I18N.Domain.Group.Cancel);
            
            #line default
            #line hidden
            __output.Write("</span>\n                            </button>\n                        </div>\n                    </div>\n                </div>\n            </div>\n        </div>\n    </div>\n    ");
            
            #line 28 "C:\Work\Trunk\Calvanex.ServerManagement\Calvanex.design\Views\LdapPermissionRules\List.ascx"
            } 
            
            #line default
            #line hidden
            // Closes the dialog div in both branches.
            __output.Write("</div>\t\n\n");
            
            #line 30 "C:\Work\Trunk\Calvanex.ServerManagement\Calvanex.design\Views\LdapPermissionRules\List.ascx"
            // Rows come from the GetLdapPermissionRules URL. The adding template gives a new row
            // Id 0, empty strings, an empty ExcludedPermissions array and AccessLevelId 1, so the
            // dialog opens with these defaults. The grid shows LdapGroupDNWithSpaces rather than
            // LdapGroupDN. The edit action names ldap-permission-rules-edit-dialog, the div
            // written above. Adding, editing and deleting are disabled by the negated
            // CanManageLdapPermissions.
            Html.Table(new Calvanex.UI.Helpers.TableOptions {
                SelectUrl = Url.Action("GetLdapPermissionRules", "LdapPermissionRules"), OmitTemplates = true, ManualLoad = true, Adding = new Calvanex.UI.Helpers.AddingOptions
                    {
                        Disabled = !Model.CanManageLdapPermissions,
                        Text = Calvanex.I18N.Calvanex.ServerManagement.Add,
                        New = new { Id = 0, RoleId = String.Empty, RoleName = String.Empty, NodeId = String.Empty, NodeName = String.Empty, LdapGroupDN = String.Empty, ExcludedPermissions = new String[0], AccessLevelId = 1, Description = String.Empty }
                    }, Columns = new Calvanex.UI.Helpers.ColumnOptions[] 
                {
                    new Calvanex.UI.Helpers.ColumnOptions("RoleName", Calvanex.I18N.Domain.LdapPermissionRule.Role, null, true),
                    new Calvanex.UI.Helpers.ColumnOptions("NodeName", Calvanex.I18N.Domain.LdapPermissionRule.Node, null, true),
                    new Calvanex.UI.Helpers.ColumnOptions("LdapGroupDNWithSpaces", Calvanex.I18N.Domain.LdapPermissionRule.LdapGroupDN, null, true),
                    new Calvanex.UI.Helpers.ColumnOptions("AccessLevelName", Calvanex.I18N.Domain.SystemUser.AccessLevel, null, true) { TemplateId = "accesslevel-link-template" },
                    new Calvanex.UI.Helpers.ColumnOptions("Description", Calvanex.I18N.Domain.SystemUser.Description, null, true),
                }, Actions = new Calvanex.UI.Helpers.RowAction[] 
                {
                    new Calvanex.UI.Helpers.EditAction("ldap-permission-rules-edit-dialog", new Calvanex.UI.Helpers.DialogOptions { Title = Calvanex.I18N.Calvanex.SystemUser.Edit, Width = "670px", Height="500", AddingTitle = Calvanex.I18N.Calvanex.SystemUser.Create }) { Disabled = !Model.CanManageLdapPermissions },
                    new Calvanex.UI.Helpers.DeleteAction(Url.Action("Delete", "LdapPermissionRules"), Calvanex.I18N.Calvanex.SystemUser.ConfirmDelete) { Disabled = !Model.CanManageLdapPermissions }
                }
            }, new { id = "ldap-rules-table" });
            
            #line default
            #line hidden
            // On document ready, subscribes to afterApply on the dialog; each time that event
            // fires, it builds multiselects on .multiselect with createOnEnter off and comboboxes
            // on .edit-combobox and #select-access-level-ldap, the class and id names the edit
            // form gives its inputs.
            __output.Write("<script type=\"text/javascript\">\n    $(function () {\n        $(\'#ldap-permission-rules-edit-dialog\').bind(\'afterApply\', function () {\n            $(\".multiselect\").multiselect({\n                createOnEnter: false\n            });\n            $(\".edit-combobox\").combobox();\n            $(\'#select-access-level-ldap\').combobox();\n        });\n    });\n</script>");
        }
        
        private void __BuildControlTree(ListUserControl __ctrl) {
            // Rendering goes through __RenderTree instead of child controls.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderTree));
        }
        
        /// <summary>
        /// Base initialization first, then the string resource pointer, then the render delegate,
        /// so the delegate is in place before any rendering.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(global::Calvanex.ServerManagement.Views.LdapPermissionRules.ListUserControl.__stringResource, 0);
            global::Calvanex.ServerManagement.Views.LdapPermissionRules.ListUserControl __ctrl = this;
            this.__BuildControlTree(__ctrl);
        }
    }
}
