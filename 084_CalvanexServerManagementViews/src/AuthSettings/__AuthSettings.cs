/*
 * Renders the server management page for authentication settings over an AuthSettingsViewModel,
 * filling two content placeholders of the shared ServerManagement master page. The constructor
 * computes the file dependency list once and keeps it in a static field. FrameworkInitialize then
 * builds the control tree, which registers a CSS template and a content template; the content
 * template only installs a render delegate, and that delegate writes all the markup. The rendered
 * markup holds knockout-bound radio choices between integrated and LDAP authentication for
 * employees and for system users (written when ExcludeForValritia is false), an account filter,
 * two account lists rendered as partial views, and inline script. Model values such as the saved
 * LDAP scheme ids and CanChangeAuthMethod are written into that script as literals, so the client
 * view models start from the server state.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;
using System.Web.Routing;
using Calvanex.Core.Routing;
using Calvanex.UI.Helpers;
using Calvanex.Core.Mvc;
using Calvanex.Core;
using Calvanex.Core.Security;
using Calvanex;
using Calvanex.I18N;
using Calvanex.Domain;
using Calvanex.Domain.Catalogue;
using Calvanex.Domain.Common;
using Calvanex.ServerManagement;
using Calvanex.ServerManagement.ViewModels;

namespace Calvanex.ServerManagement.Views.AuthSettings {
    /// <summary>
    /// Page bound to AuthSettingsViewModel; the IRequiresSessionState marker interface makes
    /// ASP.NET load session state with read and write access for requests this page handles.
    /// </summary>
    public class IndexPage : CalvanexViewPage<AuthSettingsViewModel>, IRequiresSessionState {

        /// <summary>
        /// Every instance sets its virtual path, but only a construction that finds the static flag
        /// false builds the dependency list; later instances reuse the cached list.
        /// </summary>
        public IndexPage() {
            this.AppRelativeVirtualPath = "~/Views/AuthSettings/Index.aspx";
            if ((@__initialized == false)) {
                System.String[] dependencies;
                dependencies = new System.String[2];
                // The master page is listed alongside the view itself, so a change to either file
                // is tracked as a dependency of this page.
                dependencies[0] = "/Views/Shared/ServerManagement.master";
                dependencies[1] = "~/Views/AuthSettings/Index.aspx";
                // The wrapped form returned here is what AddWrappedFileDependencies takes in
                // FrameworkInitialize.
                @__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // The flag is set only after the list is stored, so a reader that sees true also
                // finds the list assigned.
                @__initialized = true;
            }
        }
        /// <summary>
        /// Static, so the flag is shared by every instance and request of this page type.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Passed to SetStringResourcePointer in FrameworkInitialize; within this type nothing
        /// assigns it.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Returns a fixed per-type hash that ASP.NET uses to tell this page type apart, for
        /// example when checking view state.
        /// </summary>
        public override System.Int32 GetTypeHashCode() {
            return 1454578596;
        }
        
        /// <summary>
        /// Read and written by the base Page for auto event wiring; the backing field is static, so
        /// one value serves all instances.
        /// </summary>
        [System.ObsoleteAttribute()]
        protected override System.Int32 AutoHandlers {
            get {
                return @__autoHandlers;
            }
            set {
                @__autoHandlers = value;
            }
        }
        private static System.Int32 @__autoHandlers;
        
        /// <summary>
        /// Runs base initialization, then builds the control tree, then attaches the cached
        /// dependencies. Request.ValidateInput comes last and marks the form, query string and
        /// cookie collections so that later reads throw on input ASP.NET considers dangerous.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Sets the master page and culture first, then registers one template per master
        /// placeholder, with a newline literal added as a direct child between them.
        /// </summary>
        private void @__BuildControlTree(IndexPage @__ctrl) {
            // The names passed to AddContentTemplate below must match ContentPlaceHolder IDs in
            // this master page, or the page fails to build.
            this.MasterPageFile = "/Views/Shared/ServerManagement.master";
            // Called while the tree is built, before rendering reads any Calvanex.I18N strings.
            this.InitializeCulture();
            // The CSS placeholder gets a template that adds a single literal style block.
            this.AddContentTemplate("Calvanex_ServerManagement_Css", new CompiledTemplateBuilder(@__BuildControl__bctrl_19));
            IParserAccessor @__parser = ((IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new LiteralControl("\n\n"));
            // The content placeholder's template adds no child controls. It installs a render
            // delegate, so its markup is produced by __Render__bctrl_20 at render time.
            this.AddContentTemplate("Calvanex_ServerManagement_Content", new CompiledTemplateBuilder(@__BuildControl__bctrl_20));
        }
        
        /// <summary>
        /// Defines .hide-elements, which the #test-auth-dialog container uses so its partial view
        /// stays out of the visible page flow.
        /// </summary>
        private void @__BuildControl__bctrl_19(System.Web.UI.Control __ctrl) {
            IParserAccessor @__parser = ((IParserAccessor)(__ctrl));
            @__parser.AddParsedSubObject(new LiteralControl(@"
    <style>
        .hide-elements {
            display: none;
        }
    </style>
"));
        }
        
        /// <summary>
        /// Exposes the HttpApplication of the current request context to page code.
        /// </summary>
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        /// Casts the context profile to DefaultProfile; if a different profile type is configured,
        /// the cast throws InvalidCastException.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        /// <summary>
        /// Holds the dependency list built by the first constructor run; FrameworkInitialize adds
        /// it to each instance.
        /// </summary>
        private static System.Object @__fileDependencies;
        
        /// <summary>
        /// Writes the whole content placeholder; parameterContainer is not read. The filter block
        /// and both account lists are written in every case. When ExcludeForValritia is false, the
        /// method also writes the test-auth dialog, both selector sections and the full selector
        /// script; when it is true, it writes only a short script that shows and loads the
        /// integrated user list.
        /// </summary>
        private void @__Render__bctrl_20(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            // The text/html script is a knockout template for an access level link. Its href is
            // the AccessLevels Index URL followed by the row's id: with an action URL of
            // "/AccessLevels" and AccessLevelId 7, the href is "/AccessLevels?AccessLevelId=7".
            __output.Write(@"

    <style>
        .current-auth-type { font-weight: bold; font-style: italic; }
    </style>

    <script type=""text/html"" id=""accesslevel-link-template"">
        <a data-bind=""text: AccessLevelName, attr: { href: '");
            __output.Write(this.Url.Action("Index", "AccessLevels"));
            __output.Write(@"?AccessLevelId=' + AccessLevelId() }""></a>
    </script>
    
    ");
            // The dialog container is written under the same condition as the dialog script
            // further down, which opens #test-auth-dialog and reads the form inside it.
            if ((Model.ExcludeForValritia == false)) {
                __output.Write("<div id=\"test-auth-dialog\" class=\"hide-elements\">\n        ");
                // RenderPartial writes straight to the view output instead of returning a string,
                // which is why it sits between __output.Write calls without being written itself.
                System.Web.Mvc.Html.RenderPartialExtensions.RenderPartial(this.Html, "TestAuth");
                __output.Write("</div>\n    ");
            }
            // The two parameter expressions, both named "m", back the DropDownListFor lambdas m =>
            // m.LdapSchemeIdForEmployees and m => m.LdapSchemeIdForSystemUsers built below.
            if ((Model.ExcludeForValritia == false)) {
                ParameterExpression employeesSchemeParameter = Expression.Parameter(typeof(Calvanex.ServerManagement.ViewModels.AuthSettingsViewModel), "m");
                ParameterExpression systemUsersSchemeParameter = Expression.Parameter(typeof(Calvanex.ServerManagement.ViewModels.AuthSettingsViewModel), "m");
                // In the employee section, both radios share the name auth-type-for-employees and
                // bind checked to authTypeForEmployees, so that observable holds "integrated" or
                // "ldap", the radio values.
                __output.Write("<div id=\"type-selector-section\">\n        <h1>");
                __output.Write(Calvanex.I18N.Calvanex.AuthSettings.EmployeeAuthHeader);
                __output.Write("</h1>\n        <div class=\"block\">\n            <table class=\"form-table\">\n" +
                    "                <tbody>\n                    <tr>\n                        <th" +
                    " style=\"width: 170px;\">");
                __output.Write(Calvanex.I18N.Calvanex.AuthSettings.AuthMethod);
                __output.Write("</th>\n                        <td class=\"table\">\n                            <" +
                    "table class=\"form-table\">\n                                <tr class=\"first\">\n      " +
                    "                              <td style=\"width: 1px;\" class=\"checkbox\">\n          " +
                    "                              <input id=\"auth-type-integrated-employees\" type=" +
                    "\"radio\" name=\"auth-type-for-employees\" value=\"integrated\" data-bind=\"checked: authTy" +
                    "peForEmployees\" />\n                                    </td>\n                   " +
                    "                 <td>\n                                        <label for=\"auth-typ" +
                    "e-integrated-employees\">");
                __output.Write(Calvanex.I18N.Calvanex.AuthSettings.ModeIntegrated);
                // The "(Current)" marker follows currentAuthTypeForEmployees, which comes from the
                // saved model value rather than from the radio the user is clicking.
                __output.Write("</label>\n                                        <span class=\"current-au" +
                    "th-type\" data-bind=\"visible: currentIsIntegratedForEmployees\">(");
                __output.Write(Calvanex.I18N.Calvanex.AuthSettings.Current);
                __output.Write(")</span>\n                                    </td>\n                     " +
                    "           </tr>\n                                <tr class=\"last\">\n               " +
                    "                     <td style=\"width: 1px;\" class=\"checkbox\">\n                        " +
                    "                <input id=\"auth-type-ldap-employees\" type=\"radio\" name=\"auth-type-for-" +
                    "employees\" value=\"ldap\" data-bind=\"checked: authTypeForEmployees\" />\n              " +
                    "                      </td>\n                                    <td>\n             " +
                    "                           <label for=\"auth-type-ldap-employees\">");
                __output.Write(Calvanex.I18N.Calvanex.AuthSettings.ModeLdap);
                // The LDAP marker's text is currentLdapSchemeTextForEmployees, built later in the
                // script from the saved scheme's option text. The scheme row starts with display
                // none, and the authTypeForEmployees subscription shows it for "ldap".
                __output.Write("</label>\n                                        <span class=\"current-aut" +
                    "h-type\" data-bind=\"visible: currentIsLdapForEmployees, text: currentLdapSchemeTex" +
                    "tForEmployees\"></span>\n                                    </td>\n                 " +
                    "               </tr>\n                            </table>\n                       " +
                    " </td>\n                    </tr>\n                    <tr class=\"ldap-schemes-for-" +
                    "employees\" style=\"display: none;\">\n                        <th>");
                __output.Write(Calvanex.I18N.Calvanex.AuthSettings.AuthScheme);
                // The error shows while isLdapSchemeIdForEmployeesValid is false, meaning LDAP is
                // chosen with a falsy scheme id. An id of 0, which is what an unsaved scheme
                // starts as, counts as not selected.
                __output.Write("</th>\n                        <td>\n                            <div class=" +
                    "\"calvanex-validation-error\">\n                                <span class=\"field-val" +
                    "idation-valid\">\n                                    <span for=\"select-ldap-scheme-fo" +
                    "r-employees\"  data-bind=\"visible: !isLdapSchemeIdForEmployeesValid()\">\n              " +
                    "                          ");
                __output.Write(Calvanex.I18N.Calvanex.LdapAuthSchemes.LdapSchemeNotSelectedError);
                __output.Write("\n                                    </span>\n                              " +
                    "  </span>\n                            </div>\n                             ");
                // The property lambda gives the select its name, LdapSchemeIdForEmployees, and its
                // selected value. The explicit id attribute replaces the derived id so scripts can
                // find #select-ldap-scheme-for-employees. The knockout value binding ties the
                // select to ldapSchemeIdForEmployees. The options come from Model.AllSchemes, the
                // same list the system-user select uses.
                __output.Write(System.Web.Mvc.Html.SelectExtensions.DropDownListFor<Calvanex.ServerManagement.ViewModels.AuthSettingsViewModel, System.Nullable<System.Int32>>(this.Html, System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.ServerManagement.ViewModels.AuthSettingsViewModel, System.Nullable<System.Int32>>>(Expression.Property(employeesSchemeParameter, typeof(Calvanex.ServerManagement.ViewModels.AuthSettingsViewModel).GetMethod("get_LdapSchemeIdForEmployees", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new System.Type[0], null)), new ParameterExpression[] {
                            employeesSchemeParameter}), ((System.Collections.Generic.IEnumerable<System.Web.Mvc.SelectListItem>)(Model.AllSchemes)), ((object)(new {value = "value: ldapSchemeIdForEmployees", id = "select-ldap-scheme-for-employees"}))));
                // The employee button saves directly through saveAuthorizeModeForEmployees; unlike
                // the system-user button, it opens no test dialog.
                __output.Write("\n                        </td>\n                    </tr>\n                    <tr c" +
                    "lass=\"last\">\n                        <th>&nbsp;</th>\n                        <td>" +
                    "\n                            <button id=\"save-authorize-type-for-employees\" class=\"o" +
                    "limp-button\" type=\"button\" data-bind=\"click: saveAuthorizeModeForEmployees\">\n       " +
                    "                         ");
                __output.Write(Calvanex.I18N.Calvanex.AuthSettings.ApplySelectedMethod);
                __output.Write("\n                            </button>\n                        </td>\n " +
                    "                   </tr>\n                </tbody>\n            </table>\n      " +
                    "  </div>\n\n        <h1>");
                __output.Write(Calvanex.I18N.Calvanex.AuthSettings.SysUserAuthHeader);
                // The system-user section mirrors the employee one, with authType, ldapSchemeId
                // and other element ids. Its LDAP radio also binds enable to isLdapSwithDisable,
                // so that radio is disabled when CanChangeAuthMethod was not "True".
                __output.Write("</h1>\n        <div class=\"block\">\n            <table class=\"form-table\">    " +
                    "\n                <tbody>\n                    <tr>\n                        <th" +
                    " style=\"width: 170px;\">");
                __output.Write(Calvanex.I18N.Calvanex.AuthSettings.AuthMethod);
                __output.Write("</th>\n                        <td class=\"table\">\n                            <" +
                    "table class=\"form-table\">\n                                <tr class=\"first\">\n      " +
                    "                              <td style=\"width: 1px;\" class=\"checkbox\">\n          " +
                    "                              <input id=\"auth-type-integrated\" type=\"radio\" name=" +
                    "\"auth-type\" value=\"integrated\" data-bind=\"checked: authType\" />\n                   " +
                    "                 </td>\n                                    <td>\n                  " +
                    "                      <label for=\"auth-type-integrated\">");
                __output.Write(Calvanex.I18N.Calvanex.AuthSettings.ModeIntegrated);
                __output.Write("</label>\n                                        <span class=\"current-auth" +
                    "-type\" data-bind=\"visible: currentIsIntegrated\">(");
                __output.Write(Calvanex.I18N.Calvanex.AuthSettings.Current);
                __output.Write(")</span>\n                                    </td>\n                     " +
                    "           </tr>\n                                <tr class=\"last\">\n               " +
                    "                     <td style=\"width: 1px;\" class=\"checkbox\">\n                        " +
                    "                <input id=\"auth-type-ldap\" type=\"radio\" name=\"auth-type\" value=\"ldap\"" +
                    " data-bind=\"checked: authType, enable: isLdapSwithDisable\" />\n                       " +
                    "             </td>\n                                    <td>\n                      " +
                    "                  <label for=\"auth-type-ldap\">");
                __output.Write(Calvanex.I18N.Calvanex.AuthSettings.ModeLdap);
                // The row-for-auth-type-ldap class is shared with a row in the accounts table
                // below, so the authType subscription shows or hides the scheme row and the LDAP
                // rules list together.
                __output.Write("</label>\n                                        <span class=\"current-auth" +
                    "-type\" data-bind=\"visible: currentIsLdap, text: currentLdapSchemeText\"></span>\n      " +
                    "                              </td>\n                                </tr>\n      " +
                    "                      </table>\n                        </td>\n                    " +
                    "</tr>\n                    <tr class=\"row-for-auth-type-ldap\" style=\"display: none" +
                    ";\">\n                        <th>");
                __output.Write(Calvanex.I18N.Calvanex.AuthSettings.AuthScheme);
                // Hidden until isLdapSchemeIdValid turns false, which happens with LDAP chosen and
                // no truthy scheme id.
                __output.Write("</th>\n                        <td>\n                            <div id=\"ld" +
                    "ap-scheme-validation-error\" class=\"calvanex-validation-error\">\n                      " +
                    "          <span class=\"field-validation-valid\">\n                                   " +
                    " <span for=\"select-ldap-scheme\" data-bind=\"visible: !isLdapSchemeIdValid()\">\n         " +
                    "                               ");
                __output.Write(Calvanex.I18N.Calvanex.LdapAuthSchemes.LdapSchemeNotSelectedError);
                __output.Write("\n                                    </span>\n                              " +
                    "  </span>\n                            </div>\n\n                            ");
                // Built the same way as the employee dropdown but bound to ldapSchemeId with id
                // select-ldap-scheme. The script later looks up the saved scheme's option text by
                // that id.
                __output.Write(System.Web.Mvc.Html.SelectExtensions.DropDownListFor<Calvanex.ServerManagement.ViewModels.AuthSettingsViewModel, System.Nullable<System.Int32>>(this.Html, Expression.Lambda<System.Func<Calvanex.ServerManagement.ViewModels.AuthSettingsViewModel, System.Nullable<System.Int32>>>(Expression.Property(systemUsersSchemeParameter, typeof(Calvanex.ServerManagement.ViewModels.AuthSettingsViewModel).GetMethod("get_LdapSchemeIdForSystemUsers", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new System.Type[0], null)), new ParameterExpression[] {
                            systemUsersSchemeParameter}), ((System.Collections.Generic.IEnumerable<System.Web.Mvc.SelectListItem>)(Model.AllSchemes)), ((object)(new {value = "value: ldapSchemeId", id = "select-ldap-scheme"}))));
                // This button does not save. testAuthorize opens the test dialog, and the page
                // reloads with a success message only if the dialog's post returns authValid true.
                // The enable and class bindings grey the button out when CanChangeAuthMethod is
                // false.
                __output.Write("\n                        </td>\n                    </tr>\n                    " +
                    "<tr class=\"last\">\n                        <th>&nbsp;</th>\n                      " +
                    "  <td>\n                            <button id=\"do-change-auth-method\" type=\"butto" +
                    "n\" data-bind=\"click: testAuthorize, enable: isLdapSwithDisable, attr: {\'class\': ap" +
                    "plySelectedMethodButtonClass}\">\n                                ");
                __output.Write(Calvanex.I18N.Calvanex.AuthSettings.ApplySelectedMethod);
                __output.Write("\n                            </button>\n                        </td>\n " +
                    "                   </tr>\n                </tbody>\n            </table>\n      " +
                    "  </div>\n    </div>\n    ");
            }
            // The accounts section is written in both modes. The login filter row sits in a tbody
            // that starts hidden and is shown only for integrated mode.
            __output.Write("<h1>");
            __output.Write(Calvanex.I18N.Calvanex.AuthSettings.ManageAccounts);
            __output.Write("</h1>   \n    <div class=\"block\">\n        <div id=\"filter-block\">\n          " +
                "  <table id=\"filter-table\" class=\"form-table\">\n                <tbody id=\"section-" +
                "integrated-filter\" style=\"display: none\" class=\"first\">\n                    <tr>" +
                "\n                        <th>");
            __output.Write(Calvanex.I18N.Calvanex.AuthSettings.TestLogin);
            // The inputs' text bindings do not feed the filter; applyFilter reads the values from
            // the combobox widgets attached to #login, #roles and #accessLevel.
            __output.Write("</th>\n                        <td>\n                            <input id=" +
                "\"login\" type=\"text\" data-bind=\"text: searchData.LoginName\" />\n                 " +
                "       </td>\n                    </tr>\n                </tbody>\n                " +
                "<tr>\n                    <th>");
            __output.Write(Calvanex.I18N.Domain.SystemUser.Roles);
            __output.Write("</th>\n                    <td>\n                        <input id=\"roles\" ty" +
                "pe=\"text\" data-bind=\"text: searchData.RoleId\" />\n                    </td>\n   " +
                "             </tr>\n                <tr>\n                    <th>");
            __output.Write(Calvanex.I18N.Domain.SystemUser.AccessLevel);
            __output.Write("</th>\n                    <td>\n                        <input id=\"accessLevel" +
                "\" type=\"text\" data-bind=\"text: searchData.AccessLevelName\" />\n                   " +
                " </td>\n                </tr>\n                <tr class=\"last\">\n               " +
                "     <td colspan=\"2\">\n                        <button type=\"button\" data-bind=\"click" +
                ": applyFilter\">");
            __output.Write(Calvanex.I18N.Calvanex.Appointment.Search);
            __output.Write("</button>\n                        <button type=\"button\" data-bind=\"click: cle" +
                "arFilter\">");
            __output.Write(Calvanex.I18N.Calvanex.Appointment.Clear);
            // The integrated user list's tbody starts hidden; either the authType subscription or
            // the excluded-mode script shows it.
            __output.Write("</button>\n                    </td>\n                </tr>\n            </t" +
                "able>\n        </div>\n        <table class=\"table\">\n            <tbody id=\"secti" +
                "on-for-auth-type-integrated\" style=\"display: none\">\n                <tr class=\"last" +
                "\">\n                    <td class=\"table\">                    \n                       " +
                " ");
            // The system user list partial gets a new SystemUserEditViewModel whose GlobalModel
            // refers back to this page's model.
            Calvanex.ServerManagement.ViewModels.SystemUserEditViewModel systemUsersListModel = new Calvanex.ServerManagement.ViewModels.SystemUserEditViewModel();
            systemUsersListModel.GlobalModel = this.Model;
            System.Web.Mvc.Html.RenderPartialExtensions.RenderPartial(this.Html, "~/Calvanex.ServerManagement/Views/SystemUser/List.ascx", ((object)(systemUsersListModel)));
            __output.Write("</td>\n                </tr>\n            </tbody>\n            <tbody>    " +
                "            \n                <tr class=\"row-for-auth-type-ldap last\" style=\"display:" +
                " none\">\n                    <td class=\"table\">\n                        ");
            // The LDAP rules partial gets its own model, carrying the page model and
            // CanChangeLdapPermissionRules as CanManageLdapPermissions.
            Calvanex.ServerManagement.ViewModels.LdapPermissionRulesModel ldapRulesListModel = new Calvanex.ServerManagement.ViewModels.LdapPermissionRulesModel();
            ldapRulesListModel.GlobalModel = this.Model;
            ldapRulesListModel.CanManageLdapPermissions = this.Model.CanChangeLdapPermissionRules;
            System.Web.Mvc.Html.RenderPartialExtensions.RenderPartial(this.Html, "~/Calvanex.ServerManagement/Views/LdapPermissionRules/List.ascx", ((object)(ldapRulesListModel)));
            // This page-ready script is written in both modes. It makes the filter block
            // collapsible and initially expanded, and turns the filter buttons into olimpbutton
            // widgets.
            __output.Write(@"</td>
                </tr>
            </tbody> 
        </table>
    </div>
    
    <script type=""text/ecmascript"">
        $(function () {
            $('#filter-block').collapsibleBlock({ headerText: """);
            __output.Write(Calvanex.I18N.Calvanex.Appointment.FilterParams);
            __output.Write("\", initialyExpanded: true });\n            $(\'#filter-block button\').olimpbutto" +
                "n();\n\n            $(\'#roles\').combobox({\n                source: function (reque" +
                "st, response) {\n                    $.post(\'");
            // Each combobox POSTs { filter: term } to its action — GetRoles, GetLogins or
            // LookupAccessLevel — and passes the response straight to the autocomplete callback.
            __output.Write(this.Url.Action("GetRoles"));
            __output.Write("\', { filter: request.term }, response);\n                },\n                auto" +
                "completeWithValue: true\n            });\n            $(\'#login\').combobox({\n        " +
                "        source: function (request, response) {\n                    $.post(\'");
            __output.Write(this.Url.Action("GetLogins"));
            __output.Write("\', { filter: request.term }, response);\n                },\n                " +
                "autocompleteWithValue: true\n            });\n            $(\'#accessLevel\').combobo" +
                "x({\n                source: function (request, response) {\n                    $.pos" +
                "t(\'");
            __output.Write(this.Url.Action("LookupAccessLevel"));
            // The script expects both tables to carry a 'viewModel' data object by the time it
            // runs, since it calls rowsCount and requestData on them. __callback closes earlier
            // warnings and shows NoUsersFound only when both tables report zero rows.
            __output.Write(@"', { filter: request.term }, response);
                },
                autocompleteWithValue: true
            });

            var tableIntegretedModel = $('#system-users-table').data('viewModel');
            var tableLdapModel = $('#ldap-rules-table').data('viewModel');
             
            var filterViewModel = {
                searchData: {
                    RoleId: ko.observable(''),
                    RoleName: ko.observable(''),
                    LoginName: ko.observable(''),
                    AccessLevelName: ko.observable(''),
                    __callback: function () {
                        $.Calvanex.closeWarnings();
                        if (!tableLdapModel.rowsCount() && !tableIntegretedModel.rowsCount()) {
                            $.Calvanex.showWarning('");
            __output.Write(Calvanex.I18N.Calvanex.AuthSettings.NoUsersFound);
            // For login and access level, applyFilter uses the trimmed typed text, replaced by a
            // list item's label when an item's text matches exactly. For role, an exact match sets
            // RoleId to the item value: typing "Admin" over an item valued "3" gives RoleId "3".
            // With no match, RoleId is emptied and RoleName takes the text. After the request, the
            // login and role fields and observables are reset while AccessLevelName keeps its
            // value. clearFilter empties all three and requests again.
            __output.Write(@"');
                        }
                    }
                },

                applyFilter: function () {
                    var l = $('#login').data('ui-combobox');
                    var r = $('#roles').data('ui-combobox');
                    var a = $('#accessLevel').data('ui-combobox');

                    if (l.textBox.val() === """") {
                        l.element.val("""");
                    }
                    else {
                        this.searchData.LoginName(l.textBox.val().trim());
                        for (var i = 0; i < l.dropDown[0].childElementCount; i++) {
                            if ((l.textBox.val().trim() === l.dropDown[0].children[i].textContent.trim())) {
                                var listElementLabel = $(l.dropDown[0].children[i]).data()['uiAutocompleteItem'].label;
                                l.element.val(listElementLabel);
                                this.searchData.LoginName(listElementLabel);
                                break;
                            }
                            else {
                                this.searchData.LoginName(l.textBox.val().trim());
                            }
                        }
                    }

                    if (r.textBox.val() === """") {
                        r.element.val("""");
                        this.searchData.RoleId("""");
                        this.searchData.RoleName("""");
                    }
                    else {
                        var finded = false;

                        for (var i = 0; i < r.dropDown[0].childElementCount; i++) {
                            if ((r.textBox.val().trim() === r.dropDown[0].children[i].textContent.trim())) {
                                var listElementValue = $(r.dropDown[0].children[i]).data()['uiAutocompleteItem'].value;
                                r.element.val(listElementValue);
                                this.searchData.RoleId(listElementValue);
                                finded = true;
                                break;
                            }
                        }

                        if (!finded) {
                            this.searchData.RoleId("""");
                            this.searchData.RoleName(r.textBox.val().trim());
                        }
                    }

                    if (a.textBox.val() === """") {
                        a.element.val("""");
                    }
                    else {
                        this.searchData.AccessLevelName(a.textBox.val().trim());
                        for (var i = 0; i < a.dropDown[0].childElementCount; i++) {
                            if ((a.textBox.val().trim() === a.dropDown[0].children[i].textContent.trim())) {
                                var listElementLabel = $(a.dropDown[0].children[i]).data()['uiAutocompleteItem'].label;
                                a.element.val(listElementLabel);
                                this.searchData.AccessLevelName(listElementLabel);
                                break;
                            }
                            else {
                                this.searchData.AccessLevelName(a.textBox.val().trim());
                            }
                        }
                    }

                    this.requestData();
                    l.element.val("""");
                    r.element.val("""");
                    this.searchData.LoginName("""");
                    this.searchData.RoleId("""");
                },

                clearFilter: function () {
                    var r = $('#roles').data('ui-combobox');
                    this.searchData.RoleId("""");
                    this.searchData.RoleName("""");
                    r.textBox.val('');
                    r.element.val('');

                    var l = $('#login').data('ui-combobox');
                    l.textBox.val('');
                    l.element.val('');

                    var a = $('#accessLevel').data('ui-combobox');
                    this.searchData.AccessLevelName("""");
                    a.textBox.val('');
                    a.element.val('');

                    this.requestData();
                },

                requestData: function () {
                    if ('");
            // Model.ExcludeForValritia is written as "True" or "False". The filter therefore goes
            // to the integrated users table when the selectors are excluded or the system-user
            // integrated radio is checked, and to the LDAP rules table otherwise.
            __output.Write(Model.ExcludeForValritia);
            // The bindings are scoped to #filter-block so this view model does not collide with
            // the selector view model bound to #type-selector-section.
            __output.Write(@"' === 'True' || $('#auth-type-integrated').prop('checked'))
                        tableIntegretedModel.requestData(ko.mapping.toJS(this.searchData));
                    else
                        tableLdapModel.requestData(ko.mapping.toJS(this.searchData));
                }
            };

            ko.applyBindings(filterViewModel, $('#filter-block')[0]);
        });

        ");
            // Everything from encrypt to the selector setup is written only with the selectors
            // present; the else branch at the end writes the integrated-only setup instead.
            if ((Model.ExcludeForValritia == false)) {
                // encrypt runs CryptoJS AES over the string with the UTF-8 key and IV written
                // here, and returns CryptoJS's string form of the ciphertext.
                __output.Write(@"
        function encrypt(data) {
            var key = CryptoJS.enc.Utf8.parse('<AES_KEY>');
            var iv = CryptoJS.enc.Utf8.parse('<AES_IV>');
            return CryptoJS.AES.encrypt(data, key, { iv: iv }).toString();
        }

        $(function () {
            ");
                // A non-blank DisplayText is shown as a success message. history.replaceState then
                // strips the query string, so reloading the page does not repeat the message.
                if (false == string.IsNullOrWhiteSpace(Model.DisplayText)) {
                    __output.Write("\n                $.Calvanex.showSuccess(decodeURIComponent(");
                    // With true, JavaScriptStringEncode emits a quoted, escaped JavaScript
                    // literal, which the script then passes through decodeURIComponent.
                    __output.Write(HttpUtility.JavaScriptStringEncode(Model.DisplayText, true));
                    __output.Write("));\n                history.replaceState(null, \'\', window.location.origi" +
                        "n + window.location.pathname);\n            ");
                }
                // The dialog is created closed and modal, and its close handler resets the form
                // inside it, so a reopened dialog starts empty.
                __output.Write("\n\n            $(\'#do-change-auth-method\').olimpbutton();\n            $(\'#sa" +
                    "ve-authorize-type-for-employees\').olimpbutton();\n\n            var testAuthDialog " +
                    "= $(\'#test-auth-dialog\').olimpdialog({\n                width: 500,\n                re" +
                    "sizable: false,\n\t\t\t\tdraggable: false,\n                modal: true,\n              " +
                    "  autoOpen: false,\n                title: \'");
                __output.Write(Calvanex.I18N.Calvanex.AuthSettings.TestAuthDialogTitle);
                __output.Write(@"',
                close: function () { $(this).find('form')[0].reset(); },
                buttons: {
                    '");
                __output.Write(Calvanex.I18N.Calvanex.AuthSettings.Apply);
                // On Apply, a valid form has its #TestPassword value replaced by the encrypted
                // text before serialize, so the post carries ciphertext. If authValid is true, the
                // page reloads with the message in DisplayText. Otherwise the plain password is
                // put back and the error is shown. Returning false keeps the dialog open.
                __output.Write(@"': function () {
                        var form = $(this).find('form');
                        if (form.valid()) {
                            var password = $('#TestPassword').val();
                            $('#TestPassword').val(encrypt(password));
                            $.post(form.attr(""action""), form.serialize(), function (e) {
                                if (e.authValid === true) {
                                    var text = encodeURIComponent(e.message),
                                        url = window.location.origin + window.location.pathname + '?DisplayText=' + text;

                                    window.location.assign(url);
                                } else {
                                    $('#TestPassword').val(password);
                                    $.Calvanex.showError(e.message);
                                }
                            });
                        }
                        return false;
                    },
                    '");
                __output.Write(Calvanex.I18N.PlatformShared.Cancel);
                __output.Write("': function () { $(this).olimpdialog(\'close\') }\n                }\n     " +
                    "       });\n\n            var canChangeAuthMethod = \'");
                // CanChangeAuthMethod is written as "True" or "False", and the comparison turns it
                // into a JavaScript boolean that seeds isLdapSwithDisable and the button class.
                __output.Write(Model.CanChangeAuthMethod);
                __output.Write("\' === \"True\" ? true : false;\n\n            var viewModel = {\n               " +
                    " authType: ko.observable(),\n                currentAuthType: ko.observable()," +
                    "\n                ldapSchemeId: ko.observable(");
                // GetValueOrDefault writes 0 when no scheme is saved, so ldapSchemeId starts at 0
                // rather than null, and the validity checks treat 0 as no selection.
                __output.Write(Model.LdapSchemeIdForSystemUsers.GetValueOrDefault());
                __output.Write("),\n                \n                authTypeForEmployees: ko.observable()," +
                    "\n                currentAuthTypeForEmployees: ko.observable(),\n                l" +
                    "dapSchemeIdForEmployees: ko.observable(");
                __output.Write(Model.LdapSchemeIdForEmployees.GetValueOrDefault());
                // setCurrentAuthType sets the saved type, then the selection, so the "(Current)"
                // markers are in place before the authType subscription reacts. testAuthorize
                // stops when the scheme is invalid; otherwise it copies currentLdapSchemeId into
                // #current-scheme-id before opening the dialog.
                __output.Write("),\n\n                isLdapSwithDisable: ko.observable(canChangeAuthMeth" +
                    "od),\n\n                applySelectedMethodButtonClass: ko.observable(canChangeAu" +
                    "thMethod ?\n                    \'calvanex-button\' : \'calvanex-button ui-olimpbutton-disable" +
                    "d ui-state-disabled\'),\n                setCurrentAuthType: function (type) {\n        " +
                    "            this.currentAuthType(type);\n                    this.authType(type);" +
                    "\n                },\n                \n                setCurrentAuthTypeForEmployee" +
                    "s: function (type) {\n                    this.currentAuthTypeForEmployees(type);" +
                    "\n                    this.authTypeForEmployees(type);\n                },\n\n        " +
                    "        testAuthorize: function () {\n                    if (!this.isLdapSchemeIdVal" +
                    "id())\n                        return;\n\n                    $(\'#current-scheme-id\')." +
                    "val(this.currentLdapSchemeId());\n                    testAuthDialog.olimpdialog(\'o" +
                    "pen\');\n                },\n                saveAuthorizeModeForEmployees: function" +
                    " () {\n                    var id = this.currentLdapSchemeIdForEmployees();\n       " +
                    "             $.post(\'");
                // saveAuthorizeModeForEmployees posts currentLdapSchemeIdForEmployees, which is
                // null for integrated mode, without checking validity. It then reloads with
                // ApplySelectedMethodMessage in DisplayText.
                __output.Write(this.Url.Action("SetAuthMethodForEmployees"));
                __output.Write("\', { ldapSchemeIdForEmployees: id }, function () {\n                        " +
                    "var url = window.location.origin + window.location.pathname + \'?DisplayText" +
                    "=\' + encodeURIComponent(\'");
                __output.Write(Calvanex.I18N.Calvanex.AuthSettings.ApplySelectedMethodMessage);
                // Choosing "ldap" for system users clears the login combobox, hides the integrated
                // rows and shows the LDAP rows; "integrated" does the reverse. The
                // tableDataHasBeenLoaded flag loads each table only the first time its mode is
                // selected, and any other value leaves table unset, so nothing loads.
                // currentLdapSchemeId yields the selected id unless the type is "integrated":
                // "ldap" with id 5 gives 5, while "integrated" gives null.
                __output.Write(@"');
                        window.location.assign(url);
                    });
                }
            };
            
            viewModel.authTypeForEmployees.subscribe(function (value) {
                if (value === 'ldap') {
                    $('.ldap-schemes-for-employees').show();
                } else if (value === 'integrated') {
                    $('.ldap-schemes-for-employees').hide();
                }
            });

            viewModel.authType.subscribe(function (value) {
                var table;

                if (value === 'ldap') {
                    table = $('#ldap-rules-table');

                    var l = $('#login').data('ui-combobox');
                    l.textBox.val('');
                    l.element.val('');

                    $('#section-for-auth-type-integrated').hide();
                    $('#section-integrated-filter').hide();
                    $('.row-for-auth-type-ldap').show();
                    $('#test-ldap-auth-message').show();
                    $('#test-system-auth-message').hide();
                } else if (value === 'integrated') {
                    table = $('#system-users-table');

                    $('#section-for-auth-type-integrated').show();
                    $('#section-integrated-filter').show();
                    $('.row-for-auth-type-ldap').hide();
                    $('#test-ldap-auth-message').hide();
                    $('#test-system-auth-message').show();
                }

                if (table && table.data('tableDataHasBeenLoaded') !== true)
                    table.data('tableDataHasBeenLoaded', true).data('viewModel').load();
            });

            viewModel.currentIsIntegrated = ko.computed(function () {
                return this.currentAuthType() === 'integrated';
            }, viewModel);

            viewModel.currentIsLdap = ko.computed(function () {
                return this.currentAuthType() === 'ldap';
            }, viewModel);
            
            viewModel.currentIsIntegratedForEmployees = ko.computed(function () {
                return this.currentAuthTypeForEmployees() === 'integrated';
            }, viewModel);

            viewModel.currentIsLdapForEmployees = ko.computed(function () {
                return this.currentAuthTypeForEmployees() === 'ldap';
            }, viewModel);
           
            viewModel.currentLdapSchemeId = ko.computed(function () {
                var selectedSchemeId = this.ldapSchemeId();

                return this.authType() !== 'integrated'
                    ? selectedSchemeId
                    : null;
            }, viewModel);
            
            viewModel.currentLdapSchemeIdForEmployees = ko.computed(function () {
                var selectedSchemeId = this.ldapSchemeIdForEmployees();

                return this.authTypeForEmployees() !== 'integrated'
                    ? selectedSchemeId
                    : null;
            }, viewModel);

            ");
                {
                    // With a saved id, the script reads the text of the option whose value equals
                    // it, so id 4 reads #select-ldap-scheme option[value=4]. Without a saved id,
                    // it uses an empty string. This lookup runs before combobox() is applied to
                    // the select at the end.
                    System.Nullable<System.Int32> systemUsersSchemeId = this.Model.LdapSchemeIdForSystemUsers;
                    if (systemUsersSchemeId.HasValue) {
                        __output.Write("\n                var ldapComboboxText = $(\'#select-ldap-scheme option[value=\'+ \'" +
                            "");
                        __output.Write(Model.LdapSchemeIdForSystemUsers);
                        __output.Write("\' + \']\').text();\n            ");
                    }
                    else {
                        __output.Write("\n                var ldapComboboxText = \'\';\n            ");
                    }
                    // currentLdapSchemeText is a fixed string, not an observable, such as
                    // "(Current, SchemeName)". It does not follow later changes to the dropdown.
                    __output.Write("\n            \n            viewModel.currentLdapSchemeText = \'(\' + \'");
                    __output.Write(Calvanex.I18N.Calvanex.AuthSettings.Current);
                    __output.Write("\' + \', \' + ldapComboboxText + \')\';\n\n            ");
                    {
                        // The same lookup and fixed text are repeated for the employee scheme,
                        // using #select-ldap-scheme-for-employees.
                        System.Nullable<System.Int32> employeesSchemeId = this.Model.LdapSchemeIdForEmployees;
                        if (employeesSchemeId.HasValue) {
                            __output.Write("\n                var ldapComboboxTextForEmployees = $(\'#select-ldap-scheme-for" +
                                "-employees option[value=\' + \'");
                            __output.Write(Model.LdapSchemeIdForEmployees);
                            __output.Write("\' + \']\').text();\n            ");
                        }
                        else {
                            __output.Write("\n                var ldapComboboxTextForEmployees = \'\';\n            ");
                        }
                        __output.Write("\n            \n            viewModel.currentLdapSchemeTextForEmployees = \'" +
                            "(\' + \'");
                        __output.Write(Calvanex.I18N.Calvanex.AuthSettings.Current);
                        // Integrated mode is always valid, LDAP needs a truthy scheme id, and any
                        // other value, such as undefined before the initial set, is invalid.
                        // applyBindings must run after every computed is attached, because the
                        // markup's bindings refer to them by name.
                        __output.Write(@"' + ', ' + ldapComboboxTextForEmployees + ')';

            viewModel.isLdapSchemeIdValid = ko.computed(function () {
                if (this.authType() === 'integrated')
                    return true;

                return this.authType() === 'ldap' && !!this.currentLdapSchemeId();
            }, viewModel);
            
            viewModel.isLdapSchemeIdForEmployeesValid = ko.computed(function () {
                if (this.authTypeForEmployees() === 'integrated')
                    return true;

                return this.authTypeForEmployees() === 'ldap' && !!this.currentLdapSchemeIdForEmployees();
            }, viewModel);

            ko.applyBindings(viewModel, $('#type-selector-section')[0]);

            viewModel.setCurrentAuthType('");
                        // A missing saved id means "integrated" and any id means "ldap". Since
                        // this runs after applyBindings, the subscriptions fire and show the
                        // matching rows and first table.
                        __output.Write(!Model.LdapSchemeIdForSystemUsers.HasValue ? "integrated" : "ldap");
                        __output.Write("');\n            viewModel.setCurrentAuthTypeForEmployees(\'");
                        __output.Write(!Model.LdapSchemeIdForEmployees.HasValue ? "integrated" : "ldap");
                        // The selects become comboboxes only at the end, after their option texts
                        // have been read for the current-scheme labels.
                        __output.Write("\');\n            \n            $(\"#select-ldap-scheme\").combobox();\n      " +
                            "      $(\"#select-ldap-scheme-for-employees\").combobox();\n        });\n\n   " +
                            "     ");
                    }
                }
            }
            else {
                // Excluded mode has no selectors. The script shows the integrated filter and list,
                // and loads the system users table once using the same tableDataHasBeenLoaded
                // flag.
                __output.Write("\n        $(function () {\n            $(\'#section-for-auth-type-integrated" +
                    "\').show();\n            $(\'#section-integrated-filter\').show();\n\n            va" +
                    "r table = $(\'#system-users-table\');\n            if (table && table.data(\'tableDa" +
                    "taHasBeenLoaded\') !== true)\n                table.data(\'tableDataHasBeenLoaded\', tru" +
                    "e).data(\'viewModel\').load();\n            });\n        ");
            }
            __output.Write("\n    </script>\n    \n    ");
            // Passes the page's Platform and the "/calvanex/auth/aes" path to
            // PlatformExtensions.RenderExtensions after the script block.
            Calvanex.UI.Helpers.PlatformExtensions.RenderExtensions(this.Platform, "/calvanex/auth/aes");
        }
        
        /// <summary>
        /// Installs __Render__bctrl_20 as the placeholder's render method instead of adding child
        /// controls.
        /// </summary>
        private void @__BuildControl__bctrl_20(System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(new RenderMethod(this.@__Render__bctrl_20));
        }
    }
}
