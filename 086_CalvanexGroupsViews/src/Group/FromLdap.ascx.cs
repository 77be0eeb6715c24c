/*
 * Renders a form for importing employees into a group from LDAP, posting to the SyncFromLdap
 * action of the Group controller. The form holds an authentication-scheme drop-down, an LDAP
 * filter box, a search button, a two-column result table with checkboxes, and import buttons.
 * Client behaviour is hooked up through data-bind attributes that name handlers such as
 * applySearch, importSelected and importAll. FrameworkInitialize registers __RenderTree as the
 * render delegate, so that method writes the markup each time the control renders.
 */
#pragma warning disable 1591

namespace Calvanex.Groups.Views.Group {
    using System.Web.Mvc.Html;
    using Calvanex.UI.Helpers;
    
    
    public class FromLdapUserControl : Calvanex.Core.Mvc.CalvanexViewUserControl<Calvanex.Groups.ViewModels.GroupEmployeeFromLdapViewModel> {
        
        /// <summary>
        /// FromLdapUserControl Constructor
        /// </summary>
        public FromLdapUserControl() {
            // The path ties this class to its view file, so the view engine resolves it as the
            // FromLdap view of the Group views.
            this.AppRelativeVirtualPath = "~/Views/Group/FromLdap.ascx";
            // The flag is static, so the check runs once per application domain, not once per
            // instance.
            if (!__initialized) {
                __initialized = true;
            }
        }
        
        private static bool __initialized;
        
        private static object __stringResource;
        
        private static int __autoHandlers;
        
        [System.Obsolete()]
        protected override int AutoHandlers {
            get {
                // The value lives in a static field, so every instance of this control reads and
                // writes the same number.
                return __autoHandlers;
            }
            set {
                __autoHandlers = value;
            }
        }
        
        /// <summary>
        /// Gets the ApplicationInstance property.
        /// </summary>
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        /// Gets the Profile property.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                // The cast succeeds only when the request's profile object is a DefaultProfile or
                // derives from it; any other profile type makes it throw InvalidCastException.
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        #pragma warning disable 1591
        
        /// <summary>
        /// RenderTree Method.
        /// </summary>
        private void __RenderTree(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
             // Disposing the form at the end of the using block writes its closing tag, so all
             // markup written inside belongs to the posted form.
             using (Html.BeginForm("SyncFromLdap", "Group", System.Web.Mvc.FormMethod.Post, new {id="employee-ldap-from", autocomplete="off"})) {
                __output.Write("<div id=\"ldap-import-form\">\n        <div id=\"ldap-filter-block\">\n            <table class=\"form-table\">\n                <tr>\n                    <th>");
                __output.Write(System.Web.Mvc.Html.LabelExtensions.LabelFor(Html, m => (m.AuthSchemeId), Calvanex.I18N.Domain.Group.AuthSchemes));
                __output.Write("</th>\n                    <td>");
                // The drop-down's items come from Model.AuthSchemes. MVC turns the underscore in
                // data_bind into a hyphen, so the select is rendered with data-bind="value:
                // AuthSchemeId".
                __output.Write(System.Web.Mvc.Html.SelectExtensions.DropDownListFor(Html, m => (m.AuthSchemeId), Model.AuthSchemes, new {@class="auth-scheme-id-select", data_bind="value: AuthSchemeId"}));
                __output.Write("\n                    </td>\n                </tr>\n                <tr>\n                    <th>");
                __output.Write(Calvanex.I18N.Calvanex.Group.LdapFilter);
                __output.Write("</th>\n                    <td>\n                        ");
                // Each field is bound both to the model, for the post, and to a client value of
                // the same name, for the search.
                __output.Write(System.Web.Mvc.Html.InputExtensions.TextBoxFor(Html, m => (m.LdapFilter), new {id="ldap-filter", style="width: 100%;", type="text", data_bind="value: LdapFilter"}));
                __output.Write("\n                    </td>\n                </tr>\n                <tr>\n                    <td colspan=\"2\">\n                        <button id=\"apply-ldap-filter\" type=\"button\" data-bind=\"click: applySearch\">");
                __output.Write(Calvanex.I18N.Calvanex.Group.ApplySearchBtn);
                __output.Write("</button>\n                    </td>\n                </tr>\n            </table>\n        </div>\n    </div>\n    <div class=\"last\">\n        ");
 // The table has exactly two sortable columns, FullName and Login, and sorts by FullName by
 // default. Rows are locked by the IsNotCorrect field, and checkboxes provide the selection that
 // the import-selected button works on.
 Html.Table(new Calvanex.UI.Helpers.TableOptions {
               OmitTemplates = true, 
               DeferredInitializationScriptRendering = true,
               DefaultSortColumn = "FullName",
               RowsHighlighting = true,
               RowLocked = "IsNotCorrect",
               Checkboxes = true,
               UseSeed = true, 
               Columns = new Calvanex.UI.Helpers.ColumnOptions[] {
                   new Calvanex.UI.Helpers.ColumnOptions("FullName", Calvanex.I18N.Calvanex.Group.FullNameColum, null, true, null),
                   new Calvanex.UI.Helpers.ColumnOptions("Login", Calvanex.I18N.Calvanex.Group.LoginColum, null, true, null)
               },
               ManualLoad = true}, 
 new { id = "ldap-browser" });
                __output.Write("<div id=\"ldap-import-control-panel\">\n            <button id=\"include-selected-workers\" type=\"button\" class=\"left-button\" data-bind=\"click: importSelected\">");
                __output.Write(Calvanex.I18N.Calvanex.Group.ImportSelected);
                __output.Write("</button>\n            ");
                 // The import-all button is rendered only when the EnableLDAPImportAll setting is
                 // true; otherwise only the import-selected button appears.
                 if (JALNOTIX.Core.Properties.Settings.Default.EnableLDAPImportAll) {
                __output.Write("<button id=\"include-all-workers\" type=\"button\" style=\"margin-left: 15px;\" data-bind=\"click: importAll\">");
                __output.Write(Calvanex.I18N.Calvanex.Group.ImportAllBtn);
                __output.Write("</button>\n            ");
                 } // if
                __output.Write("</div>\n");
                __output.Write("    </div>\n");
             } // using
         } // RenderTree
        
        /// <summary>
        /// BuildControlTree Method.
        /// </summary>
        private void __BuildControlTree(FromLdapUserControl __ctrl) {
             // Once this delegate is set, rendering the control calls __RenderTree with the output
             // writer.
             __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderTree));
         } // BuildControlTree
        
        /// <summary>
        /// FrameworkInitialize Method.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(__stringResource, 0);
            // The base initialisation and the string resource pointer are set up before the render
            // delegate is registered.
            this.__BuildControlTree(this);
        }
    }
}
#pragma warning restore 1591
