/*
 * Renders the access-level mass-edit dialog. It writes an inline script and then the dialog markup
 * to one writer in a single pass, with localized strings, action URLs and MVC helper output placed
 * between fixed text. The script sets up a Knockout view model, a modal dialog, four lookup
 * multiselects and a group picker, and defines window.massEdit as the way to open it. On Save, it
 * reads the form controls into name/value pairs, adds one entry for each chosen group and each
 * selected access level, and posts them to the MassEdit action. Rendering only happens because
 * FrameworkInitialize registers RenderTree as the render delegate.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.Profile;
using System.Web.UI;
using Calvanex.Core.Mvc;
using Calvanex.Domain;
using Calvanex.I18N;
using Calvanex.I18N.Domain;
using Calvanex.ServerManagement.ViewModels;
using Calvanex.UI.LearningCenter.Helpers;
using AccessLevelStrings = Calvanex.I18N.Domain.AccessLevel;
using EmployeeStrings = Calvanex.I18N.Calvanex.Employee;
using GroupStrings = Calvanex.I18N.Domain.Group;
using ProfileStrings = Calvanex.I18N.Domain.Profile;

namespace Calvanex.ServerManagement.Views.AccessLevels
{
    /// <summary>
    /// User control typed to AccessLevelMassEditViewModel. That model supplies the labels,
    /// validation messages and initial values for the form fields rendered by RenderTree.
    /// </summary>
    public class MassEditUserControl : CalvanexViewUserControl<AccessLevelMassEditViewModel>
    {
        /// <summary>
        /// These three fields are static, so every instance of this control in the application
        /// domain shares them.
        /// </summary>
        private static bool initialized;
        private static object stringResource;
        /// <summary>
        /// Backing store for the AutoHandlers property. Because it is static, a value set through
        /// one instance is seen by all others.
        /// </summary>
        private static int autoHandlers;

        /// <summary>
        /// Setting AppRelativeVirtualPath makes the control report the .ascx path it renders for.
        /// </summary>
        public MassEditUserControl()
        {
            AppRelativeVirtualPath = "~/Views/AccessLevels/MassEdit.ascx";
            if (!initialized)
            {
                initialized = true;
            }
        }

        /// <summary>
        /// Override that reads and writes the shared static field rather than per-instance state.
        /// </summary>
        [Obsolete]
        protected override int AutoHandlers
        {
            get { return autoHandlers; }
            set { autoHandlers = value; }
        }
        protected HttpApplication ApplicationInstance => Context.ApplicationInstance;
        /// <summary>
        /// Hard cast, so it throws InvalidCastException if the current profile is not a
        /// DefaultProfile.
        /// </summary>
        protected DefaultProfile Profile => (DefaultProfile)Context.Profile;

        /// <summary>
        /// The base initialization runs first, then the string resource pointer is set, then the
        /// render delegate is registered. The delegate must be in place before the render phase, or
        /// RenderTree never runs.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            SetStringResourcePointer(stringResource, 0);
            BuildControlTree(this);
        }

        /// <summary>
        /// SetRenderMethodDelegate makes RenderTree write this control's output in place of the
        /// default child-control rendering.
        /// </summary>
        private void BuildControlTree(MassEditUserControl control)
        {
            control.SetRenderMethodDelegate(RenderTree);
        }

        /// <summary>
        /// Writes the whole script and the dialog markup in document order. The script comes first
        /// but only runs on document ready, so the element ids it targets, which are written later,
        /// exist by then.
        /// </summary>
        private void RenderTree(HtmlTextWriter output, Control parameterContainer)
        {
            // Turns on client validation for this view context before any helper below runs, so
            // the later LabelFor, TextBoxFor and ValidationMessageFor calls see it enabled.
            Html.EnableClientValidation();
            // Runs on document ready, so the dialog markup written further down already exists
            // when Knockout binds to it. window.massEdit is the entry point. It stops with a
            // warning when model.items is empty. Each call stores the model; the first call builds
            // the multiselect widgets once. Later calls instead empty both group scrollers' items and
            // reset the view model, so choices from the previous edit do not carry over.
            output.Write("<script type=\"text/javascript\">\n    $(function () {\n        var dialog = $('#mass-edit-dialog');\n        var modelToSend;\n        var isFirstOpen = true;\n        var isReady = true;\n\n        var viewModel = {\n            selectedAccessLevelsCount: ko.observable(0),\n            profilesList: ko.observable(''),\n            companiesList: ko.observable(''),\n            studyFlowsList: ko.observable(''),\n            reportList: ko.observable(''),\n            groupCreationRestricted: ko.observable(),\n            rootGroupDeletionRestricted: ko.observable(),\n            appointmentCreationRestricted: ko.observable(),\n            companyCreationRestricted: ko.observable(),\n\n            reset: function() {\n                this.profilesList('');\n                this.companiesList('');\n                this.studyFlowsList('');\n                this.reportList('');\n                this.groupCreationRestricted(false);\n                this.rootGroupDeletionRestricted(false);\n                this.appointmentCreationRestricted(false);\n                this.companyCreationRestricted(false);\n            }\n        };\n\n        ko.applyBindings(viewModel, $('#mass-edit-dialog')[0]);\n\n        window.massEdit = function (model) {\n            if (model.items.length < 1) {\n                $.Calvanex.showWarning('");
            // The localized text lands inside a single-quoted JavaScript string literal, so the
            // translation must not contain an unescaped single quote. The same holds for the title
            // and button captions below.
            output.Write(AccessLevelStrings.NoAccessLevelSelected);
            // With autoOpen false, only window.massEdit opens the dialog. onOpen shows the number
            // of selected ids, or '-' when selectedIds is absent. onClose clicks the back control
            // so any handler bound to it runs whenever the dialog closes.
            output.Write("');\n                return;\n            }\n            modelToSend = model;\n            if (isFirstOpen) {\n                initControls();\n                isFirstOpen = false;\n            } else {\n                var groupsView = $(\"#scrolling-group-view-mass-edit\")[0];\n                groupsView.items = [];\n\n                var accessLvlGroups = $(\"#scrolling-group-mass-edit\")[0];\n                accessLvlGroups.items = [];\n\n                viewModel.reset();\n            }\n            dialog.olimpdialog('open');\n        };\n\n        $('#mass-edit-dialog').olimpdialog({\n            autoOpen: false,\n            width: 720,\n            title: '");
            output.Write(AccessLevelStrings.MassEditTitle);
            output.Write("',\n            resizable: false,\n            height: 510,\n            modal: true,\n            draggable: false,\n            onOpen: function() {\n                viewModel.selectedAccessLevelsCount(modelToSend.selectedIds ? modelToSend.selectedIds.length : '-');\n            },\n            onClose: function () {\n                $('#mass-edit-dialog div.back-container').trigger('click');\n            },\n            buttons: {\n                '");
            output.Write(AccessLevelStrings.SaveButton);
            // The isReady flag plus the disabled first button pane child block a second Save until
            // a response or failure arrives. GroupIds and AccessLevelIds are added once per value,
            // so $.param repeats the key. For example, groups [12] and ids [3, 7] give eight fixed
            // pairs plus GroupIds=12, AccessLevelIds=3 and AccessLevelIds=7, eleven pairs in all,
            // which MVC binding can read as collections.
            output.Write("': function () {\n                    if (!isReady) {\n                        return;\n                    }\n\n                    isReady = false;\n                    var submitButton = $('#mass-edit-dialog').data().uiOlimpdialog.uiDialogButtonPane.children()[0];\n                    $(submitButton).prop(\"disabled\", true).addClass(\"calvanex-button-disabled\");\n\n                    var accessLvlGroups = $(\"#scrolling-group-mass-edit\")[0];\n                    var groupSelected = accessLvlGroups.selected;\n\n                    viewModel.profilesList(getProfilesList());\n                    viewModel.companiesList(getCompaniesList());\n                    viewModel.studyFlowsList(getStudyFlowsList());\n                    viewModel.reportList(getReportList());\n                    viewModel.groupCreationRestricted(getGroupCreationRestricted());\n                    viewModel.rootGroupDeletionRestricted(getRootGroupDeletionRestricted());\n                    viewModel.appointmentCreationRestricted(getAppointmentCreationRestricted());\n                    viewModel.companyCreationRestricted(getCompanyCreationRestricted());\n\n                    var data = [\n                        { name: 'ProfilesList', value: viewModel.profilesList() },\n                        { name: 'CompaniesList', value: viewModel.companiesList() },\n                        { name: 'StudyFlowList', value: viewModel.studyFlowsList() },\n                        { name: 'ReportList', value: viewModel.reportList() },\n                        { name: 'GroupCreationRestricted', value: viewModel.groupCreationRestricted() },\n                        { name: 'RootGroupDeletionRestricted', value: viewModel.rootGroupDeletionRestricted() },\n                        { name: 'AppointmentCreationRestricted', value: viewModel.appointmentCreationRestricted() },\n                        { name: 'CompanyCreationRestricted', value: viewModel.companyCreationRestricted() }\n                    ];\n\n                    if (groupSelected.length)\n                        groupSelected.forEach(function (group) { data.push({ name: 'GroupIds', value: group.id }) });\n\n                    if (modelToSend.selectedIds.length)\n                        modelToSend.selectedIds.forEach(function (id) { data.push({ name: 'AccessLevelIds', value: id }) });\n\n                    $.post('");
            // Url.Action with only an action name resolves against the controller of the current
            // request.
            output.Write(Url.Action("MassEdit"));
            // The table reloads only on a 'success' status. On any response the lists are cleared,
            // the button is re-enabled and the dialog closes. A failed request re-enables the button
            // and leaves the dialog open.
            output.Write("', $.param(data), function (res) {\n                        isReady = true;\n                        if (res.status && res.status === 'success') {\n                            var table = $('#access-level-table').data('viewModel');\n                            table.reload();\n                            $.Calvanex.showSuccess(res.message);\n                        }\n\n                        if (res.status && res.status === 'fail') {\n                            $.Calvanex.showError(res.message);\n                        }\n\n                        clearProfilesList();\n                        clearStudyFlowsList();\n                        clearCompaniesList();\n                        clearReportList();\n                        $(submitButton).prop(\"disabled\", false).removeClass(\"calvanex-button-disabled\");\n                        $('#mass-edit-dialog').olimpdialog('close');\n                    }).fail(function () {\n                        isReady = true;\n                        $(submitButton).prop(\"disabled\", false).removeClass(\"calvanex-button-disabled\");\n                    });\n                },\n                '");
            // Cancel clears only the four multiselects. The checkboxes and group lists keep their
            // values until the next window.massEdit call runs viewModel.reset and empties the
            // scrollers.
            output.Write(PlatformShared.Cancel);
            output.Write("': function () {\n                    clearProfilesList();\n                    clearStudyFlowsList();\n                    clearCompaniesList();\n                    clearReportList();\n                    $(this).olimpdialog('close');\n                }\n            }\n        });\n\n        ");
            // Wires the group-picking tab into the dialog. ButtonLinkId, TabId and ScrollingId
            // must match the elements written further down: the view-only scroller's button, the
            // group-tree-tab-mass-edit div and the selectable scroller. Unlike the other URLs in
            // this file, PostUrl is a fixed path rather than one built with Url.Action.
            ScrollingHelper.ScrollingTab(Html, new ScrollingTabOptions
            {
                ButtonLinkId = "scrolling-group-mass-edit-btn",
                PostUrl = "/Admin/GroupsTreeData/GetAllScrollGroups",
                DialogId = "mass-edit-dialog",
                TabId = "group-tree-tab-mass-edit",
                ScrollingId = "scrolling-group-mass-edit",
                ScrollingViewId = "scrolling-group-view-mass-edit",
                SelectWhenOpen = true
            });
            // initControls runs only on the first window.massEdit call, so each field is turned
            // into a multiselect once. Profiles split on "#", while companies, study flows and
            // reports use "#**#". Study flows and reports also set splitItemBySeparator.
            output.Write("\n\n        function initControls() {\n            $(\"#mass-edit-profiles\").multiselect({\n                createOnEnter: false,\n                separator: \"#\",\n                url: '");
            // Each lookup URL points at an AuthSettings action that the multiselect queries for
            // suggestions.
            output.Write(Url.Action("LookupProfile", "AuthSettings"));
            output.Write("',\n                additionValue: '");
            output.Write(EmployeeStrings.ClearEllipsis);
            output.Write("'\n            });\n\n            $(\"#mass-edit-companies\").multiselect({\n                createOnEnter: false,\n                separator: \"#**#\",\n                url: '");
            output.Write(Url.Action("LookupCompany", "AuthSettings"));
            output.Write("',\n                additionValue: '");
            output.Write(EmployeeStrings.ClearEllipsis);
            output.Write("'\n            });\n\n            $(\"#mass-edit-studyflows\").multiselect({\n                createOnEnter: false,\n                splitItemBySeparator: true,\n                separator: \"#**#\",\n                url: '");
            output.Write(Url.Action("LookupStudyFlows", "AuthSettings"));
            output.Write("',\n                additionValue: '");
            output.Write(EmployeeStrings.ClearEllipsis);
            output.Write("'\n            });\n\n            $(\"#mass-edit-reports\").multiselect({\n                createOnEnter: false,\n                splitItemBySeparator: true,\n                separator: \"#**#\",\n                url: '");
            output.Write(Url.Action("LookupReport", "AuthSettings"));
            output.Write("',\n                additionValue: '");
            output.Write(EmployeeStrings.ClearEllipsis);
            // Each getter returns the raw val() of its text input, which is the separator-joined
            // string the multiselect keeps. That string is sent as-is in the matching list field.
            // Each checkbox getter reads :checked by the id forced on it below.
            output.Write("'\n            });\n        }\n\n        function getStudyFlowsList() {\n            return $(\"#mass-edit-studyflows\").val();\n        }\n\n        function getProfilesList() {\n            return $(\"#mass-edit-profiles\").val();\n        }\n\n        function getCompaniesList() {\n            return $(\"#mass-edit-companies\").val();\n        }\n\n        function clearStudyFlowsList() {\n            $('#mass-edit-studyflows').multiselect('clear');\n        }\n\n        function clearProfilesList() {\n            $('#mass-edit-profiles').multiselect('clear');\n        }\n\n        function getGroupCreationRestricted() {\n            return $('#accessLevelGroupCreationRestricted').is(':checked');\n        }\n\n        function getRootGroupDeletionRestricted() {\n            return $('#accessLevelRootGroupDeletionRestricted').is(':checked');\n        }\n\n        function getAppointmentCreationRestricted() {\n            return $('#accessLevelAppointmentCreationRestricted').is(':checked');\n        }\n\n        function getCompanyCreationRestricted() {\n            return $('#accessLevelCompanyCreationRestricted').is(':checked');\n        }\n\n        function clearCompaniesList() {\n            $('#mass-edit-companies').multiselect('clear');\n        }\n\n        function getReportList() {\n            return $(\"#mass-edit-reports\").val();\n        }\n\n        function clearReportList() {\n            $('#mass-edit-reports').multiselect('clear');\n        }\n    });\n</script>\n\n<div id=\"mass-edit-dialog\" class=\"hide-elements\">\n    <div class=\"tabs-navigator\">\n        <div class=\"back-container d-none\">\n            <div class=\"back-div icon icon-back icon-back-align\"></div>\n        </div>\n        <div class=\"tab-container\">\n            <div id=\"main-tab\" class=\"tab main-tab\">\n                <table class=\"form-table\">\n                    <tr class=\"first\">\n                        <th>");
            // The count cell is bound to selectedAccessLevelsCount, which onOpen sets each time
            // the dialog opens.
            output.Write(AccessLevelStrings.CountSelectedAccessLevels);
            output.Write(":</th>\n                        <td>\n                            <span data-bind=\"text: selectedAccessLevelsCount\"></span>\n                        </td>\n                    </tr>\n                    <tr>\n                        <th>");
            output.Write(Html.LabelFor(m => m.GroupCreationRestricted));
            output.Write("</th>\n                        <td class=\"checkbox\">\n                            ");
            // CheckBoxFor also emits a hidden false input. The id is overridden so
            // getGroupCreationRestricted can find the box, and MVC turns the data_bind underscore
            // into the data-bind attribute.
            output.Write(Html.CheckBoxFor(m => m.GroupCreationRestricted, new { data_bind = "checked: groupCreationRestricted", id = "accessLevelGroupCreationRestricted" }));
            output.Write("\n                        </td>\n                    </tr>\n\n                    <tr>\n                        <th>");
            output.Write(Html.LabelFor(m => m.RootGroupDeletionRestricted));
            output.Write("</th>\n                        <td class=\"checkbox\">\n                            ");
            // The id must stay accessLevelRootGroupDeletionRestricted, because
            // getRootGroupDeletionRestricted looks the box up by it.
            output.Write(Html.CheckBoxFor(m => m.RootGroupDeletionRestricted, new { data_bind = "checked: rootGroupDeletionRestricted", id = "accessLevelRootGroupDeletionRestricted" }));
            output.Write("\n                        </td>\n                    </tr>\n\n\n\n                    <tr>\n                        <th style=\"white-space: normal;\">");
            output.Write(Html.LabelFor(m => m.AppointmentCreationRestricted));
            output.Write("</th>\n                        <td class=\"checkbox\">\n                            ");
            // The id must stay accessLevelAppointmentCreationRestricted, the selector used by
            // getAppointmentCreationRestricted.
            output.Write(Html.CheckBoxFor(m => m.AppointmentCreationRestricted, new { data_bind = "checked: appointmentCreationRestricted", id = "accessLevelAppointmentCreationRestricted" }));
            output.Write("\n                        </td>\n                    </tr>\n                    <tr>\n                    <th style=\"white-space: normal;\">");
            output.Write(Html.LabelFor(m => m.CompanyCreationRestricted));
            output.Write("</th>\n                        <td class=\"checkbox\">\n                            ");
            // The id must stay accessLevelCompanyCreationRestricted, the selector used by
            // getCompanyCreationRestricted.
            output.Write(Html.CheckBoxFor(m => m.CompanyCreationRestricted, new { data_bind = "checked: companyCreationRestricted", id = "accessLevelCompanyCreationRestricted" }));
            output.Write("\n                        </td>\n                    </tr>\n                    <tr>\n                        <th style=\"white-space: normal;\">");
            output.Write(Html.LabelFor(m => m.ReportList));
            output.Write("</th>\n                        <td>\n                            <div class=\"calvanex-validation-error\">");
            output.Write(Html.ValidationMessageFor(m => m.ReportList));
            output.Write("</div>\n                            <div>\n                                ");
            // The id mass-edit-reports is the selector initControls, getReportList and
            // clearReportList all use. Renaming it breaks all three.
            output.Write(Html.TextBoxFor(m => m.ReportList, new { id = "mass-edit-reports", data_bind = "value: reportList" }));
            output.Write("\n                            </div>\n                        </td>\n                    </tr>\n                    <tr>\n                        <th>");
            output.Write(AccessLevelStrings.Groups);
            output.Write("</th>\n                        <td>\n                            ");
            // View-only list of the groups chosen for the edit. Its button link matches the
            // ScrollingTab ButtonLinkId, and window.massEdit empties its items on every open after
            // the first.
            ScrollingHelper.VirtualScrolling(Html, new ScrollingOptions
            {
                Id = "scrolling-group-view-mass-edit",
                ButtonLinkId = "scrolling-group-mass-edit-btn",
                ButtonLinkTitle = AccessLevelStrings.GroupSelect,
                ViewOnly = true,
                Locale = CultureInfo.CurrentUICulture.Name
            });
            output.Write("</td>\n                    </tr>\n                    <tr>\n                        <th style=\"white-space: normal;\">");
            output.Write(Html.LabelFor(m => m.ProfilesList));
            // The tooltip text is written unencoded inside a double-quoted title attribute.
            output.Write("\n                            <a class=\"profile-tooltip\" href=\"#\" title=\"");
            output.Write(ProfileStrings.Tooltip);
            output.Write("\">(?)</a>\n                        </th>\n                        <td>\n                            <div class=\"calvanex-validation-error\">");
            output.Write(Html.ValidationMessageFor(m => m.ProfilesList));
            output.Write("</div>\n                            ");
            // A dictionary is used here instead of an anonymous object, so the hyphenated
            // data-bind key is passed literally. The id must match the #mass-edit-profiles
            // selector in the script.
            output.Write(Html.TextBoxFor(m => m.ProfilesList, new Dictionary<string, object>
            {
                { "id", "mass-edit-profiles" },
                { "data-bind", "value: profilesList" }
            }));
            output.Write("\n                        </td>\n                    </tr>\n                    <tr>\n                        <th>");
            output.Write(Html.LabelFor(m => m.CompaniesList));
            output.Write("</th>\n                        <td>\n                            <div class=\"calvanex-validation-error\">");
            output.Write(Html.ValidationMessageFor(m => m.CompaniesList));
            output.Write("</div>\n                            <div>\n                                ");
            // The id mass-edit-companies ties this box to its multiselect, getter and clearer.
            output.Write(Html.TextBoxFor(m => m.CompaniesList, new { id = "mass-edit-companies", data_bind = "value: companiesList" }));
            output.Write("\n                            </div>\n                        </td>\n                    </tr>\n                    <tr>\n                        <th>");
            output.Write(Html.LabelFor(m => m.StudyFlowList));
            output.Write("</th>\n                        <td>\n                            <div class=\"calvanex-validation-error\">");
            output.Write(Html.ValidationMessageFor(m => m.StudyFlowList));
            output.Write("</div>\n                            <div>\n                                ");
            // The id mass-edit-studyflows ties this box to its multiselect, getter and clearer.
            output.Write(Html.TextBoxFor(m => m.StudyFlowList, new { id = "mass-edit-studyflows", data_bind = "value: studyFlowsList" }));
            output.Write("\n                            </div>\n                        </td>\n                    </tr>\n                </table>\n            </div>\n            <div id=\"group-tree-tab-mass-edit\" class=\"tab not-main-tab\" style=\"display: none\">\n                <div class=\"tab-view\">\n                    <div class=\"tab-content\">\n                        <h1>");
            output.Write(AccessLevelStrings.SelectGroup);
            output.Write("</h1>\n                        ");
            // The selectable group list shown in the hidden tab, with search, buttons and a fixed
            // height of 270. Save reads its selected array to build the GroupIds entries.
            ScrollingHelper.VirtualScrolling(Html, new ScrollingOptions
            {
                Id = "scrolling-group-mass-edit",
                Search = true,
                Buttons = true,
                FixedHeight = true,
                Height = 270,
                Locale = CultureInfo.CurrentUICulture.Name
            });
            // Footer buttons of the group tab. type="button" keeps them from submitting any
            // enclosing form.
            output.Write("</div>\n                    <div class=\"tab-footer\">\n                        <div class=\"tab-buttons\">\n                            <button type=\"button\" class=\"calvanex-button confirm-button\" role=\"button\" aria-disabled=\"false\">\n                                <span class=\"calvanex-button-text\">");
            output.Write(GroupStrings.Select);
            output.Write("</span>\n                            </button>\n                            <button type=\"button\" class=\"calvanex-button cancel-button\" role=\"button\" aria-disabled=\"false\">\n                                <span class=\"calvanex-button-text\">");
            output.Write(GroupStrings.Cancel);
            output.Write("</span>\n                            </button>\n                        </div>\n                    </div>\n                </div>\n            </div>\n        </div>\n    </div>\n</div>");
        }
    }
}
