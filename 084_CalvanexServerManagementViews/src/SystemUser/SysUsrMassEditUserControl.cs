/*
 * Renders the mass-edit form for system users and the script behind it. The script builds a
 * knockout view model bound to #mass-edit-dialog, exposes window.sysUsrMassEdit to open the dialog
 * for the checked users, and on first open turns the two hidden list boxes below into multiselect
 * inputs. The dialog's save button posts the chosen roles, excluded permissions and user ids as
 * JSON to the MassEdit action, then reloads the users table and closes on success. The script body
 * runs on document ready, after the form table written at the end of the render method exists,
 * which is why it can read the list boxes' options.
 */
#pragma warning disable 1591

namespace Calvanex.ServerManagement.Views.SystemUser
{
    using System;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Configuration;
    using System.Web.Mvc;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using Calvanex.Core.Mvc;
    using Calvanex.Domain;
    using Calvanex.Domain.Catalogue;
    using Calvanex.I18N;
    using Calvanex.UI.Helpers;

    
    public class SysUsrMassEditUserControl : CalvanexViewUserControl<Calvanex.ServerManagement.ViewModels.SysUsrMassEditViewModel>
    {
        private static bool @__initialized;
        private static object @__stringResource;
        /// <summary>
        /// Static backing store for AutoHandlers, shared by every instance of this control.
        /// </summary>
        private static int @__autoHandlers;
        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }
        /// <summary>
        /// Explicit cast of the context's profile; a profile object of another type makes this
        /// getter throw InvalidCastException.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        [System.Obsolete]
        protected override int AutoHandlers
        {
            get
            {
                return SysUsrMassEditUserControl.@__autoHandlers;
            }
            set
            {
                SysUsrMassEditUserControl.@__autoHandlers = value;
            }
        }
        #line 3 "..\..\Views\SystemUser\SysUsrMassEdit.ascx"
        
        /// <summary>
        /// Writes the script first and the form table after it; the script waits for document
        /// ready, so its element lookups find the table anyway.
        /// </summary>
        private void @__RenderTree(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control @parameterContainer) {
            #line 100 "..\..\Views\SystemUser\SysUsrMassEdit.ascx"
            // selectedAccountsCount drives the count span in the form; the bindings are applied to
            // #mass-edit-dialog, the container this form is placed in. sysUsrMassEdit stops with a
            // warning when no rows are checked.
            @__output.Write("<script type=\"text/javascript\">\r\n    $(function () {\r\n        var dialog" +
                    " = $(\'#mass-edit-dialog\');\r\n        var isFirstOpen = true;\r\n        var viewMode" +
                    "l = {\r\n            selectedAccountsCount: ko.observable(0),\r\n            roles: k" +
                    "o.observable(\'\'),\r\n            excludedPermissions: ko.observableArray(),\r\n      " +
                    "      selectedSystemUsersIds: ko.observableArray(),\r\n            reset: functi" +
                    "on ()\r\n            {\r\n                this.selectedSystemUsersIds(\'\');\r\n         " +
                    "       this.excludedPermissions(\'\');\r\n                this.roles(\'\');\r\n            }" +
                    "\r\n        }\r\n\r\n        ko.applyBindings(viewModel, $(\'#mass-edit-dialog\')[0]);\r\n" +
                    "\r\n        window.sysUsrMassEdit = function (sysUsrMassEditPageModel) {\r\n          " +
                    "  if (sysUsrMassEditPageModel.items.length < 1) {\r\n                $.Calvanex.sho" +
                    "wNewWarning(\'");
#line default
#line hidden
#line 120 "..\..\Views\SystemUser\SysUsrMassEdit.ascx"
            // Warning text inserted into a single-quoted script string.
            @__output.Write(Calvanex.I18N.Calvanex.SystemUser.NoSystemUsersSelected);
            
            #line default
            #line hidden
            // The multiselects are built only on the first call, guarded by isFirstOpen, so later
            // opens reuse the same controls. Each option of the hidden list box becomes an item {
            // label: text, optionValue: value }, and selected values are joined with "#".
            @__output.Write("\');\r\n                return;\r\n            }\r\n\r\n            viewModel.selectedSystemUsersIds(sysUsrMassEditPage" +
                    "Model.selectedIds);\r\n            viewModel.selectedAccountsCount(sysUsrMass" +
                    "EditPageModel.selectedIds.length);\r\n\r\n            if (isFirstOpen =" +
                    "== true) {\r\n                initMassEditControls();\r\n            }" +
                    "\r\n\r\n            dialog.olimpdialog(\'open\');\r\n            isFirstOpen = false;\r\n     " +
                    "   }\r\n\r\n        function initMassEditControls() {\r\n            var dataRoles = $" +
                    ".map($(\'#mass-edit-account-roles\').children(), function (o) {\r\n                var" +
                    " option = $(o);\r\n                return {\r\n                    label: option.text()" +
                    ",\r\n                    optionValue: option.val()\r\n                }\r\n            });" +
                    "\r\n\r\n            $(\'#mass-edit-account-roles-input\').multiselect({\r\n                cr" +
                    "eateOnEnter: false,\r\n                separator: \"#\",\r\n                data: dataRole" +
                    "s,\r\n                additionValue: \'");
#line default
#line hidden
#line 144 "..\..\Views\SystemUser\SysUsrMassEdit.ascx"
            // Label of the extra entry offered by the roles multiselect.
            @__output.Write(Calvanex.I18N.Calvanex.Employee.ClearEllipsis);
            
            #line default
            #line hidden
            // Same construction for the excluded-permissions list, again joined with "#".
            @__output.Write("\'\r\n            });\r\n\r\n            var dataExcludedPermissions = $.map($(\'#mas" +
                    "s-edit-excluded-permissions\').children(), function (o) {\r\n                var op" +
                    "tion = $(o);\r\n                return {\r\n                    label: option.text()," +
                    "\r\n                    optionValue: option.val()\r\n                }\r\n            });" +
                    "\r\n\r\n            $(\'#mass-edit-excluded-permissions-input\').multiselect({\r\n         " +
                    "       createOnEnter: false,\r\n                separator: \"#\",\r\n                data:" +
                    " dataExcludedPermissions,\r\n                additionValue: \'");
#line default
#line hidden
#line 156 "..\..\Views\SystemUser\SysUsrMassEdit.ascx"
            @__output.Write(Calvanex.I18N.Calvanex.Employee.ClearEllipsis);
            
            #line default
            #line hidden
            // getRoles and getExcludedPermissions return the raw text of the inputs, so the
            // "#"-joined string is what gets sent. The dialog is created closed and modal, and
            // opens only through sysUsrMassEdit.
            @__output.Write("\'\r\n            });\r\n        }\r\n\r\n        function getRoles() {\r\n            v" +
                    "ar roles = $(\'#mass-edit-account-roles-input\').val();\r\n            return roles;\r" +
                    "\n        }\r\n\r\n        function getExcludedPermissions() {\r\n            var exclud" +
                    "edPermissions = $(\'#mass-edit-excluded-permissions-input\').val()\r\n            retu" +
                    "rn excludedPermissions;\r\n        }\r\n\r\n        $(\'#mass-edit-dialog\').olimpdialog({" +
                    "\r\n            autoOpen: false,\r\n            width: 620,\r\n            title: \'");
#line default
#line hidden
#line 168 "..\..\Views\SystemUser\SysUsrMassEdit.ascx"
            // Dialog title.
            @__output.Write(Calvanex.I18N.Calvanex.SystemUser.MassEdit);
            
            #line default
            #line hidden
            // Closing by any path clears both multiselects, so the next opening starts with no
            // roles or permissions chosen.
            @__output.Write("\',\r\n            resizable: false,\r\n            height: 510,\r\n            modal" +
                    ": true,\r\n            draggable: false,\r\n            onClose: function ()\r\n        " +
                    "    {\r\n                $(\'#mass-edit-account-roles-input\').multiselect(\'clear\');" +
                    "\r\n                $(\'#mass-edit-excluded-permissions-input\').multiselect(\'clear" +
                    "\');\r\n            },\r\n            buttons:\r\n            {\r\n                \'");
#line default
#line hidden
#line 179 "..\..\Views\SystemUser\SysUsrMassEdit.ascx"
            // The localized text is used as the button's key, which is also the label shown on it.
            @__output.Write(Calvanex.I18N.Calvanex.Employee.SaveButton);
            
            #line default
            #line hidden
            // Copies the inputs into the view model and builds the payload from its three fields;
            // self keeps the dialog element so the response callback can close it.
            @__output.Write("\': function ()\r\n                {\r\n                    viewModel.excludedPe" +
                    "rmissions(getExcludedPermissions());\r\n                    viewModel.roles(getRole" +
                    "s());\r\n                    sysUsersChangesToBeApplied =\r\n                    {\r\n   " +
                    "                     \"Roles\": viewModel.roles(),\r\n                        \"Exc" +
                    "ludedPermissions\": viewModel.excludedPermissions(),\r\n                        \"Sel" +
                    "ectedSystemUsersIds\": viewModel.selectedSystemUsersIds()\r\n                    }" +
                    ";\r\n\r\n                    var self = this;\r\n\r\n                    $.ajax({\r\n        " +
                    "                url: \"");
#line default
#line hidden
#line 199 "..\..\Views\SystemUser\SysUsrMassEdit.ascx"
            // Target of the JSON post.
            @__output.Write(this.Url.Action("MassEdit", "SystemUser"));
            
            #line default
            #line hidden
            // async false makes the browser wait for the response before the click handler
            // returns. An empty response does nothing; successes false shows the server's message
            // and leaves the dialog open; otherwise the users table is reloaded and the dialog
            // closed.
            @__output.Write("\",\r\n                        type: \"POST\",\r\n                        async: fal" +
                    "se,\r\n                        data: JSON.stringify(sysUsersChangesToBeApplied),\r\n  " +
                    "                      contentType: \"application/json; charset=utf-8\",\r\n             " +
                    "           dataType: \"json\",\r\n                        success: function (respon" +
                    "se) {\r\n                            if (!response)\r\n                                return;\r\n\r\n" +
                    "                            if (!response.successes) {\r\n                            " +
                    "    $.Calvanex.showError(response.message);\r\n                            } else {\r" +
                    "\n                                var tableModel = $(\'#system-users-table\').data(" +
                    "\'viewModel\');\r\n                                tableModel.reload();\r\n\r\n                 " +
                    "               $(self).olimpdialog(\'close\');\r\n                            }\r\n     " +
                    "                   }\r\n                    });\r\n                },\r\n              " +
                    "  \'");
#line default
#line hidden
#line 225 "..\..\Views\SystemUser\SysUsrMassEdit.ascx"
            // Cancel only closes the dialog, which clears the inputs through onClose.
            @__output.Write(Calvanex.I18N.PlatformShared.Cancel);
            
            #line default
            #line hidden
            // Form table inside the dialog.
            @__output.Write("\': function ()\r\n                {\r\n                    $(this).olimpdialog(" +
                    "\'close\');\r\n                }\r\n            }\r\n        });\r\n    });\r\n</script>\r\n\r\n" +
                    "<table class=\"form-table\">\r\n    <tr class=\"first\">\r\n        <th>");
#line default
#line hidden
#line 238 "..\..\Views\SystemUser\SysUsrMassEdit.ascx"
            // Label for the count; the span after it is bound to selectedAccountsCount and shows
            // how many users were checked.
            @__output.Write(Calvanex.I18N.Calvanex.SystemUser.CountSelectedSystemUsers);
            
            #line default
            #line hidden
            @__output.Write(":</th>\r\n        <td><span data-bind=\"text: selectedAccountsCount\"></span></" +
                    "td>\r\n    </tr>\r\n    <tr>\r\n        <th>");
#line default
#line hidden
#line 242 "..\..\Views\SystemUser\SysUsrMassEdit.ascx"
            // Label for the roles row.
            @__output.Write(System.Web.Mvc.Html.LabelExtensions.LabelFor(this.Html, (m => m.AllRoles)));
            
            #line default
            #line hidden
            @__output.Write("</th>\r\n        <td>\r\n            ");
#line 244 "..\..\Views\SystemUser\SysUsrMassEdit.ascx"
            // Hidden list box whose options hold every role; initMassEditControls reads its
            // children by the id given here to fill the visible multiselect.
            @__output.Write(System.Web.Mvc.Html.SelectExtensions.ListBoxFor(this.Html, (m => m.AllRoles), Model.AllRoles, new {
                        id = "mass-edit-account-roles",
                        style = "display: none"
                    }));
            
            #line default
            #line hidden
            // Hidden text input the roles multiselect is built on; getRoles reads its value.
            @__output.Write("\r\n            <input id=\"mass-edit-account-roles-input\" style=\"display: none\" " +
                    "type=\"text\" />\r\n        </td>\r\n    </tr>\r\n    <tr>\r\n        <th>");
#line default
#line hidden
#line 249 "..\..\Views\SystemUser\SysUsrMassEdit.ascx"
            // Label for the excluded-permissions row.
            @__output.Write(System.Web.Mvc.Html.LabelExtensions.LabelFor(this.Html, (m => m.AllExcludedPermissions)));
            
            #line default
            #line hidden
            @__output.Write("</th>\r\n        <td>\r\n            ");
#line 251 "..\..\Views\SystemUser\SysUsrMassEdit.ascx"
            // Hidden list box of all permissions, read by id in the same way to fill the second
            // multiselect.
            @__output.Write(System.Web.Mvc.Html.SelectExtensions.ListBoxFor(this.Html, (m => m.AllExcludedPermissions), Model.AllExcludedPermissions, new {
                        id = "mass-edit-excluded-permissions",
                        style = "display: none"
                    }));
            
            #line default
            #line hidden
            // Input for the excluded-permissions multiselect, read by getExcludedPermissions.
            @__output.Write("\r\n            <input id=\"mass-edit-excluded-permissions-input\" style=\"display" +
                    ": none\" type=\"text\" />\r\n        </td>\r\n    </tr>\r\n</table>");
        }
        private void @__BuildControlTree(Calvanex.ServerManagement.Views.SystemUser.SysUsrMassEditUserControl @__ctrl) {
            #line 3 "..\..\Views\SystemUser\SysUsrMassEdit.ascx"
            // Makes rendering call __RenderTree in place of rendering child controls.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderTree));
        }
        /// <summary>
        /// Base initialization first, then the string resource pointer, then the render delegate.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(SysUsrMassEditUserControl.@__stringResource, 0);
            @__BuildControlTree(this);
        }
        public SysUsrMassEditUserControl() {
            // Path used to resolve the app-relative URLs of this view.
            this.AppRelativeVirtualPath = "~/Views/SystemUser/SysUsrMassEdit.ascx";
            if ((SysUsrMassEditUserControl.@__initialized == false)) {
                SysUsrMassEditUserControl.@__initialized = true;
            }
        }
        #pragma warning restore 1591
    }
}
