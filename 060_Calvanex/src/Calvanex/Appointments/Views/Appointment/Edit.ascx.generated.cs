/*
 * Renders the appointment edit form for the edit dialog, followed by a script whose onOpen
 * function fills the group picker. Fields carry data-bind attributes that name members of a
 * client-side model, and the group is posted through the hidden GroupId field that the script
 * sets. The script first asks the server whether appointments may be created without a group.
 * Based on the answer, it sets up the group tab and loads either the current user's groups or the
 * appointment's own group.
 */
#pragma warning disable 1591

namespace Calvanex.Appointments.Views.Appointment
{
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using Calvanex.I18N;
    using Calvanex.UI.Helpers;
    using Calvanex.UI.LearningCenter.Helpers;
    using Calvanex.Appointments.ViewModels;

    /// <summary>
    /// The compiled form of Edit.ascx: the appointment's name, group, profiles and description, and the
    /// script that fills the group picker when the edit dialog opens.
    /// </summary>
    public class EditUserControl : Calvanex.Core.Mvc.CalvanexViewUserControl<Calvanex.Appointments.ViewModels.AppointmentEditViewModel>
    {
        public EditUserControl()
        {
            this.AppRelativeVirtualPath = "~/Views/Appointment/Edit.ascx";
        }

        /// <summary>
        /// Writes the markup in order. Disposing BeginForm closes the form tag before the script is
        /// written after it.
        /// </summary>
        private void @__RenderTree(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer)
        {
            // Called before BeginForm so that the form is created with client validation on.
            Html.EnableClientValidation();
            @__output.Write("\n");
            // Setting autocomplete off keeps the browser from filling in the dialog's fields.
            using (Html.BeginForm("Edit", "Appointment", FormMethod.Post, new { autocomplete = "off" })) {
                @__output.Write("\n    ");
                // Renders id Appointment_Id, which onOpen reads to send the appointment's id.
                @__output.Write(Html.HiddenFor(m => m.Appointment.Id, new { data_bind = "value: Id" }));
                @__output.Write("\n\t\n\t<table class=\"form-table\">\n\t\t<tr class=\"first\">\n\t\t\t<th>");
                @__output.Write(Html.LabelFor(m => m.Appointment.Name));
                @__output.Write("</th>\n\t\t\t<td>\t\t\t\t\n\t\t\t\t<div class=\"calvanex-validation-error\">");
                @__output.Write(Html.ValidationMessageFor(m => m.Appointment.Name));
                @__output.Write("</div>\n\t\t\t\t");
                @__output.Write(Html.TextBoxFor(m => m.Appointment.Name, new { data_bind = "value: Name" }));
                @__output.Write("\n\t\t\t</td>\n\t\t</tr>\n\t\t<tr>\n\t\t\t<th>");
                @__output.Write(Html.LabelFor(m => m.Appointment.Group));
                @__output.Write("</th>\n\t\t\t<td>\t\t\t\t\n\t\t\t\t");
                // The script looks up this field by GroupId and writes the chosen group's id here,
                // so the id posts as Appointment.Group.
                @__output.Write(Html.HiddenFor(m => m.Appointment.Group, new { Id = "GroupId" }));
                @__output.Write("\n                ");
                Html.VirtualScrolling(new ScrollingOptions {
                    Id = "scrolling-group-view",
                    ViewOnly = true,
                    ButtonLinkId = "scrolling-group-btn",
                    ButtonLinkTitle = Calvanex.I18N.Calvanex.Appointment.GroupBtn,
                    Locale = Calvanex.I18N.Calvanex.Appointment.GroupBtn
                });
                @__output.Write("</td>\n\t\t</tr>\n\t\t<tr>\n\t\t\t<th>");
                @__output.Write(Html.LabelFor(m => m.ProfilesList));
                @__output.Write("<a class=\"profile-tooltip\" href=\"#\" title=\"");
                @__output.Write(Calvanex.I18N.Domain.Profile.Tooltip);
                @__output.Write("\">(?)</a></th>\n\t\t\t<td>\t\t\t\t\n\t\t\t\t<div class=\"calvanex-validation-error\">");
                @__output.Write(Html.ValidationMessageFor(m => m.ProfilesList));
                @__output.Write("</div>\t\n\t\t\t\t\t");
                @__output.Write(Html.TextBoxFor(m => m.ProfilesList, new { id = "profiles", data_bind = "value: ProfilesList" }));
                @__output.Write("\n\t\t\t</td>\n\t\t</tr>\n        <tr class=\"last\">\n            <th>");
                @__output.Write(Html.LabelFor(m => m.Appointment.Description));
                @__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
                @__output.Write(Html.ValidationMessageFor(m => m.Appointment.Description));
                // Written by hand with the name Appointment.Description so that it binds on post.
                // Its content comes only from data-bind, not from the model.
                @__output.Write("</div>\n                <textarea style=\"width: 100%;\" name=\"Appointment.Description\" data-bind=\"value: Description\"></textarea>\n            </td>\n        </tr>\n\t</table>\n");
            }
            // isRestricted is compared with the string "True", so the endpoint's answer is taken
            // as text. Any other value means creation is not restricted.
            @__output.Write("\n<script type=\"text/javascript\">\n    function onOpen(ev) {\n        var params = {\n            id: $('#Appointment_Id').val()\n        }\n\n        $.post('/Admin/GroupsTreeData/CheckIfDisabledCreateAppointmentWithoutGroup', function (isRestricted) {\n            var appointmentCreationRestricted = isRestricted == \"True\" ? true : false;\n\n            if (appointmentCreationRestricted) {\n                ");
            // Both ScrollingTab calls run on the server, so both set-ups end up in the script, and
            // the client runs one of them according to the answer. The restricted one adds
            // ConfirmOnlyWithSelected.
            Html.ScrollingTab(new ScrollingTabOptions
            {
                ButtonLinkId = "scrolling-group-btn",
                PostUrl = "/Admin/GroupsTreeData/GetScrollGroupsAssignedToCurrentSystemUser",
                DialogId = "edit-dialog",
                TabId = "group-tree-tab",
                ScrollingId = "scrolling-group",
                ScrollingViewId = "scrolling-group-view",
                SelectWhenOpen = true,
                ConfirmOnlyWithSelected = true
            });
            @__output.Write("\n            } else {\n                ");
            Html.ScrollingTab(new ScrollingTabOptions
            {
                ButtonLinkId = "scrolling-group-btn",
                PostUrl = "/Admin/GroupsTreeData/GetScrollGroupsAssignedToCurrentSystemUser",
                DialogId = "edit-dialog",
                TabId = "group-tree-tab",
                ScrollingId = "scrolling-group",
                ScrollingViewId = "scrolling-group-view",
                SelectWhenOpen = true
            });
            // A new appointment under restriction gets the user's groups (posted with id 0) in a
            // view-only list, with the first group's id as the default. Otherwise, the
            // appointment's own group is loaded by its id, and the first selected group, if any,
            // is kept in GroupId.
            @__output.Write("\n            }\n\n            var isNew = $(\"#edit-dialog\").data('isNew');\n\n            if (isNew && appointmentCreationRestricted) {\n                $.post('/Admin/GroupsTreeData/GetScrollUserGroups', { id: 0 }, function (json) {\n                    var employeeGroupView = $(\"#scrolling-group-view\")[0];\n                    employeeGroupView.viewOnly = true;\n                    employeeGroupView.items = json;\n\n                    if (appointmentCreationRestricted)\n                        $('#GroupId').val(json[0].id);\n                });\n            } else {\n                $.post('/Admin/GroupsTreeData/GetScrollAppointmentGroup', params, function (json) {\n                    var groupView = $('#scrolling-group-view')[0];\n                    groupView.items = json;\n\n                    var selected = groupView.selected;\n                    if (selected.length > 0)\n                        $('#GroupId').val(selected[0].id);\n                });\n            }\n        });\n    };\n</script>\n");
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            // Routes the control's rendering to __RenderTree.
            this.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderTree));
        }
    }
}
#pragma warning restore 1591
