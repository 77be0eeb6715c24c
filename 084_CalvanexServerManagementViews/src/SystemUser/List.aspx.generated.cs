/*
 * Renders the system users page into the ServerManagement master: a collapsible filter by login
 * and subdivisions, a row template for the subdivisions column, the edit form inside #edit-dialog,
 * a manually loaded users table, and the script that drives them. The filter state travels three
 * ways: to the table through requestData, to the URL hash as "login,subdivisions", and to a
 * subdivisionsList cookie kept for 365 days. On load the script restores the filter from the hash
 * and the cookie, submits it once, and only then loads the table. Edit dialog events add e-mail
 * checking before submit, success messages after it, and a subdivisions multiselect after apply.
 */
#pragma warning disable 1591

namespace Calvanex.ServerManagement.Views.SystemUser
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using Calvanex.Core.Mvc;
    using Calvanex.ServerManagement;
    using Calvanex.ServerManagement.ViewModels;
    using Calvanex.UI.Helpers;

    /// <summary>
    /// The compiled form of List.aspx: the system users filter, the edit dialog and the users table
    /// in the ServerManagement master page.
    /// </summary>
    public partial class ListPage
    {
        public ListPage()
        {
            // Fixes the application-relative path the page reports as its own, so relative paths
            // resolve from the SystemUser views folder.
            this.AppRelativeVirtualPath = "~/Views/SystemUser/List.aspx";
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            MasterPageFile = "/Views/Shared/ServerManagement.master";
            InitializeCulture();
            AddContentTemplate("Calvanex_ServerManagement_Content", new System.Web.UI.CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(this.Render_Calvanex_ServerManagement_Content)));
            Request.ValidateInput();
        }

        private void Render_Calvanex_ServerManagement_Content(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer)
        {
            @__output.Write("\n    <div id=\"filter-block\">\n    \t<h1>");
            @__output.Write(I18N.SystemUser.UserFilter);
            // The header link takes its text and click from toggleLinkText and toggleCollapse. The
            // form table's visible binding follows expanded, which starts false, so the filter
            // first appears collapsed.
            @__output.Write(" (<a href=\"#\" class=\"link-button\" data-bind=\"text: toggleLinkText, click: toggleCollapse\"></a>)</h1>\t\n    \t<div class=\"block\">\t\t\n    \t\t<table class=\"form-table\" data-bind=\"visible: expanded\">\t\t\n    \t\t\t<tr>\n    \t\t\t\t<th>");
            @__output.Write(I18N.SystemUser.UserFilterNamePart);
            @__output.Write("</th>\n    \t\t\t\t<td>\n    \t\t\t\t\t<input type=\"text\" data-bind=\"value: filterData.Login\" /> \n    \t\t\t\t</td>\n    \t\t\t</tr>\n                <tr>\n                    <th>");
            @__output.Write(I18N.SystemUser.UserFilterSubdivsionPart);
            @__output.Write("</th>\n                    <td>\n                        ");
            // The multiple attribute allows several subdivisions to be picked. The id is the
            // element the script turns into a multiselect; its val() array is joined with
            // ListSeparator when the filter is serialized.
            @__output.Write(System.Web.HttpUtility.HtmlEncode(Html.DropDownListFor(m => m.SubdivisionId, Model.AllSubdivisions, new { multiple = "true", id = "subdivison-filter-list" })));
            @__output.Write("\n                    </td>\n                </tr>\n                <tr class=\"last\">\n    \t\t\t\t<td colspan=\"2\">\n    \t\t\t\t\t<button type=\"button\" data-bind=\"click: submitFilterData\">");
            @__output.Write(I18N.SystemUser.UserFilterApply);
            @__output.Write("</button>\n    \t\t\t\t\t<button type=\"button\" data-bind=\"click: resetFilterData\">");
            @__output.Write(I18N.SystemUser.UserFilterRollback);
            // The template shows "—" for global users and for an empty list. Otherwise it replaces
            // every SubdivisionsSeparator in the text with ", "; for example, with ";" as the
            // separator, "North;South" is shown as "North, South".
            @__output.Write("</button>\n    \t\t\t\t</td>\n    \t\t\t</tr>\n    \t\t</table>\t\t\n    \t</div>\n    </div>\t\n    \n    <script type=\"text/html\" id=\"subdivisions-list-template\">\n        <span data-bind=\"text: function () { return $data.IsGlobal() || $data.SubdivisionsList() === '' ? '—' : $data.SubdivisionsList().replace(/");
            @__output.Write(System.Web.HttpUtility.HtmlEncode(Model.SubdivisionsSeparator));
            @__output.Write("/g, ', '); }()\"></span>\n    </script>\n\n    <div id=\"edit-dialog\">\n        ");
            // Renders the Edit action's output into #edit-dialog. EditAction below names this same
            // element as its dialog, and the script binds its submit events on it.
            Html.RenderAction("Edit");
            @__output.Write("</div>\n    \n    <h1>");
            @__output.Write(I18N.ServerManagement.ListSystemUsers);
            @__output.Write("</h1>\n\n    <div class=\"block\">\n        ");
            // The table helper writes the table itself (it returns nothing).
            Html.Table(
        new TableOptions
        {
            SelectUrl = Url.Action("GetSystemUsers"),
            Adding = new AddingOptions
            {
                Text = Calvanex.ServerManagement.I18N.SystemUser.Add,
                DialogTitle = Calvanex.ServerManagement.I18N.SystemUser.DialogTitleCreateSystemUser,
                New = new 
                { 
                    SystemUserId = 0,
                    Login = string.Empty, 
                    SubdivisionsList = string.Empty,
                    Email = string.Empty,
                    Password = string.Empty,
                    IsGlobal = true,
                    Subdivision = string.Empty,
                    CreatedBy = string.Empty,
                    updatedBy = string.Empty,
                    status = string.Empty,
                    CreatedOn = DateTime.Now.ToString(),
                    statuses = true,
                    systems = new string[] {},
                    subdivisions = new int[] {},
                }
            },
            ManualLoad = true,
            Columns = new [] {
                new ColumnOptions("Login", I18N.SystemUser.Login),
                new ColumnOptions("SubdivisionsList", I18N.SystemUser.Subdivisions, null, false) { TemplateId = "subdivisions-list-template" }
            },
            Actions = new RowAction[] {
                new EditAction("edit-dialog",
                    new DialogOptions
                    {
                        Title = Calvanex.ServerManagement.I18N.SystemUser.Edit,
                        Width = "580px"
                    })
                    {
                        // The handler is a script string that calls EditErrorFunction, a global
                        // defined in the script block below. When the item model carries
                        // errorField, the matching validation span switches to its error style and
                        // shows errorMessage.
                        OnEditError = "function(dialog, itemModel, sourceModel) { EditErrorFunction(dialog, itemModel, sourceModel); }"
                    },
                new DeleteAction(Url.Action("Delete"), 
                    I18N.SystemUser.ConfirmDelete)
                {
                    OnDeleted = "function() { $.Calvanex.showSuccess('" + I18N.SystemUser.UserSuccessfullyDeleted + "') }",
                }
            },
            DefaultSortColumn = "Login"
        }, new { Id = "system-users-table" });
            // The 'atleastone' rule passes when at least one input sharing the element's name
            // attribute is checked. addBool registers the rule with unobtrusive validation, so
            // elements marked with that rule get it. The filter multiselect splits and joins on
            // ListSeparator.
            @__output.Write("</div>\n\n    <script type=\"text/javascript\">\n\n        function EditErrorFunction(dialog, itemModel, sourceModel) {\n            if (itemModel.errorField != null && itemModel.errorField != undefined) {\n                $(\"span[data-valmsg-for='\" + itemModel.errorField + \"']\")\n                        .removeClass('field-validation-valid')\n                        .addClass('field-validation-error')\n                        .text(itemModel.errorMessage);\n            }else{\n                $(\"span[data-valmsg-for='\" + itemModel.errorField + \"']\")\n                        .removeClass('field-validation-error')\n                        .addClass('field-validation-valid');\n            }        \n        }\n\n        $.validator.unobtrusive.adapters.addBool('atleastone');\n        $.validator.addMethod('atleastone', function (value, element, params) {\n            var name = $(element).attr('name');\n\n            return $('input[name=' + name + ']:checked').length > 0;\n        }, '');\n\n        $(function () {\n            var subdivisonFilterList = $('#subdivison-filter-list');\n            subdivisonFilterList.multiselect({\n                separator: '");
            @__output.Write(System.Web.HttpUtility.HtmlEncode(Model.ListSeparator));
            @__output.Write("',\n                createOnEnter: false,\n                selectWithFilter: true\n            });\n            var subdivisonFilterMultiselect = subdivisonFilterList.data('multiselect');\n\n            var block = $('#filter-block'),\n                tableModel = $('#system-users-table').data('viewModel'),\n                separator = '");
            @__output.Write(System.Web.HttpUtility.HtmlEncode(Model.ListSeparator));
            // Serializing reads the multiselect's values, stores the joined result back into
            // filterData.SubdivisionsList as a side effect, and returns "login,subdivisions".
            // Deserializing with no hash restores only a non-empty cookie. With a hash, it takes
            // the login from the first comma part and the decoded subdivisions from the second. A
            // non-empty cookie still wins over the hash value.
            @__output.Write("',\n\t\t\t    viewModel = {\n\t\t\t        filterData: {\n\t\t\t            Login: ko.observable(),\n                        SubdivisionsList: ''\n\t\t\t        },\n                    serializeFilterData: function () {\n                        var subdivisionFilterData = this.filterData.SubdivisionsList;\n                        if (subdivisonFilterList.length > 0)\n                            subdivisionFilterData = subdivisonFilterList.val() ? subdivisonFilterList.val().join(separator) : '';\n\n\t\t\t            return [\n                            this.filterData.Login(),\n                            this.filterData.SubdivisionsList = subdivisionFilterData\n                        ].join(',');\n\t\t\t        },\n\t\t\t        deserializeFilterData: function (hash) {\n                        var subdivisionsCookie = $.Calvanex.getCookie('subdivisionsList');\n\n                        if (!hash) {\n                            if (subdivisionsCookie !== \"\") {\n                                this.filterData.SubdivisionsList = subdivisionsCookie;\n                                this.updateSubdivisionsfilters();\n                            }\n\n                            return;\n                        };\n\n\t\t\t            var parts = hash.substring(1).split(',');\n                        this.filterData.Login(parts[0]);\n                        this.filterData.SubdivisionsList = decodeURIComponent(parts[1]);\n\n                        if (subdivisionsCookie !== \"\") {\n                            this.filterData.SubdivisionsList = subdivisionsCookie;\n                        }\n\n                        this.updateSubdivisionsfilters();\n                    },\n                    updateSubdivisionsfilters: function () {\n                        var subdividionsList = this.filterData.SubdivisionsList.split(separator);\n\n                        var allSubdivisions = '");
            @__output.Write(System.Web.HttpUtility.HtmlEncode(String.Join("^", Model.AllSubdivisions.Select(e => e.Value))));
            // The saved ids are kept only if they appear in the page's subdivision values; if none
            // match, the unfiltered list is kept. Submit must serialize before writing the cookie,
            // because serializing is what refreshes SubdivisionsList. Submit then requests the
            // table data and writes the hash. Reset empties the login and the subdivisions and
            // then submits, which also stores an empty cookie.
            @__output.Write("'.split(separator);\n\n                        if (allSubdivisions && allSubdivisions.length > 0) {\n                            var newSubdividionsList = [];\n\n                            for (var i = 0; i < subdividionsList.length; i++) {\n                                if ((allSubdivisions.indexOf(subdividionsList[i]) > -1)) {\n                                    newSubdividionsList.push(subdividionsList[i]);\n                                }\n                            }\n\n                            if (newSubdividionsList.length > 0) {\n                                subdividionsList = newSubdividionsList;\n                            }\n                        }\n\n                        if (subdivisonFilterList.length > 0) {\n                            subdivisonFilterMultiselect.refreshSelectWthValuesArray(subdividionsList);\n                        }\n                    },\n                    submitFilterData: function () {\n                        var filterData = this.serializeFilterData();\n                        $.Calvanex.setCookie('subdivisionsList', this.filterData.SubdivisionsList, 365);\n\t\t\t            tableModel.requestData(ko.toJS(this.filterData));\n\n                        window.location.hash = filterData;\n\t\t\t        },\n\t\t\t        resetFilterData: function () {\n                        this.filterData.Login('');\n\n                        this.filterData.SubdivisionsList = '';\n                        var subdividionsList = this.filterData.SubdivisionsList.split(separator);\n                        if (subdivisonFilterList.length > 0)\n                            subdivisonFilterMultiselect.refreshSelectWthValuesArray(subdividionsList);\n\n\t\t\t            this.submitFilterData();\n\t\t\t        },\n\t\t\t        expanded: ko.observable(false),\n\t\t\t        toggleCollapse: function () {\n\t\t\t            this.expanded(!this.expanded());\n\t\t\t            return false;\n\t\t\t        }\n\t\t\t    };\n\n            viewModel.toggleLinkText = ko.computed(function () {\n                return this.expanded() ? '");
            @__output.Write(I18N.SystemUser.UserFilterHide);
            @__output.Write("' : '");
            @__output.Write(I18N.SystemUser.UserFilterShow);
            // Restoring from the hash runs before the bindings are applied, so the form shows the
            // restored values. The table is created with ManualLoad, so the first submitFilterData
            // sets its filter and load() fetches afterwards. A false result from validateEmail in
            // beforeSubmit is returned from the handler.
            @__output.Write("';\n            }, viewModel);\n            viewModel.deserializeFilterData(window.location.hash);\n\n            $('button').olimpbutton();\n\n            ko.applyBindings(viewModel, block[0]);\n\n            viewModel.submitFilterData();\n            tableModel.load();\n\n            var editDialogBlock = $('#edit-dialog');\n\n            editDialogBlock.bind('beforeSubmit', function (ev, data) {\n                return validateEmail();\n            });\n\n            editDialogBlock.bind('afterSubmit', function (ev, data) {\n                $.Calvanex.showSuccess(data.isNew ? '");
            @__output.Write(I18N.SystemUser.UserSuccessfullyAdded);
            @__output.Write("' : '");
            @__output.Write(I18N.SystemUser.UserSuccessfullyUpdated);
            // Each apply of the edit dialog turns #subdivisions-list into a multiselect that looks
            // subdivisions up through the LookupSubdivisions action and shows add-all and
            // remove-all controls.
            @__output.Write("');\n            });\n\n            editDialogBlock.bind('afterApply', function() {\n                $(\"#subdivisions-list\").multiselect({\n                    url: '");
            @__output.Write(Url.Action("LookupSubdivisions"));
            @__output.Write("',\n                    separator: '");
            @__output.Write(Model.SubdivisionsSeparator);
            // An empty or missing Email value passes. Otherwise the value is split on ";" and each
            // part is checked in order, stopping at the first invalid one, which writes the
            // InvalidEmail message. For example, with two entries where the second is invalid, the
            // result is false and the message is shown.
            @__output.Write("',\n                    createOnEnter: false,\n                    showAddAndRemoveAll: true\n                });\n            });\n        });\n\n        function validateEmail() {\n            var validationField = $('.field-validation-valid[data-valmsg-for=\"Email\"]');\n            validationField.text(\"\");\n            var value = $(\"#Email\").val();\n            if (value == undefined || value === \"\")\n                return true;\n\n            var emails = value.split(\";\");\n\n            var result = true;\n\n            for (var i = 0; i < emails.length; i++) {\n                result = $.Calvanex.IsValidEmail(emails[i]);\n                if (!result) {\n                    validationField.text('");
            @__output.Write(I18N.SystemUser.InvalidEmail);
            @__output.Write("');\n                    break;\n                }\n            }\n\n            return result;\n        }\n    </script>\n");
        }

    }
}
#pragma warning restore 1591
