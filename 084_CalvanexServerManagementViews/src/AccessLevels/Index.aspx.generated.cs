/*
 * Renders the access levels page into the ServerManagement master: a style block, a hidden
 * group-tree dialog, a filter form, the access levels list partial and a script that wires them
 * together. The filter inputs are Knockout-bound to searchData. Search copies the group tree
 * selection and the company text into searchData and hands a plain copy to the table view model
 * read from #access-level-table. The group dialog loads every group when opened, marks those
 * already chosen, and on Choose copies the picked branches into the inline view-only tree. A
 * positive AccessLevelId in the model preselects that level in the name box.
 */
#pragma warning disable 1591

namespace Calvanex.ServerManagement.Views.AccessLevels
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using Calvanex.Core.Mvc;
    using Calvanex.ServerManagement.ViewModels;
    using Calvanex.UI.LearningCenter.Helpers;

    /// <summary>
    /// The compiled form of Index.aspx: the access levels filter and the access levels list in the
    /// ServerManagement master page.
    /// </summary>
    public partial class IndexPage
    {
        public IndexPage()
        {
            // Fixes the application-relative path the page reports as its own, so relative paths
            // resolve from the AccessLevels views folder.
            this.AppRelativeVirtualPath = "~/Views/AccessLevels/Index.aspx";
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            // Set during FrameworkInitialize, before PreInit, which is the latest point at which
            // ASP.NET lets a page assign its master page.
            MasterPageFile = "/Views/Shared/ServerManagement.master";
            InitializeCulture();
            // Each template name must match a ContentPlaceHolder ID in ServerManagement.master.
            // The builder hands the render method to the content container, so this markup is
            // written when the master renders that placeholder.
            AddContentTemplate("Calvanex_ServerManagement_Css", new System.Web.UI.CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(this.Render_Calvanex_ServerManagement_Css)));
            AddContentTemplate("Calvanex_ServerManagement_Content", new System.Web.UI.CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(this.Render_Calvanex_ServerManagement_Content)));
            // Turns on request validation for the page, so form, query string and cookie values
            // read later are checked for markup when first accessed.
            Request.ValidateInput();
        }

        private void Render_Calvanex_ServerManagement_Css(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer)
        {
            // The .hide-elements rule keeps the group-tree dialog markup invisible until the
            // filter link's click handler removes the class and opens the dialog.
            @__output.Write("\n    <style>\n        .hide-elements {\n            display: none;\n        }\n    </style>\n");
        }
        private void Render_Calvanex_ServerManagement_Content(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer)
        {
            @__output.Write("\n\n    <div class=\"hide-elements\">\n         ");
            // This is the full, searchable group tree used inside the modal. Its Id is the element
            // whose items, branches and selected the dialog script reads and sets.
            // ScrollingContainerId is the element turned into the dialog.
            Html.VirtualScrolling(new ScrollingOptions
            {
                Id = "scrolling-groups-access-level-filter",
                ScrollingContainerId = "scrolling-groups-access-level-filter-modal",
                Search = true,
                Buttons = true,
                Height = 500,
                Locale = CultureInfo.CurrentUICulture.Name
            });
            @__output.Write("</div>\n\n    <h1>");
            @__output.Write(Calvanex.I18N.Calvanex.AuthSettings.ManageAccessLevels);
            @__output.Write("</h1>\n    <div class=\"block\">\n        <div id=\"filter-access-level-block\">\n            <table id=\"filter-access-level-table\" class=\"form-table\">\n                <tr class=\"first\">\n                    <th>");
            @__output.Write(Calvanex.I18N.Domain.AccessLevel.Name);
            @__output.Write("</th>\n                    <td>\n                        <input id=\"accessLevelName\" type=\"text\" data-bind=\"text: searchData.AccessLevelName\" />\n                    </td>\n                </tr>\n                <tr>\n                    <th>");
            @__output.Write(Calvanex.I18N.Calvanex.Group.GroupFilter);
            @__output.Write("</th>\n                    <td>\n                        ");
            // This is the view-only copy of the chosen groups shown in the form. ButtonLinkId is
            // the link whose click opens the dialog. Choose fills this tree's items from the
            // dialog tree's branches and hides its container when nothing was picked.
            Html.VirtualScrolling(new ScrollingOptions
                           {
                               Id = "scrolling-groups-access-level-filter-view",
                               ScrollingContainerId = "scrolling-groups-access-level-filter-view-container",
                               ButtonLinkId = "scrolling-groups-access-level-filter-btn",
                               ButtonLinkTitle = Calvanex.I18N.Calvanex.SystemUser.GroupsBtn,
                               Width = 800,
                               ViewOnly = true,
                               Locale = CultureInfo.CurrentUICulture.Name
                           });
            @__output.Write("</td>\n                </tr>\n                <tr>\n                    <th>");
            @__output.Write(Calvanex.I18N.Calvanex.Monitoring.Profile);
            @__output.Write("</th>\n                    <td>\n                        ");
            // MVC turns underscores in anonymous-object attribute names into hyphens, so data_bind
            // is written as data-bind. The option label adds an empty choice, which the clear
            // action selects.
            @__output.Write(Html.DropDownList("ProfileId", Model.Profiles, Calvanex.I18N.Calvanex.Monitoring.ChooseProfile, new { name = "ProfileId", data_bind = "value: searchData.ProfileId", id = "profile-list" }));
            @__output.Write("\n                    </td>\n                </tr>\n                <tr>\n                    <th>");
            @__output.Write(Calvanex.I18N.Calvanex.Monitoring.Company);
            @__output.Write("</th>\n                    <td>\n                        <input id=\"company-name\" name=\"CompanyName\" type=\"text\" data-bind=\"value: searchData.CompanyName\" />\n                    </td>\n                </tr>\n                <tr>\n                    <th style=\"white-space: normal; width: 200px;\">");
            @__output.Write(Calvanex.I18N.Domain.AccessLevel.GroupCreationRestrictedStatus);
            @__output.Write("</th>\n                    <td>\n                        ");
            // A dictionary is passed so that the hyphenated attribute name is written as given.
            // The id is what the script turns into a combobox. The clear action selects 'All' in
            // this list and the three that follow, so their options need an 'All' value.
            @__output.Write(Html.DropDownListFor(m => m.GroupCreationRestrictedStatus, new Dictionary<string, object>
                            {
                                { "id", "group-creation-restricted-status" },
                                { "data-bind", "value: searchData.GroupCreationRestrictedStatus" }
                            }));
            @__output.Write("\n                    </td>\n                </tr>\n\n                <tr>\n                    <th style=\"white-space: normal; width: 200px;\">");
            @__output.Write(Calvanex.I18N.Domain.AccessLevel.RootGroupDeletionRestrictedStatus);
            @__output.Write("</th>\n                    <td>\n                        ");
            @__output.Write(Html.DropDownListFor(m => m.RootGroupDeletionRestrictedStatus, new Dictionary<string, object>
                            {
                                { "id", "root-group-deletion-restricted-status" },
                                { "data-bind", "value: searchData.RootGroupDeletionRestrictedStatus" }
                            }));
            @__output.Write("\n                    </td>\n                </tr>\n\n\n                <tr>\n                    <th style=\"white-space: normal; width: 200px;\">");
            @__output.Write(Calvanex.I18N.Domain.AccessLevel.AppointmentCreationRestrictedStatus);
            @__output.Write("</th>\n                    <td>\n                        ");
            @__output.Write(Html.DropDownListFor(m => m.AppointmentCreationRestrictedStatus, new Dictionary<string, object>
                            {
                                { "id", "appointment-creation-restricted-status" },
                                { "data-bind", "value: searchData.AppointmentCreationRestrictedStatus" }
                            }));
            @__output.Write("\n                    </td>\n                </tr>\n                <tr>\n                    <th style=\"white-space: normal; width: 200px;\">");
            @__output.Write(Calvanex.I18N.Domain.AccessLevel.CompanyCreationRestrictedStatus);
            @__output.Write("</th>\n                    <td>\n                        ");
            @__output.Write(Html.DropDownListFor(m => m.CompanyCreationRestrictedStatus, new Dictionary<string, object>
                            {
                                { "id", "company-creation-restricted-status" },
                                { "data-bind", "value: searchData.CompanyCreationRestrictedStatus" }
                            }));
            // Both buttons bind to functions of the view model that the script applies only to
            // #filter-access-level-block, so they work only inside that block.
            @__output.Write("\n                    </td>\n                </tr>\n                <tr class=\"last\">\n                    <td colspan=\"2\">\n                        <button type=\"button\" data-bind=\"click: applyAccessLevelFilter\">");
            @__output.Write(Calvanex.I18N.Calvanex.Appointment.Search);
            @__output.Write("</button>\n                        <button type=\"button\" data-bind=\"click: clearAccessLevelFilter\">");
            @__output.Write(Calvanex.I18N.Calvanex.Appointment.Clear);
            @__output.Write("</button>\n                    </td>\n                </tr>\n            </table>\n        </div>\n        <table class=\"form-table\">\n            <tbody id=\"section-for-access-level\">\n                <tr class=\"last\">\n                    <td class=\"table\">                    \n                        ");
            // The list partial receives the requested AccessLevelId. At ready time the script
            // reads the table's view model from #access-level-table, so that element must already
            // be on the page by then.
            Html.RenderPartial("~/Calvanex.ServerManagement/Views/AccessLevels/List.ascx", new AccessLevelEditViewModel { Id = Model.AccessLevelId });
            @__output.Write("</td>\n                </tr>\n            </tbody>\n        </table>\n    </div>\n\n    <script type=\"text/ecmascript\">\n        $(function () {\n            $('#filter-access-level-block').collapsibleBlock({ headerText: \"");
            @__output.Write(Calvanex.I18N.Calvanex.Appointment.FilterParams);
            // The name box autocompletes by posting the typed term as filter. setSelectedItem
            // below passes both a name and an id to this combobox.
            @__output.Write("\", initialyExpanded: true });\n            $('#filter-access-level-block button').olimpbutton();\n\n            $('#accessLevelName').combobox({\n                source: function (request, response) {\n                    $.post('");
            @__output.Write(Url.Action("LookupAccessLevel", "AuthSettings"));
            @__output.Write("', { filter: request.term }, response);\n                },\n                autocompleteWithValue: true\n            });\n\n            ");
            // Only a positive AccessLevelId preselects a level; 0 or a negative id leaves the box
            // empty. The name goes through JavaScriptStringEncode because it sits inside a
            // single-quoted script string. The id is written as a bare number.
            if (Model.AccessLevelId > 0) {
            @__output.Write("\n            $('#accessLevelName').data('ui-combobox').setSelectedItem('");
            @__output.Write(HttpUtility.JavaScriptStringEncode(Model.AccessLevelName));
            @__output.Write("', ");
            @__output.Write(Model.AccessLevelId);
            @__output.Write(");\n            ");
            }
            // The company box uses the same post-the-term lookup. Only its text is used later:
            // applyAccessLevelFilter reads #company-name directly into searchData.CompanyName.
            @__output.Write("\n\n            $('#company-name').combobox({\n                source: function (request, response) {\n                    $.post('");
            @__output.Write(Url.Action("LookupCompany", "AuthSettings"));
            // The dialog stays closed until the filter link opens it. It is modal, 610 pixels wide
            // and not resizable. Choose and Cancel both close it, but only Choose changes the
            // view-only tree.
            @__output.Write("', { filter: request.term }, response);\n                }\n            });\n\n            $(\"#profile-list\").combobox();\n\n            $(\"#group-creation-restricted-status\").combobox();\n\n            $(\"#root-group-deletion-restricted-status\").combobox();\n\n            $(\"#appointment-creation-restricted-status\").combobox();\n\n            $(\"#company-creation-restricted-status\").combobox();\n\n            $('#scrolling-groups-access-level-filter-modal').olimpdialog({\n                autoOpen: false,\n                width: 610,\n                title: '");
            @__output.Write(Calvanex.I18N.Domain.Group.TitleTreeDialog);
            @__output.Write("',\n                resizable: false,\n                modal: true,\n                minHeight: 310,\n                buttons: {\n                    '");
            @__output.Write(Calvanex.I18N.Calvanex.Shared.ChooseBtn);
            // Choose shows the view container first, then copies the dialog tree's branches into
            // the view tree. It hides the container again when the copy is empty, so an empty
            // selection leaves nothing visible in the form.
            @__output.Write("': function () {\n                        $(\"#scrolling-groups-access-level-filter-view-container\").show();\n\n                        var groupFilter = $(\"#scrolling-groups-access-level-filter\")[0];\n                        var groupFilterView = $(\"#scrolling-groups-access-level-filter-view\")[0];\n                        groupFilterView.items = groupFilter.branches;\n\n                        if (groupFilterView.items.length === 0)\n                            $(\"#scrolling-groups-access-level-filter-view-container\").hide();\n\n                        $(this).olimpdialog('close');\n                    },\n                    '");
            @__output.Write(Calvanex.I18N.Calvanex.Shared.CancelBtn);
            // Each opening shows a spinner and posts for all groups. Every returned group whose id
            // matches an id in the view tree's selected list gets selected = true before the list
            // becomes the dialog tree's items. For example, with groups 2 and 9 shown and groups
            // 1, 2, 5 and 9 returned, groups 2 and 9 come back ticked. The dialog is re-centred
            // once the data arrives. searchData holds one observable per filter field. When
            // called, __callback clears earlier warnings and warns when the table model has zero
            // rows.
            @__output.Write("': function () {\n                        $(this).olimpdialog('close');\n                    }\n                },\n                onOpen: function (event) {\n                    var groupFilter = $(\"#scrolling-groups-access-level-filter\")[0];\n\n                    var spinerContainer = $('#scrolling-groups-access-level-filter-modal');\n                    $.Calvanex.showAbsoluteSpinner(spinerContainer);\n\n                    var dialog = event.uiDialog[0];\n                    $.post('/Admin/GroupsTreeData/GetAllScrollGroups', {}, function (json) {\n                        var treeView = $(\"#scrolling-groups-access-level-filter-view\")[0];\n                        var selected = treeView.selected;\n\n                        if (selected && selected.length > 0) {\n                            for (var i = 0; i < json.length; i++) {\n                                for (var j = 0; j < selected.length; j++) {\n                                    if (selected[j].id == json[i].id) {\n                                        json[i].selected = true;\n                                        break\n                                    }\n                                }\n                            }\n                        }\n\n                        groupFilter.items = json;\n                        $.Calvanex.hideAbsoluteSpinner(spinerContainer);\n                        $(dialog).position({ my: \"center center\", at: \"center center\", of: window });\n                    });\n                }\n            });\n\n            $('#scrolling-groups-access-level-filter-btn').click(function () {\n                $('.hide-elements').removeClass('hide-elements');\n                $('#scrolling-groups-access-level-filter-modal').olimpdialog('open');\n            });\n\n            var tableAccessLevelModel = $('#access-level-table').data('viewModel');\n\n            var filterAccessLevelViewModel = {\n                searchData: {\n                    AccessLevelId: ko.observable(0),\n                    AccessLevelName: ko.observable(''),\n                    ProfileId: ko.observable(''),\n                    CompanyName: ko.observable(''),\n                    GroupCreationRestrictedStatus: ko.observable(),\n                    RootGroupDeletionRestrictedStatus: ko.observable(),\n                    AppointmentCreationRestrictedStatus: ko.observable(),\n                    CompanyCreationRestrictedStatus: ko.observable(),\n                    GroupIds: ko.observable(),\n                    __callback: function () {\n                        $.Calvanex.closeWarnings();\n                        if (!tableAccessLevelModel.rowsCount()) {\n                            $.Calvanex.showWarning('");
            @__output.Write(Calvanex.I18N.Domain.AccessLevel.NotFoundAccessLevel);
            // Apply joins the ids of the selected groups with underscores and drops the trailing
            // one, so ids 3, 7 and 12 become "3_7_12"; no selection gives "". The trimmed name is
            // used for one request only and is then emptied from the combobox and the observable.
            // Clear empties both trees, resets every list to its empty or 'All' choice, removes
            // AccessLevelId from the address with replaceState so a reload does not preselect it
            // again, and requests data. requestData passes ko.mapping.toJS of searchData, which
            // holds plain values rather than observables.
            @__output.Write("');\n                        }\n                    }\n                },\n\n                applyAccessLevelFilter: function () {\n                    var l = $('#accessLevelName').data('ui-combobox');\n\n                    var groupFilter = $(\"#scrolling-groups-access-level-filter\")[0];\n                    var groupSelected = groupFilter.selected;\n\n                    var groups = \"\";\n                    for (var i = 0; i < groupSelected.length; i++) {\n                        groups += groupSelected[i].id + \"_\";\n                    }\n\n                    if (groups.length > 0)\n                        groups = groups.substring(0, groups.length - 1);\n\n                    this.searchData.GroupIds(groups);\n\n                    this.searchData.CompanyName($(\"#company-name\").val());\n\n                    this.searchData.AccessLevelName(l.textBox.val().trim());\n                    this.requestData();\n                    l.element.val(\"\");\n                    this.searchData.AccessLevelName(\"\");\n                },\n\n                clearAccessLevelFilter: function () {\n                    var l = $('#accessLevelName').data('ui-combobox');\n                    l.textBox.val('');\n                    l.element.val('');\n\n                    var groupFilter = $('#scrolling-groups-access-level-filter')[0];\n                    groupFilter.items = [];\n\n                    var groupFilterView = $('#scrolling-groups-access-level-filter-view')[0];\n                    groupFilterView.items = [];\n\n                    $(\"#scrolling-groups-access-level-filter-view-container\").hide();\n\n                    this.searchData.GroupIds(\"\");\n\n                    $('#profile-list').combobox('select');\n                    $('#company-name').val(\"\");\n\n                    $(\"#group-creation-restricted-status\").combobox('select', 'All');\n                    $('#root-group-deletion-restricted-status').combobox('select', 'All');\n                    $('#appointment-creation-restricted-status').combobox('select', 'All');\n                    $('#company-creation-restricted-status').combobox('select', 'All');\n\n                    this.searchData.GroupCreationRestrictedStatus('All');\n                    this.searchData.RootGroupDeletionRestrictedStatus('All');\n                    this.searchData.AppointmentCreationRestrictedStatus('All');\n                    this.searchData.CompanyCreationRestrictedStatus('All');\n                    this.searchData.ProfileId('');\n                    this.searchData.CompanyName('');\n\n                    var url = new URL(window.location.href);\n                    url.searchParams.delete('AccessLevelId');\n                    history.replaceState({}, '', url);\n\n                    this.requestData();\n                },\n\n                requestData: function () {\n                    tableAccessLevelModel.requestData(ko.mapping.toJS(this.searchData));\n                }\n            };\n\n            ko.applyBindings(filterAccessLevelViewModel, $('#filter-access-level-block')[0]);\n         });\n    </script>\n");
        }

    }
}
#pragma warning restore 1591
