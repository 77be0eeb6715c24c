/*
 * Renders the edit form for an access level from an AccessLevelEditViewModel, followed by a script
 * block that supports the form's group picker. FrameworkInitialize calls __BuildControlTree, which
 * registers __RenderTree as the control's render delegate, so all the markup comes from that one
 * method. __RenderTree writes the table rows in a fixed order, pairing each label and validation
 * message with an input whose data_bind attribute binds it to a client-side value. The script
 * defines onOpenAccessLevelEdit, which posts the hidden Id to fetch the groups already assigned
 * and fills the scrolling view with them.
 */
#pragma warning disable 1591

namespace Calvanex.ServerManagement.Views.AccessLevels
{
    using System.Web.Mvc.Html;
    using Calvanex.UI.LearningCenter.Helpers;

    /// <summary>
    /// Typed to AccessLevelEditViewModel, so each m =&gt; m.X expression in __RenderTree reads that
    /// model and names its input after the property, which lets a post to Edit bind the values
    /// back.
    /// </summary>
    public class EditUserControl : Calvanex.Core.Mvc.CalvanexViewUserControl<Calvanex.ServerManagement.ViewModels.AccessLevelEditViewModel>
    {
        static bool __initialized = false;
        static object __stringResource;
        /// <summary>
        /// Static, so all instances share it: a value set through AutoHandlers on one control is
        /// what every other instance reads.
        /// </summary>
        static int __autoHandlers;
        
        static EditUserControl()
        {
        }
        public EditUserControl()
        {
            // Sets the control's app-relative location, against which the framework resolves "~"
            // paths.
            this.AppRelativeVirtualPath = "~/Views/AccessLevels/Edit.ascx";
            if ((__initialized == false))
            {
                __initialized = true;
            }
        }
        [System.ObsoleteAttribute()]
        protected override int AutoHandlers
        {
            get
            {
                return EditUserControl.__autoHandlers;
            }
            set
            {
                EditUserControl.__autoHandlers = value;
            }
        }
        /// <summary>
        /// Reads the HttpApplication through Context, so it works only while a request context is
        /// present.
        /// </summary>
        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }
        /// <summary>
        /// A direct cast, so a profile object of any type other than DefaultProfile throws
        /// InvalidCastException here.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Writes the whole control as one sequence of literal HTML fragments and helper results.
        /// The order of the Write calls is the order of the markup, so a new row must be inserted
        /// between the fragments that close one tr and open the next.
        /// </summary>
        private void __RenderTree(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer)
        {
            // Must run before BeginForm and the input helpers, so that the helpers emit client
            // validation attributes and the form registers its rules.
            Html.EnableClientValidation();

            // The using block writes the closing form tag on dispose, so every row falls inside
            // the form and the script after the block falls outside it. MVC turns data_bind into a
            // data-bind attribute because it replaces underscores with hyphens in anonymous
            // attribute names.
            using (System.Web.Mvc.Html.FormExtensions.BeginForm(Html, "Edit", "AccessLevels", System.Web.Mvc.FormMethod.Post, new { autocomplete = "off", id = "access-level-edit-form" }))
            {
                // The hidden Id carries the record's identity in the post, and the script reads it
                // through its id AccessLevelId as $('#AccessLevelId').val().
                __output.Write(System.Web.Mvc.Html.InputExtensions.HiddenFor(Html, m => m.Id, new { data_bind = "value: Id", id = "AccessLevelId" }));

                __output.Write("\n\n<table class=\"form-table\">\n    <tr class=\"first\">\n        <th>");
                __output.Write(System.Web.Mvc.Html.LabelExtensions.LabelFor(Html, m => m.Name));
                __output.Write("</th>\n        <td>\n            <div class=\"calvanex-validation-error\" id=\"name-validation-error\">");
                // The message is placed in the div with id name-validation-error, ahead of the
                // textbox it describes.
                __output.Write(System.Web.Mvc.Html.ValidationExtensions.ValidationMessageFor(Html, m => m.Name));
                __output.Write("</div>\n            ");
                __output.Write(System.Web.Mvc.Html.InputExtensions.TextBoxFor(Html, m => m.Name, new { data_bind = "value: Name" }));

                __output.Write("\n        </td>\n    </tr>\n    <tr>\n        <th>");
                __output.Write(System.Web.Mvc.Html.LabelExtensions.LabelFor(Html, m => m.GroupCreationRestricted));
                __output.Write("</th>\n        <td class=\"checkbox\">\n            ");
                // CheckBoxFor also writes a hidden input with value false and the same name, so an
                // unchecked box still posts a value for the property.
                __output.Write(System.Web.Mvc.Html.InputExtensions.CheckBoxFor(Html, m => m.GroupCreationRestricted, new { data_bind = "checked: GroupCreationRestricted", id = "AccessLevelGroupCreationRestricted" }));

                __output.Write("\n        </td>\n    </tr>\n\n\n    <tr>\n        <th>");
                __output.Write(System.Web.Mvc.Html.LabelExtensions.LabelFor(Html, m => m.RootGroupDeletionRestricted));
                __output.Write("</th>\n        <td class=\"checkbox\">\n            ");
                __output.Write(System.Web.Mvc.Html.InputExtensions.CheckBoxFor(Html, m => m.RootGroupDeletionRestricted, new { data_bind = "checked: RootGroupDeletionRestricted", id = "AccessLevelRootGroupDeletionRestricted" }));

                __output.Write("\n        </td>\n    </tr>\n\n    <tr>\n        <th style=\"white-space: normal;\">");
                __output.Write(System.Web.Mvc.Html.LabelExtensions.LabelFor(Html, m => m.AppointmentCreationRestricted));
                __output.Write("</th>\n        <td class=\"checkbox\">\n            ");
                __output.Write(System.Web.Mvc.Html.InputExtensions.CheckBoxFor(Html, m => m.AppointmentCreationRestricted, new { data_bind = "checked: AppointmentCreationRestricted", id="AccessLevelAppointmentCreationRestricted" }));

                __output.Write("\n        </td>\n    </tr>\n    <tr>\n        <th style=\"white-space: normal;\">");
                __output.Write(System.Web.Mvc.Html.LabelExtensions.LabelFor(Html, m => m.CompanyCreationRestricted));
                __output.Write("</th>\n        <td class=\"checkbox\">\n            ");
                __output.Write(System.Web.Mvc.Html.InputExtensions.CheckBoxFor(Html, m => m.CompanyCreationRestricted, new { data_bind = "checked: CompanyCreationRestricted", id = "CompanyCreationRestricted" }));

                __output.Write("\n        </td>\n    </tr>\n    <tr>\n        <th style=\"white-space: normal;\">");
                __output.Write(System.Web.Mvc.Html.LabelExtensions.LabelFor(Html, m => m.ReportList));
                __output.Write("</th>\n        <td>\n            <div class=\"calvanex-validation-error\">");
                __output.Write(Html.ValidationMessageFor(m => m.ReportList));
                __output.Write("</div>\n            <div>\n                ");
                // The explicit id replaces the one derived from the property, so the element id is
                // reports while its name stays ReportList for model binding.
                __output.Write(Html.TextBoxFor(m => m.ReportList, new { id = "reports", data_bind = "value: ReportList" }));

                __output.Write("\n            </div>\n        </td>\n    </tr>\n    <tr>\n        <th style=\"white-space: normal;\">");
                // The header text is a localized resource string written without HTML encoding,
                // not a LabelFor result.
                __output.Write(Calvanex.I18N.Calvanex.SystemUser.AllowedGroupsOnNode);
                __output.Write("</th>\n        <td>\n            ");
                // The selected groups travel only in this hidden GroupsString field; the visible
                // part of the row is the read-only scrolling view that follows.
                __output.Write(System.Web.Mvc.Html.InputExtensions.HiddenFor(Html, m => m.GroupsString, new { id = "AccessLevelGroupsString" }));

                __output.Write("\n            ");
                // Id and ButtonLinkId match ScrollingViewId and ButtonLinkId in the ScrollingTab
                // options below, and the view id is also the element whose items the script fills.
                Html.VirtualScrolling(new Calvanex.UI.LearningCenter.Helpers.ScrollingOptions { Id = "scrolling-groups-acces-level-view", ButtonLinkId = "scrolling-groups-acces-level-btn", ButtonLinkTitle = Calvanex.I18N.Calvanex.SystemUser.GroupsBtn, ViewOnly = true, Locale = System.Globalization.CultureInfo.CurrentUICulture.Name });

                __output.Write("</td>\n    </tr>\n    <tr>\n        <th style=\"white-space: normal;\">");
                __output.Write(System.Web.Mvc.Html.LabelExtensions.LabelFor(Html, m => m.ProfilesList));
                // The tooltip text is written raw inside a double-quoted title attribute, so a
                // double quote in the resource string would end the attribute early.
                __output.Write("<a class=\"profile-tooltip\" href=\"#\" title=\"");
                __output.Write(Calvanex.I18N.Domain.Profile.Tooltip);
                __output.Write("\">(?)</a></th>\n        <td>\n            <div class=\"calvanex-validation-error\">");
                __output.Write(Html.ValidationMessageFor(m => m.ProfilesList));
                __output.Write("</div>\n            ");
                // As with the other lists, the name stays ProfilesList for binding while the
                // element id becomes profiles.
                __output.Write(Html.TextBoxFor(m => m.ProfilesList, new { id = "profiles", data_bind = "value: ProfilesList" }));

                __output.Write("\n        </td>\n    </tr>\n    <tr>\n        <th style=\"white-space: normal;\">");
                __output.Write(System.Web.Mvc.Html.LabelExtensions.LabelFor(Html, m => m.CompanyList));
                __output.Write("</th>\n        <td>\n            <div class=\"calvanex-validation-error\">");
                __output.Write(Html.ValidationMessageFor(m => m.CompanyList));
                __output.Write("</div>\n            <div>\n                ");
                __output.Write(Html.TextBoxFor(m => m.CompanyList, new { id = "companies", data_bind = "value: CompanyList" }));

                __output.Write("\n            </div>\n        </td>\n    </tr>\n    <tr>\n        <th style=\"white-space: normal;\">");
                __output.Write(System.Web.Mvc.Html.LabelExtensions.LabelFor(Html, m => m.CommissionList));
                __output.Write("</th>\n        <td>\n            <div class=\"calvanex-validation-error\">");
                __output.Write(Html.ValidationMessageFor(m => m.CommissionList));
                __output.Write("</div>\n            <div>\n                ");
                __output.Write(Html.TextBoxFor(m => m.CommissionList, new { id = "commissions", data_bind = "value: CommissionList" }));

                // The class last marks the closing row of the table, matching the class first on
                // the Name row.
                __output.Write("\n            </div>\n        </td>\n    </tr>\n    <tr class=\"last\">\n        <th style=\"white-space: normal;\">");
                __output.Write(System.Web.Mvc.Html.LabelExtensions.LabelFor(Html, m => m.StudyFlowList));
                __output.Write("</th>\n        <td>\n            <div class=\"calvanex-validation-error\">");
                __output.Write(Html.ValidationMessageFor(m => m.StudyFlowList));
                __output.Write("</div>\n            <div>\n                ");
                __output.Write(Html.TextBoxFor(m => m.StudyFlowList, new { id = "studyFlows", data_bind = "value: StudyFlowList" }));

                __output.Write("\n            </div>\n        </td>\n    </tr>\n</table>\n");
            }

            // The function is only defined here and runs when something calls it. It posts the
            // hidden Id as data, then sets json.items on the first element with the view id. The
            // callback runs asynchronously, so the view is filled after the function has returned.
            __output.Write("<script type=\"text/javascript\">\n    function onOpenAccessLevelEdit(ev) {\n        var params = {\n            data: $('#AccessLevelId').val()\n        };\n\n        $.post('/Admin/GroupsTreeData/GetAssignmentAccessLevelScrollGroups', params, function (json) {\n            var employeeGroupView = $(\"#scrolling-groups-acces-level-view\")[0];\n            employeeGroupView.items = json.items;\n        });\n\n        ");
            // The options tie the tab to the dialog access-level-edit-dialog and reuse the button
            // and view ids given to VirtualScrolling. PostUrl requests all groups, unlike the
            // assigned-groups request above. The call sits between the writes that open and close
            // the function body.
            Html.ScrollingTab(new Calvanex.UI.LearningCenter.Helpers.ScrollingTabOptions() { ButtonLinkId = "scrolling-groups-acces-level-btn", PostUrl = "/Admin/GroupsTreeData/GetAllScrollGroups", DialogId = "access-level-edit-dialog", TabId = "group-tree-tab-acces-level", ScrollingId = "scrolling-groups-acces-level", ScrollingViewId = "scrolling-groups-acces-level-view", SelectWhenOpen = true });

            __output.Write("\n    };\n</script>\n");
        }
        
        /// <summary>
        /// Once the delegate is set, rendering this control runs __RenderTree rather than rendering
        /// child controls.
        /// </summary>
        private void __BuildControlTree(Calvanex.ServerManagement.Views.AccessLevels.EditUserControl __ctrl)
        {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderTree));
        }
        /// <summary>
        /// Base initialization runs first, then the string resource pointer is set, then the
        /// delegate is registered, so it is in place before any rendering.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            SetStringResourcePointer(EditUserControl.__stringResource, 0);
            this.__BuildControlTree(this);
        }
    }
}

#pragma warning restore 1591
