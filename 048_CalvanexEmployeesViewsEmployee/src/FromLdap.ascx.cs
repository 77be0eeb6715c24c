/*
 * Renders the form for importing employees from LDAP: a group picker, an authentication-scheme
 * list, a filter panel, a result table and import buttons, all inside a form that posts to the
 * SyncFromLdap action of the Employee controller. The constructor sets the control's virtual path.
 * FrameworkInitialize then registers __RenderTree as the render delegate, so when the control
 * renders, __RenderTree writes the markup in page order into the supplied writer. Field values
 * come from the EmployeeFromLdapViewModel in Model. Searching, clearing and importing are left to
 * client-side handlers named in data-bind attributes, and a closing script wires the group picker
 * through element ids it shares with the form.
 */
#pragma warning disable 1591

using System;
using System.Linq.Expressions;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using Calvanex.UI.Helpers;
using Calvanex.UI.LearningCenter.Helpers;

namespace Calvanex.Employees.Views.Employee {
    
    
    /// <summary>
    ///FromLdap 的类。
    ///</summary>
    public class FromLdapUserControl : Calvanex.Core.Mvc.CalvanexViewUserControl<Calvanex.Employees.ViewModels.EmployeeFromLdapViewModel>
    {
        /// <summary>
        /// Static, so every instance shares it; the constructor sets it to true on the first
        /// instance and nothing shown clears it.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Static slot handed to SetStringResourcePointer with offset 0 in FrameworkInitialize.
        /// </summary>
        private static object __stringResource;
        
        /// <summary>
        /// Backing store for AutoHandlers; being static, a value set through one instance is seen
        /// by all instances.
        /// </summary>
        private static int @__autoHandlers;
        
        static FromLdapUserControl()
        {
        }
        
        /// <summary>
        ///构造函数
        ///</summary>
        public FromLdapUserControl()
        {
            // Places the control at the Views/Employee .ascx location, so app-relative paths
            // resolved for this control start from that folder.
            this.AppRelativeVirtualPath = "~/Views/Employee/FromLdap.ascx";
            // Only the first constructed instance finds the flag false; later instances skip the
            // block.
            if ((global::Calvanex.Employees.Views.Employee.FromLdapUserControl.__initialized == false)) {
                global::Calvanex.Employees.Views.Employee.FromLdapUserControl.__initialized = true;
            }
        }
        
        /// <summary>
        /// Overrides the obsolete TemplateControl.AutoHandlers; reads and writes go to the static
        /// field rather than to per-instance state.
        /// </summary>
        [global::System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                return global::Calvanex.Employees.Views.Employee.FromLdapUserControl.@__autoHandlers;
            }
            set {
                global::Calvanex.Employees.Views.Employee.FromLdapUserControl.@__autoHandlers = value;
            }
        }
        
        /// <summary>
        ///ApplicationInstance 属性。
        ///</summary>
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                // Returns the HttpApplication serving the current request, taken from Context each
                // time it is read.
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        ///Profile 属性。
        ///</summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                // Direct cast: if the configured profile is not a DefaultProfile or a subtype,
                // reading this property throws InvalidCastException.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Writes the whole control into __output in page order. parameterContainer matches the
        /// RenderMethod signature but is not read here. Literal markup and the HTML strings
        /// returned by the MVC helpers both go through __output.Write, so their position in the
        /// page follows the call order.
        /// </summary>
        private void __RenderTree(global::System.Web.UI.HtmlTextWriter __output, global::System.Web.UI.Control parameterContainer) {
#line 1 "..\\..\\Views/Employee/FromLdap.ascx"
 // Enabled before BeginForm, so the form and the editors opened inside it render with client
 // validation turned on.
 this.Html.EnableClientValidation(); 
            
            #line default
            #line hidden
            
            #line 2 "..\\..\\Views/Employee/FromLdap.ascx"
             // Posts to SyncFromLdap on Employee; autocomplete off stops browsers refilling the
             // fields. Disposing the returned form at the end of the using block writes the
             // closing form tag.
             using (Html.BeginForm("SyncFromLdap", "Employee", FormMethod.Post, new { id = "employee-ldap-from", autocomplete = "off" })) { 
            
            #line default
            #line hidden
            
            #line 3 "..\\..\\Views/Employee/FromLdap.ascx"
 // Five separate parameters, each named m, one for each helper call below; each is paired with its
 // own lambda, so every expression reads as m => m.Property.
 ParameterExpression __linqParam0 = Expression.Parameter(typeof(Calvanex.Employees.ViewModels.EmployeeFromLdapViewModel), "m"); ParameterExpression __linqParam1 = Expression.Parameter(typeof(Calvanex.Employees.ViewModels.EmployeeFromLdapViewModel), "m"); ParameterExpression __linqParam2 = Expression.Parameter(typeof(Calvanex.Employees.ViewModels.EmployeeFromLdapViewModel), "m"); ParameterExpression __linqParam3 = Expression.Parameter(typeof(Calvanex.Employees.ViewModels.EmployeeFromLdapViewModel), "m"); ParameterExpression __linqParam4 = Expression.Parameter(typeof(Calvanex.Employees.ViewModels.EmployeeFromLdapViewModel), "m"); __output.Write("<div id=\"ldap-import-form\">\n\t    <table class=\"form-table\">\n\t\t    <tr class=\"first\">\n\t\t\t    <th>");
#line default
#line hidden
            
            #line 8 "..\\..\\Views/Employee/FromLdap.ascx"
// Builds m => m.GroupId by hand: GetMethod finds the public or non-public instance getter and
// Expression.Property wraps it. LabelFor takes the name GroupId from the expression for the for
// attribute and shows the localized Groups text. If the getter were not found, GetMethod returns
// null and Expression.Property throws.
__output.Write(Html.LabelFor(Expression.Lambda<Func<Calvanex.Employees.ViewModels.EmployeeFromLdapViewModel, int?>>(Expression.Property(__linqParam0, typeof(Calvanex.Employees.ViewModels.EmployeeFromLdapViewModel).GetMethod("get_GroupId", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new Type[] {}, null)), __linqParam0), Calvanex.I18N.Calvanex.Employee.Groups));
            
            #line default
            #line hidden
            
            #line 8 "..\\..\\Views/Employee/FromLdap.ascx"
__output.Write("</th>\n\t\t\t    <td>\n                    <div style=\"min-height: 200px\">\n                        ");
#line default
#line hidden
            
            #line 10 "..\\..\\Views/Employee/FromLdap.ascx"
// Hidden field for GroupId with id select-group-from-ldap. The ScrollingTab call at the end uses
// the same id as InputId, so renaming one requires renaming the other. The field's name, GroupId,
// is what the form posts.
__output.Write(Html.HiddenFor(Expression.Lambda<Func<Calvanex.Employees.ViewModels.EmployeeFromLdapViewModel, int?>>(Expression.Property(__linqParam1, typeof(Calvanex.Employees.ViewModels.EmployeeFromLdapViewModel).GetMethod("get_GroupId", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new Type[] {}, null)), __linqParam1), new { id = "select-group-from-ldap" }));
            
            #line default
            #line hidden
            
            #line 10 "..\\..\\Views/Employee/FromLdap.ascx"
__output.Write("\n                        \n                        ");
            
                         // Group viewer; its Id and ButtonLinkId recur as ScrollingViewId and
                         // ButtonLinkId in the ScrollingTab options below. It is called as a
                         // statement, so nothing it returns passes through __output. Locale
                         // follows the current UI culture, for example ru-RU on a Russian UI
                         // thread.
                         Html.VirtualScrolling(new ScrollingOptions {
                             Id = "scrolling-group-view-fromldap",
                             ButtonLinkId = "scrolling-group-fromldap-btn",
                             ButtonLinkTitle = Calvanex.I18N.Calvanex.Employee.GroupManySelect,
                             ViewOnly = true,
                             Locale = System.Globalization.CultureInfo.CurrentUICulture.Name
                         });
                     
            
            #line default
            #line hidden
            
            #line 17 "..\\..\\Views/Employee/FromLdap.ascx"
__output.Write("</div>\n\t\t\t    </td>\n\t\t    </tr>\n            <tr>\n\t\t        <th>");
#line default
#line hidden
            
            #line 20 "..\\..\\Views/Employee/FromLdap.ascx"
// Label for AuthSchemeId, built the same way as the GroupId label.
__output.Write(Html.LabelFor(Expression.Lambda<Func<Calvanex.Employees.ViewModels.EmployeeFromLdapViewModel, int?>>(Expression.Property(__linqParam2, typeof(Calvanex.Employees.ViewModels.EmployeeFromLdapViewModel).GetMethod("get_AuthSchemeId", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new Type[] {}, null)), __linqParam2), Calvanex.I18N.Calvanex.Employee.AuthSchemes));
            
            #line default
            #line hidden
            
            #line 20 "..\\..\\Views/Employee/FromLdap.ascx"
__output.Write("</th>\n\t\t        <td>");
#line default
#line hidden
            
            #line 21 "..\\..\\Views/Employee/FromLdap.ascx"
// Options come from Model.AuthSchemes. MVC turns data_bind into a data-bind attribute. That
// attribute binds the select's value to AuthSchemeId on the client and disables the select while
// authSchemeSelectionBlocking() is true.
__output.Write(Html.DropDownListFor(Expression.Lambda<Func<Calvanex.Employees.ViewModels.EmployeeFromLdapViewModel, int?>>(Expression.Property(__linqParam3, typeof(Calvanex.Employees.ViewModels.EmployeeFromLdapViewModel).GetMethod("get_AuthSchemeId", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new Type[] {}, null)), __linqParam3), Model.AuthSchemes, new { id = "auth-scheme-id-select", data_bind = "value: AuthSchemeId, enable: !authSchemeSelectionBlocking()" }));
            
            #line default
            #line hidden
            
            #line 21 "..\\..\\Views/Employee/FromLdap.ascx"
__output.Write("\n\t\t        </td>\n            </tr>\n        </table>\n        <div id=\"ldap-filter-block\">\n            <div id=\"ldap-filter-inner-block\">\n                <table class=\"form-table\">\n                    <tr>\n                        <th>");
#line default
#line hidden
            
            #line 28 "..\\..\\Views/Employee/FromLdap.ascx"
__output.Write(Calvanex.I18N.Calvanex.Employee.Filter);
            
            #line default
            #line hidden
            
            #line 28 "..\\..\\Views/Employee/FromLdap.ascx"
__output.Write("</th>\n                        <td>\n                            ");
#line default
#line hidden
            
            #line 30 "..\\..\\Views/Employee/FromLdap.ascx"
// Unlike the plain inputs that follow, this box gets the name LdapFilter from the helper. Its
// value is therefore posted with the form, and it also feeds searchData.LdapFilter on the client.
__output.Write(Html.TextBoxFor(Expression.Lambda<Func<Calvanex.Employees.ViewModels.EmployeeFromLdapViewModel, string>>(Expression.Property(__linqParam4, typeof(Calvanex.Employees.ViewModels.EmployeeFromLdapViewModel).GetMethod("get_LdapFilter", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new Type[] {}, null)), __linqParam4), new { id = "ldap-filter", style = "width: 100%;", type = "text", data_bind = "value: searchData.LdapFilter" }));
            
            #line default
            #line hidden
            
            #line 30 "..\\..\\Views/Employee/FromLdap.ascx"
__output.Write("\n                        </td>\n                    </tr>\n                    <tr>\n                        <th>");
#line default
#line hidden
            
            #line 33 "..\\..\\Views/Employee/FromLdap.ascx"
__output.Write(Calvanex.I18N.Calvanex.Employee.FullName);
            
            #line default
            #line hidden
            
            #line 33 "..\\..\\Views/Employee/FromLdap.ascx"
// These plain inputs have no name attribute, so the browser does not submit them with the form;
// they only supply searchData values to the client-side search.
__output.Write("</th>\n                        <td>\n                            <input type=\"text\" class=\"full-width\" data-bind=\"value: searchData.FullName\"/>\n                        </td>\n                    </tr>\n                    <tr>\n                        <th>");
#line default
#line hidden
            
            #line 38 "..\\..\\Views/Employee/FromLdap.ascx"
__output.Write(Calvanex.I18N.Calvanex.Employee.Login);
            
            #line default
            #line hidden
            
            #line 38 "..\\..\\Views/Employee/FromLdap.ascx"
__output.Write("</th>\n                        <td>\n                            <input type=\"text\" class=\"full-width\" data-bind=\"value: searchData.Login\"/>\n                        </td>\n                    </tr>\n                    <tr class=\"row-with-checkbox\">\n                        <th>");
#line default
#line hidden
            
            #line 43 "..\\..\\Views/Employee/FromLdap.ascx"
__output.Write(Calvanex.I18N.Calvanex.Employee.HideIncorrect);
            
            #line default
            #line hidden
            
            #line 43 "..\\..\\Views/Employee/FromLdap.ascx"
// type=button keeps Search and Clear from submitting the form; they run the bound applyFilter and
// clearFilter handlers instead.
__output.Write("</th>\n                        <td>\n                            <input type=\"checkbox\" class=\"full-width\" data-bind=\"checked: searchData.HideIncorrect\"/>\n                        </td>\n                    </tr>\n                    <tr>\n                        <td colspan=\"2\">\n                            <button id=\"apply-ldap-filter\" type=\"button\" data-bind=\"click: applyFilter\">");
#line default
#line hidden
            
            #line 48 "..\\..\\Views/Employee/FromLdap.ascx"
__output.Write(Calvanex.I18N.Calvanex.Employee.Search);
            
            #line default
            #line hidden
            
            #line 48 "..\\..\\Views/Employee/FromLdap.ascx"
__output.Write("</button>\n                            <button id=\"clear-ldap-filter\" type=\"button\" data-bind=\"click: clearFilter\">");
#line default
#line hidden
            
            #line 49 "..\\..\\Views/Employee/FromLdap.ascx"
__output.Write(Calvanex.I18N.Calvanex.Employee.Clear);
            
            #line default
            #line hidden
            
            #line 49 "..\\..\\Views/Employee/FromLdap.ascx"
__output.Write("</button>\n                        </td>\n                    </tr>\n\t            </table>\n            </div>\n        </div>\n    </div>\n    <div class=\"last\">\n        ");
#line default
#line hidden
            
            #line 56 "..\\..\\Views/Employee/FromLdap.ascx"
// Result grid with id ldap-browser and two columns keyed FullName and Login, matching the search
// fields above. FullName is the default sort, rows get checkboxes, and IsNotCorrect is the
// RowLocked field. Like VirtualScrolling, this helper's return value is not written to __output.
Html.Table(new TableOptions
            {
                OmitTemplates = true,
                DeferredInitializationScriptRendering = true,
                DefaultSortColumn = "FullName",
                RowsHighlighting = true,
                RowLocked = "IsNotCorrect",
                Checkboxes = true,
                UseSeed = true,
                Columns =
                    new[]
                    {
                        new ColumnOptions("FullName", Calvanex.I18N.Domain.Employee.FullName, null, true, null),
                        new ColumnOptions("Login", Calvanex.I18N.Domain.Employee.Login, null, true, null)
                    },
                ManualLoad = true
            }, new { id = "ldap-browser" });
            
            #line default
            #line hidden
            
            #line 73 "..\\..\\Views/Employee/FromLdap.ascx"
// Import buttons are also type=button, so the bound importSelected handler, not a plain submit,
// decides what is sent.
__output.Write("<div id=\"ldap-import-control-panel\">\n            <button id=\"include-selected-workers\" type=\"button\" class=\"left-button\" data-bind=\"click: importSelected\">\n                ");
#line default
#line hidden
            
            #line 75 "..\\..\\Views/Employee/FromLdap.ascx"
__output.Write(Calvanex.I18N.Calvanex.Employee.ImportSelected);
            
            #line default
            #line hidden
            
            #line 75 "..\\..\\Views/Employee/FromLdap.ascx"
__output.Write("\n            </button>\n            ");
#line default
#line hidden
            
            #line 77 "..\\..\\Views/Employee/FromLdap.ascx"
 // Import all appears only when the EnableLDAPImportAll setting is true; otherwise the panel holds
 // just Import selected.
 if (JALNOTIX.Core.Properties.Settings.Default.EnableLDAPImportAll) { 
            
            #line default
            #line hidden
            
            #line 78 "..\\..\\Views/Employee/FromLdap.ascx"
__output.Write("<button id=\"include-all-workers\" type=\"button\" class=\"right-button\" data-bind=\"click: importAll\">\n                ");
#line default
#line hidden
            
            #line 79 "..\\..\\Views/Employee/FromLdap.ascx"
__output.Write(Calvanex.I18N.Calvanex.Employee.ImportAll);
            
            #line default
            #line hidden
            
            #line 79 "..\\..\\Views/Employee/FromLdap.ascx"
__output.Write("\n            </button>\n            ");
#line default
#line hidden
            
            #line 81 "..\\..\\Views/Employee/FromLdap.ascx"
 } 
            
            #line default
            #line hidden
            
            #line 81 "..\\..\\Views/Employee/FromLdap.ascx"
// Closes the panels. The brace after this ends the using block, which closes the form, so the
// script below sits outside it.
__output.Write("</div>\n    </div>\n");
#line default
#line hidden
            
            #line 83 "..\\..\\Views/Employee/FromLdap.ascx"
 } 
            
            #line default
            #line hidden
            
            #line 84 "..\\..\\Views/Employee/FromLdap.ascx"
// jQuery's $(function…) defers the group-picker setup until the DOM is ready, when the elements
// written above exist.
__output.Write("<script type=\"text/javascript\">\n    $(function() {\n        ");
#line default
#line hidden
            
            #line 86 "..\\..\\Views/Employee/FromLdap.ascx"
// Links the picker pieces by id: ButtonLinkId, ScrollingViewId and InputId match the
// VirtualScrolling options and the GroupId hidden field above. PostUrl is an absolute path from
// the site root. SelectWhenOpen is set for the dialog with id from-ldap-dialog.
Html.ScrollingTab(new ScrollingTabOptions
                    {
                        ButtonLinkId = "scrolling-group-fromldap-btn",
                        PostUrl = "/Admin/GroupsTreeData/GetScrollGroupsAssignedToCurrentSystemUser",
                        DialogId = "from-ldap-dialog",
                        TabId = "group-tree-tab-from-ldap",
                        ScrollingId = "scrolling-group-fromldap",
                        ScrollingViewId = "scrolling-group-view-fromldap",
                        InputId = "select-group-from-ldap",
                        SelectWhenOpen = true
                    });
            
            #line default
            #line hidden
            
            #line 95 "..\\..\\Views/Employee/FromLdap.ascx"
// Ends the ready handler and the script element, the last output of the render.
__output.Write("\n    });\n</script>");
}
        
        private void __BuildControlTree(global::Calvanex.Employees.Views.Employee.FromLdapUserControl __ctrl) {
            // Registers __RenderTree as the render delegate, so rendering this control's children
            // calls it with the writer and the control itself.
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__RenderTree));
        }
        
        /// <summary>
        ///FrameworkInitialize 方法。
        ///</summary>
        protected override void FrameworkInitialize() {
            // Base setup runs first; the resource pointer and render delegate are then set before
            // any rendering can happen.
            base.FrameworkInitialize();
            // Offset 0 into the static resource object; the render method above writes its
            // literals directly, so nothing shown reads from it.
            this.SetStringResourcePointer(global::Calvanex.Employees.Views.Employee.FromLdapUserControl.__stringResource, 0);
            // Passes this instance, so the delegate is registered on the control itself rather
            // than on a child.
            this.__BuildControlTree(this);
        }
    }
}
#pragma warning restore 1591
