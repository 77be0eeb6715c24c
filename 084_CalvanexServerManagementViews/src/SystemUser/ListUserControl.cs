/*
 * Renders the system-user list page: the shell of the edit dialog with the Edit partial inside it,
 * a mass-edit dialog holding the SysUsrMassEdit partial, a checkbox table of users loaded from the
 * GetSystemUsers action, and a script that drives the role, blocking and access-level inputs of
 * the edit dialog. FrameworkInitialize hands __RenderTree to the control as its render method, so
 * all of this is written at render time in the order that method lists it. The table options and
 * the script meet through shared names: the edit action's OnOpen calls the script's onOpen, and
 * the mass-edit table action is named like the global function the mass-edit partial defines.
 */
#pragma warning disable 1591

namespace Calvanex.ServerManagement.Views.SystemUser
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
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

    
    public class ListUserControl : CalvanexViewUserControl<Calvanex.ServerManagement.ViewModels.SystemUserEditViewModel>
    {
        private static bool @__initialized;
        private static object @__stringResource;
        /// <summary>
        /// Static backing store for AutoHandlers, so a value set through one instance is seen by
        /// every instance of this control.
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
        /// <summary>
        /// Reads and writes the static field rather than per-instance state.
        /// </summary>
        [System.Obsolete]
        protected override int AutoHandlers
        {
            get
            {
                return ListUserControl.@__autoHandlers;
            }
            set
            {
                ListUserControl.@__autoHandlers = value;
            }
        }
        #line 3 "..\..\Views\SystemUser\List.ascx"
        
        /// <summary>
        /// Writes the whole view to the output writer in one fixed sequence: dialog markup, the two
        /// partials, the table, then the script; moving the table below the script, or the dialogs
        /// after it, changes which elements exist when the markup is parsed.
        /// </summary>
        private void @__RenderTree(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control @parameterContainer) {
            #line 61 "..\..\Views\SystemUser\List.ascx"
            // The back container starts hidden by its d-none class; the main tab div is left open
            // so the Edit partial lands inside it.
            @__output.Write("    <div id=\"system-user-edit-dialog\" class=\"without-padding\">	\r" +
                    "\n        <div class=\"tabs-navigator\">\r\n            <div class=\"back-container d-" +
                    "none\">\r\n                <div class=\"back-div icon icon-back icon-back-align\"></div" +
                    ">\r\n            </div>\r\n            <div class=\"tab-container\">\r\n                " +
                    "<div class=\"tab main-tab\">\r\n                    <div>");
#line default
#line hidden
#line 74 "..\..\Views\SystemUser\List.ascx"
            // No model is passed, so the Edit partial receives this view's own
            // SystemUserEditViewModel through the current view data.
            System.Web.Mvc.Html.RenderPartialExtensions.RenderPartial(((System.Web.Mvc.HtmlHelper)(this.Html)), "~/Calvanex.ServerManagement/Views/SystemUser/Edit.ascx");
            
            #line default
            #line hidden
            // Closes the edit dialog's nested divs and opens #mass-edit-dialog, the element the
            // mass-edit script binds its view model to and turns into a dialog.
            @__output.Write("</div>\r\n                </div>\r\n            </div>\r\n        </div>\r\n    </div>\r\n" +
                    "\r\n    <div id=\"mass-edit-dialog\">\r\n        ");
#line 79 "..\..\Views\SystemUser\List.ascx"
            // The mass-edit partial gets a new view model in which only GlobalModel is copied from
            // this view's model; every other property keeps the value that type gives it on
            // construction.
            System.Web.Mvc.Html.RenderPartialExtensions.RenderPartial(((System.Web.Mvc.HtmlHelper)(this.Html)), "~/Calvanex.ServerManagement/Views/SystemUser/SysUsrMassEdit.ascx", new Calvanex.ServerManagement.ViewModels.SysUsrMassEditViewModel() {
                GlobalModel = this.Model.GlobalModel});
            #line default
            #line hidden
            @__output.Write("\r\n    </div>\r\n\r\n");
#line 81 "..\..\Views\SystemUser\List.ascx"
            // Each column's first argument is the property name read from a row; AccessLevelName
            // is drawn through the template with id accesslevel-link-template instead of as plain
            // text.
            System.Collections.Generic.List<Calvanex.UI.Helpers.ColumnOptions> columns = new System.Collections.Generic.List<Calvanex.UI.Helpers.ColumnOptions>(new Calvanex.UI.Helpers.ColumnOptions[] {
                new Calvanex.UI.Helpers.ColumnOptions("Login", Calvanex.I18N.Calvanex.SystemUser.Login, null, true),
                new Calvanex.UI.Helpers.ColumnOptions("RolesString", Calvanex.I18N.Calvanex.SystemUser.Roles, null, true),
                new Calvanex.UI.Helpers.ColumnOptions("AccessLevelName", Calvanex.I18N.Domain.SystemUser.AccessLevel, null, true)
                {
                    TemplateId = "accesslevel-link-template"
                },
                new Calvanex.UI.Helpers.ColumnOptions("Description", Calvanex.I18N.Domain.SystemUser.Description, null, true)
            });
            
            #line default
            #line hidden
            
            #line 90 "..\..\Views\SystemUser\List.ascx"
            // The Nodes column is added only when ExcludeForOlimpoks is false, so the table shows
            // five columns in that case and four otherwise; a null Model or GlobalModel throws
            // here.
            if (!this.Model.GlobalModel.ExcludeForOlimpoks)
            {
                
            #line default
            #line hidden
            
            #line 92 "..\..\Views\SystemUser\List.ascx"
                columns.Add(new Calvanex.UI.Helpers.ColumnOptions("NodesString", Calvanex.I18N.Calvanex.SystemUser.Nodes, null, true));
                
            #line default
            #line hidden
            
            #line 93 "..\..\Views\SystemUser\List.ascx"
            }
            
            #line default
            #line hidden
            #line 97 "..\..\Views\SystemUser\List.ascx"
            // Table-level actions work on the checked rows rather than on a single row.
            System.Collections.Generic.List<Calvanex.UI.Helpers.TableAction> tableActions = new System.Collections.Generic.List<Calvanex.UI.Helpers.TableAction>();
            // The name sysUsrMassEdit matches window.sysUsrMassEdit in the mass-edit script, which
            // expects an object with items and selectedIds and warns instead of opening when items
            // is empty.
            tableActions.Add(new Calvanex.UI.Helpers.CustomTableAction("sysUsrMassEdit", null, Calvanex.I18N.Calvanex.SystemUser.MassEditButton));
            // Rows are fetched from GetSystemUsers; the New object is the template for an added
            // row, where Id 0 marks a user not yet saved (the script skips its Get request for id
            // 0) and Nodes starts with the current node id.
            Calvanex.UI.Helpers.TableOptions tableOptions = new Calvanex.UI.Helpers.TableOptions() {
                    SelectUrl = this.Url.Action("GetSystemUsers", "SystemUser"),
                    RowLocked = "IsLocked",
                    ManualLoad = true,
                    Checkboxes = true,
                    Adding = new Calvanex.UI.Helpers.AddingOptions()
                        {
                            Text = Calvanex.I18N.Calvanex.ServerManagement.Add,
                            New = new
                            {
                                Id = 0,
                                Login = string.Empty,
                                AccessLevelId = string.Empty,
                                AccessLevelName = string.Empty,
                                IsGlobal = false,
                                IsBlocked = false,
                                Roles = new string[0],
                                Nodes = new string[] { this.Model.GlobalModel.CurrentNodeId },
                                EmployeeLine = 0,
                                ModifiedBy = string.Empty,
                                ModificationTime = string.Empty,
                                OwnerNode = string.Empty
                            }
                        },
                    Columns = columns.ToArray(),
                    Actions = new Calvanex.UI.Helpers.RowAction[] {
                        new Calvanex.UI.Helpers.EditAction("system-user-edit-dialog", new Calvanex.UI.Helpers.DialogOptions
                            {
                                Title = Calvanex.I18N.Calvanex.SystemUser.Edit,
                                Width = "724px",
                                Height = "700",
                                AddingTitle = Calvanex.I18N.Calvanex.SystemUser.Create
                            })
                            {
                                // Passed as script text and run in the browser, so it depends on
                                // onOpen staying a global function under that name in the script
                                // below.
                                OnOpen = "function(ev) { onOpen(ev); }"
                            },
                        new Calvanex.UI.Helpers.DeleteAction(this.Url.Action("Delete", "SystemUser"), Calvanex.I18N.Calvanex.SystemUser.ConfirmDelete)
                    },
                    TableActions = tableActions.ToArray()
                };
            
            #line default
            #line hidden
            
            #line 139 "..\..\Views\SystemUser\List.ascx"
            // The id system-users-table is what the mass-edit save handler looks up to reload the
            // rows after a successful change.
            Calvanex.UI.Helpers.TableHelpers.Table(this.Html, tableOptions, new {
                    Id = "system-users-table"
                });
            
            #line default
            #line hidden
            // Registers the requiredifbool rule: the adapter copies the rule's params and message,
            // and the check fails only when no hidden input named by boolProperty is checked and
            // the value is empty, e.g. value "" with nothing checked is invalid, value "admin" is
            // valid. onOpen resets roles and seeds them from rolesString, else hiddenRoles;
            // handlers use the .sysUser namespace and are removed with off before on, so reopening
            // the dialog does not stack them.
            @__output.Write("<script type=\"text/javascript\">\r" +
                    "\n    $.fn.multiselect.initValidation();\r\n    $.validator.unobtrusive.adapt" +
                    "ers.add(\r\n        \'requiredifbool\',\r\n        [\'boolProperty\'],\r\n        f" +
                    "unction (options) {\r\n            options.rules[\'requiredifbool\'] = options.p" +
                    "aram" +
                    "s;\r\n            options.messages[\'requiredifbool\'] = options.message;\r\n        }\r" +
                    "\n    );\r\n    $.validator.addMethod(\'requiredifbool\', function (value, elem" +
                    "ent, params) {\r\n        var checked = $(\'input:hidden[name=\' + params.boolProp" +
                    "erty + \']:checked\').length > 0;\r\n        if (!checked && (!value || value.length ==" +
                    " 0))\r\n            return false;\r\n\r\n        return true;\r\n    }, \'\');\r\n\r\n    v" +
                    "ar viewModel = {\r\n        roles: ko.observable(\'\'),\r\n        isBlocked: ko.ob" +
                    "servable(false)\r\n    }\r\n\r\n    function onOpen(ev) {\r\n        var itemModel = $" +
                    "(\'#system-user-edit-dialog\').data(\'itemModel\');\r\n\r\n        if (itemModel.hasOwn" +
                    "Property(\"AccessLevelName\")) {\r\n            var accessLevelName = itemModel.Acce" +
                    "ssLevelName();\r\n            $(\'#select-access-level\').data(\'uiCombobox\').textBo" +
                    "x.val(accessLevelName);\r\n        }\r\n\r\n        viewModel.roles(\'\');\r\n\r\n        if" +
                    " (itemModel.rolesString != \'\')\r\n            viewModel.roles(itemModel.rolesStrin" +
                    "g);\r\n        else if (itemModel.hiddenRoles != \'\')\r\n            viewModel.rol" +
                    "es(itemModel.hiddenRoles);\r\n\r\n        $(\'#IsBlocked\').off(\'click.sysUser\').on(\'click.sysUser\', { itemModel: i" +
                    "temModel }, function (e) {\r\n            $(\'#roles-selector\').data().uiMultiselect.c" +
                    "lear();\r\n            var isBlocked = e.data.itemModel.IsBlocked();\r\n            vi" +
                    "ewModel.isBlocked(isBlocked);\r\n\r\n            if (isBlocked) {\r\n                var rol" +
                    "eName = \"");
#line default
#line hidden
#line 177 "..\..\Views\SystemUser\List.ascx"
            // Inserted raw into a double-quoted script string; when the user is marked blocked,
            // this text becomes the single selected role shown in the roles selector.
            @__output.Write(Calvanex.I18N.Calvanex.SystemUser.LoginRestricted);
            
            #line default
            #line hidden
            // For an unblocked user with no hiddenRoles and no stored roles, an existing user (id
            // not 0) has its hidden roles fetched from the server before they are shown.
            @__output.Write("\";\r\n                var item = { label: roleName, optionValue: roleName, value" +
                    ": roleName };\r\n                $(\'#roles-selector\').data().uiMultiselect.createSe" +
                    "lectedListElementForInput(item);\r\n            }\r\n            else {\r\n           " +
                    "     var hiddenRoles = e.data.itemModel.hiddenRoles;\r\n\r\n                if (hidde" +
                    "nRoles == undefined) {\r\n                    if (viewModel.roles() == \'\' || viewMo" +
                    "del.roles() == undefined) {\r\n                        var id = e.data.itemModel.Id();" +
                    "\r\n                        if (id != 0) {\r\n                            $.post(\'");
#line default
#line hidden
#line 186 "..\..\Views\SystemUser\List.ascx"
            // URL of the Get action that returns the user's HiddenRoles.
            @__output.Write(this.Url.Action("Get", "SystemUser"));
            
            #line default
            #line hidden
            // The change handler keeps the selected roles in viewModel.roles unless they contain
            // the login-restricted text, so the placeholder role added for a blocked user is never
            // stored. showRoles splits on "," and trims each part, e.g. "Admin, Viewer" gives the
            // items Admin and Viewer.
            @__output.Write("\', { id: id }, function (json) {\r\n                                if (json" +
                    ".HiddenRoles != \"\")\r\n                                    showRoles(json.Hidde" +
                    "nRoles);\r\n                            });\r\n                        }\r\n             " +
                    "       }\r\n                    else\r\n                        showRoles(viewModel.r" +
                    "oles());\r\n                }\r\n                else \r\n                    showRoles(hi" +
                    "ddenRoles());\r\n            }\r\n        });\r\n\r\n        $(\'#roles-selector\').off(\'multiselect-selected.sysUser\').on(\'multi" +
                    "select-selected.sysUser\', function (e, v) {\r\n            if (!viewModel.isBlocked) {\r\n    " +
                    "            var roles = $(\'#roles-selector\').data().uiMultiselect.getAllSelected" +
                    "ElementsAsPlainTextWithSeporators();\r\n                viewModel.roles(roles);\r\n   " +
                    "         }\r\n        });\r\n\r\n        $(\'#roles-selector\').off(\'change.sysUser\').on(\'change.sysUser\', function (e" +
                    ", v) {\r\n            var roles = $(\'#roles-selector\').data().uiMultiselect.getAllSe" +
                    "lectedElementsAsPlainTextWithSeporators();\r\n            if (roles.indexOf(\"");
#line default
#line hidden
#line 208 "..\..\Views\SystemUser\List.ascx"
            // Same text as the blocked-user placeholder, used here only to detect it in the
            // selected list.
            @__output.Write(Calvanex.I18N.Calvanex.SystemUser.LoginRestricted);
            
            #line default
            #line hidden
            // On document ready, each afterApply of the edit dialog rebuilds the tooltip and
            // multiselects; the roles selector joins values with ", ", which showRoles can split
            // back since it trims after splitting on ",".
            @__output.Write("\") == -1)\r\n                viewModel.roles(roles);\r\n        });\r\n    };\r\n\r" +
                    "\n    function showRoles(rolesString) {\r\n        var roles = rolesString.split(" +
                    "\",\");\r\n        $.each(roles, function (index, roleName) {\r\n            roleName" +
                    " = $.trim(roleName);\r\n            var item = { label: roleName, optionValue: role" +
                    "Name, value: roleName };\r\n            $(\'#roles-selector\').data().uiMultiselect.c" +
                    "reateSelectedListElementForInput(item);\r\n        });\r\n    }\r\n\r\n    $(function " +
                    "() {\r\n        $(\"#add-system-user\").olimpbutton();\r\n        \r\n        $(\'#sys" +
                    "tem-user-edit-dialog\').bind(\'afterApply\', function () {\r\n            $.Calvanex.Tooltip.Init($(\".system-user-tooltip\"), \"tooltip\");\r" +
                    "\n\r\n            $(\".multiselect\").multiselect({\r\n                createOnEnter: fal" +
                    "se\r\n            });\r\n\r\n            $(\'#roles-selector\').multiselect({\r\n          " +
                    "      createOnEnter: false,\r\n                separator: \", \",\r\n                allo" +
                    "wInputText: true,\r\n                url: \'");
#line default
#line hidden
#line 231 "..\..\Views\SystemUser\List.ascx"
            // Source URL for the roles selector's lookup.
            @__output.Write(this.Url.Action("LookupRoles", "SystemUser"));
            
            #line default
            #line hidden
            @__output.Write("\'\r\n            });\r\n\r\n            $(\'#select-access-level\').combobox({\r\n     " +
                    "           source: function (request, response) {\r\n                    $.post(\'");
#line default
#line hidden
#line 235 "..\..\Views\SystemUser\List.ascx"
            // Only the action name is given, so the controller comes from the current request's
            // route values.
            @__output.Write(this.Url.Action("LookupAccessLevel"));
            
            #line default
            #line hidden
            // Each pick in the combobox or a multiselect re-fires keyup on that element so
            // handlers listening for typing react to a selection as well. The nodes list is
            // disabled while the global checkbox is checked, and the function is also called once
            // at once so the list matches the checkbox's initial state.
            @__output.Write("\', { filter: request.term }, response);\r\n                },\r\n             " +
                    "   autocompleteWithValue: true\r\n            });\r\n\r\n            $(\'#select-acces" +
                    "s-level\').unbind(\"combobox-selected\").bind(\"combobox-selected\", function (ev, e" +
                    "lem) {\r\n                $(this).trigger(\"keyup\");\r\n            });\r\n\r\n            $" +
                    "(\'#Roles\').unbind(\"multiselect-selected\").bind(\"multiselect-selected\", function" +
                    " (ev, elem) {\r\n                $(this).trigger(\"keyup\");\r\n            });\r\n\r\n       " +
                    "     $(\'#select-nodes\').unbind(\"multiselect-selected\").bind(\"multiselect-selected" +
                    "\", function (ev, elem) {\r\n                $(this).trigger(\"keyup\");\r\n            })" +
                    ";\r\n\r\n            var isGlobalCb = $(\'#is-global-cb\');\r\n\r\n            function enabl" +
                    "eDisableNodesList() {\r\n                var isGlobal = isGlobalCb.prop(\'checked\');\r\n" +
                    "\r\n                $(\'#select-nodes\').multiselect(\"option\", \"disabled\", isGlobal);\r" +
                    "\n            }\r\n\r\n            isGlobalCb.on(\'click\', enableDisableNodesList);\r\n  " +
                    "          enableDisableNodesList();\r\n        });\r\n\r\n        $(\'.calvanex-dialog-cont" +
                    "ent\').closeAutocompleteScrollHandler();\r\n    });\r\n</script>");
        }
        private void @__BuildControlTree(Calvanex.ServerManagement.Views.SystemUser.ListUserControl @__ctrl) {
            #line 3 "..\..\Views\SystemUser\List.ascx"
            // Makes rendering call __RenderTree in place of rendering child controls.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderTree));
        }
        /// <summary>
        /// Runs the base initialization first, then points the control at its string resource and
        /// installs the render delegate.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(ListUserControl.@__stringResource, 0);
            @__BuildControlTree(this);
        }
        public ListUserControl() {
            // Path used to resolve the app-relative URLs of this view.
            this.AppRelativeVirtualPath = "~/Views/SystemUser/List.ascx";
            if ((ListUserControl.@__initialized == false)) {
                ListUserControl.@__initialized = true;
            }
        }
        #pragma warning restore 1591
    }
}
