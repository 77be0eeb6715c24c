/*
 * Renders the appointment mass-edit dialog as inline script and markup written straight to the
 * output. The script binds a Knockout view model to the dialog and exposes
 * window.massEditAppointments, which a caller invokes with a selection model to open it. On the
 * first open it sets up the group combobox and the profile multiselect. Save posts the chosen
 * group, profile names, clear-group flag and selected appointment ids to the MassEditAppointments
 * action. Localized strings, action URLs and a model flag are spliced into the script between
 * literal writes, so the order of Write calls is the order of the page text. A scrolling group
 * picker is emitted through ScrollingHelper, and its element ids match the markup written further
 * down.
 */
namespace Calvanex.Appointments.Views.Appointment {
    using System.Globalization;
    using System.Linq;
    using System.Web;
    using System.Web.Mvc.Html;
    using System.Web.Profile;
    using System.Web.UI;
    using Calvanex.Appointments.ViewModels;
    using Calvanex.Core.Mvc;
    using Calvanex.UI.LearningCenter.Helpers;
    using I18N = Calvanex.I18N;

    /// <summary>
    /// Mass edit appointments dialog.
    /// </summary>
    public class MassEditAppointmentsUserControl : CalvanexViewUserControl<AppointmentMassEditViewModel> {
        /// <summary>
        /// Points the control at its .ascx template path for the ASP.NET page framework.
        /// </summary>
        public MassEditAppointmentsUserControl() {
            AppRelativeVirtualPath = "~/Views/Appointment/MassEditAppointments.ascx";
        }

        protected HttpApplication ApplicationInstance {
            get { return Context.ApplicationInstance; }
        }

        /// <summary>
        /// The cast throws InvalidCastException if the configured profile object is not a
        /// DefaultProfile.
        /// </summary>
        protected DefaultProfile Profile {
            get { return (DefaultProfile)Context.Profile; }
        }

        /// <summary>
        /// The base initialization runs first, then RenderTree is registered as the render
        /// delegate, so the whole dialog is written in one pass rather than through child controls.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            SetRenderMethodDelegate(RenderTree);
        }

        private void RenderTree(HtmlTextWriter output, Control container) {
            // This is turned on before any input or validation helper below is written, so those
            // helpers render with client-side validation enabled.
            Html.EnableClientValidation();

            // The whole script sits in a jQuery ready handler, so ko.applyBindings can reach
            // #mass-edit-dialog even though that div is written after the script. isFirstOpen
            // limits widget setup to one call, and reset clears only profileNames and
            // isClearGroup; onOpen sets the count.
            output.Write(@"<script type=""text/javascript"">
    $(function () {
        var modelToSend;
        var dialog = $('#mass-edit-dialog');
        var isFirstOpen = true;
        var viewModel = {
            selectedAppointmentsCount: ko.observable(0),
            profileNames: ko.observable(''),
            isClearGroup: ko.observable(false),

            reset: function () {
                this.profileNames('');
                this.isClearGroup(false);
            }
        }

        ko.applyBindings(viewModel, $('#mass-edit-dialog')[0]);

        window.massEditAppointments = function (model) {
            if ('");
            // The flag's text is compared in script with 'True', the string a true bool writes,
            // and in that case the clear_group checkbox is disabled on every open.
            output.Write(Model.DoNotAddAppointmentsToGroup);
            output.Write(@"' == 'True')
                $(""#clear_group"").attr(""disabled"", true);

            if (model.items.length < 1) {
                $.Calvanex.showWarning('");
            // This localized warning is written inside single quotes, and when model.items is
            // empty the function returns before the dialog opens.
            output.Write(I18N.Calvanex.Appointment.NoAppointmentSelected);
            // The caller's model is kept in modelToSend for onOpen and Save. On opens after the
            // first, the widgets are not rebuilt and the group view's items are emptied instead,
            // so an earlier group choice does not carry over.
            output.Write(@"');
                return;
            }
            modelToSend = model;
            if (isFirstOpen) {
                initMassEditControls();
                isFirstOpen = false;
            } else {
                var employeeGroupsView = $(""#scrolling-mass-groups-view"")[0];
                employeeGroupsView.items = [];
            }
            dialog.olimpdialog('open');
        }

        function initMassEditControls() {

            $('#mass-edit-group-name').combobox({
                source: function (request, response) {
                    $.post('");
            // The combobox source posts the typed term as filter and passes the response callback
            // straight through, so the server's reply is used as the suggestion list as it is.
            output.Write(Url.Action("GetGroups"));
            output.Write(@"', { filter: request.term }, response);
                }
            });

            $('#mass-edit-profile-names').multiselect({
                url: '");
            // The multiselect looks names up at LookupProfile and joins the picked names with '#'
            // in the input's value, which getProfileNames reads and Save sends as ProfileNames.
            output.Write(Url.Action("LookupProfile"));
            output.Write(@"',
                createOnEnter: false,
                separator: '#',
                additionValue: '");
            output.Write(I18N.Calvanex.Appointment.ClearProfiles);
            output.Write(@"'
            });
        }

        function getProfileNames() {
            return $('#mass-edit-profile-names').val();
        }

        $('#mass-edit-dialog').olimpdialog({
            autoOpen: false,
            width: 620,
            title: '");
            output.Write(I18N.Calvanex.Appointment.MassEditTitle);
            // onOpen copies the title into the header element, resets the view model and shows how
            // many selectedIds the caller passed. For example, three ids show 3, and a model
            // without selectedIds shows '-'. onClose fires a click on the back-container element
            // so its handler runs whenever the dialog closes.
            output.Write(@"',
            resizable: false,
            height: 500,
            modal: true,
            draggable: false,
            onOpen: function () {
                $('#calvanex-dialog-title-mass-edit-dialog').html(this.title);
                viewModel.reset();
                viewModel.selectedAppointmentsCount(modelToSend.selectedIds ? modelToSend.selectedIds.length : '-');
            },
            onClose: function () {
                $('#mass-edit-dialog div.back-container').click();
            },
            buttons: {
                '");
            output.Write(I18N.PlatformShared.Save);
            // Save takes the first selected group's id, or an empty string when none is selected.
            // It then builds a name/value array and adds one AppointmentIds entry per id, so
            // $.param repeats the key. For example, ids 5 and 9 give
            // AppointmentIds=5&AppointmentIds=9, which model binding can collect into a list.
            output.Write(@"': function () {
                    viewModel.profileNames(getProfileNames());

                    var employeeGroups = $(""#scrolling-mass-groups-view"")[0];
                    var groupSelected = employeeGroups.selected;

                    var groupId = """";
                    if (groupSelected.length > 0) {
                        groupId = groupSelected[0].id;
                    }

                    var data = [
                        { name: 'GroupId', value: groupId },
                        { name: 'ProfileNames', value: viewModel.profileNames() },
                        { name: 'isClearGroup', value: viewModel.isClearGroup() }
                    ];

                    if (modelToSend.selectedIds && modelToSend.selectedIds.length)
                        modelToSend.selectedIds.forEach(function (id) { data.push({ name: 'AppointmentIds', value: id }) });

                    $.post('");
            output.Write(Url.Action("MassEditAppointments"));
            // On status "success", the script reloads the appointments table and empties the
            // caller's selectedIds and selectedObj arrays. It also clears the profile multiselect,
            // closes the dialog and shows the message. On "info" with a message, showDialogInfo is
            // called if it is a function and the dialog stays open. Any other reply, or an empty
            // one, changes nothing.
            output.Write(@"', $.param(data), function (response) {
                        if (response) {
                            if (response.status === ""success"") {
                                var table = $('#appointments-table').data('viewModel');
                                table.reload();
                                modelToSend.model.selectedIds.removeAll();
                                modelToSend.model.selectedObj.removeAll();
                                $('#mass-edit-profile-names').multiselect('clear');
                                $('#mass-edit-dialog').olimpdialog('close');
                                $.Calvanex.showSuccess(response.message);
                            }
                            if (response.status === ""info"" && response.message) {
                                $.isFunction(showDialogInfo) && showDialogInfo(response.message);
                                return;
                            }
                        }
                    });
                },
                '");
            output.Write(I18N.PlatformShared.Cancel);
            // Cancel clears the profile multiselect as part of closing the dialog.
            output.Write(@"': function () {
                    $(this).olimpdialog('close', function () {
                        $('#mass-edit-profile-names').multiselect('clear');
                        $('#mass-edit-studyflow-ids').multiselect('clear');
                    }());
                }
            }
        });

        ");
            // This is called between the script's writes, so anything it writes lands inside the
            // ready handler. The button, dialog, tab and scrolling ids given here must match the
            // anchor, the group-tree tab and the two virtual scrolling lists in the markup below.
            ScrollingHelper.ScrollingTab(Html, new ScrollingTabOptions {
                ButtonLinkId = "scrolling-mass-groups-btn",
                PostUrl = "/Admin/GroupsTreeData/GetScrollGroupsAssignedToCurrentSystemUser",
                DialogId = "mass-edit-dialog",
                TabId = "group-tree-tab-mass-edit",
                ScrollingId = "scrolling-mass-groups",
                ScrollingViewId = "scrolling-mass-groups-view"
            });
            // The dialog div starts hidden and is shown only by olimpdialog. The back-container
            // inside the tab navigator is hidden with d-none.
            output.Write(@"
    });
</script>

<div id=""mass-edit-dialog"" class=""without-padding"" style=""display:none"">
    <div class=""tabs-navigator"">
        <div class=""back-container d-none"">
            <div class=""back-div icon icon-back icon-back-align""></div>
        </div>
        <div class=""tab-container"">
            <div id=""main-tab"" class=""tab main-tab"">
                <table class=""form-table"">
                    <tr class=""first"">
                        <th>");
            // This cell is bound to selectedAppointmentsCount, which onOpen fills.
            output.Write(I18N.Calvanex.Appointment.CountSelectedAppointments);
            output.Write(@":</th>
                        <td><span data-bind=""text: selectedAppointmentsCount""></span></td>
                    </tr>
                    <tr>
                        <th>");
            output.Write(I18N.Domain.Group.FriendlyName);
            output.Write(@"</th>
                        <td>
                            <div class=""twocolums"">
                                <a id=""scrolling-mass-groups-btn"" class=""action icon icon-pencil-active"" style=""font-size: inherit; cursor: pointer; margin-bottom: 5px;"">
                                    <span style=""margin-left: 20px; white-space: nowrap;"">");
            // This anchor's id is the ButtonLinkId passed to ScrollingTab above.
            output.Write(I18N.Calvanex.Appointment.GroupBtn);
            output.Write(@"</span>
                                </a>
                            </div>
                            <div class=""checkbox twocolums"">
                                ");
            // The id clear_group is the element the script disables. The underscore in data_bind
            // is written as a hyphen in the HTML attribute, and its checked binding keeps
            // isClearGroup in sync for the Save post.
            output.Write(Html.CheckBoxFor(m => m.isClearGroup, new { style = "width: 30%;", data_bind = "checked: isClearGroup", id = "clear_group" }));
            output.Write(Html.LabelFor(m => m.isClearGroup));
            output.Write(@"
                            </div>
                            <div class=""appointments-mass-edit-modal"">
                                ");
            // This view-only list is the scrolling-mass-groups-view element whose selected array
            // Save reads and whose items are emptied on reopen.
            ScrollingHelper.VirtualScrolling(Html, new ScrollingOptions {
                Id = "scrolling-mass-groups-view",
                ViewOnly = true,
                Locale = CultureInfo.CurrentUICulture.Name
            });
            output.Write(@"</div>
                        </td>
                    </tr>
                    <tr>
                        <th>");
            output.Write(I18N.Domain.Profile.Profiles);
            output.Write(@"</th>
                        <td>
                            <div class=""calvanex-validation-error"">");
            // This shows validation errors for ProfileNames.
            output.Write(Html.ValidationMessageFor(m => m.ProfileNames));
            output.Write(@"</div>
                            <div>
                                ");
            // initMassEditControls turns this text box into the profile multiselect by its id, and
            // the value binding ties it to profileNames.
            output.Write(Html.TextBoxFor(m => m.ProfileNames, new { id = "mass-edit-profile-names", data_bind = "value: profileNames" }));
            output.Write(@"
                            </div>
                        </td>
                    </tr>
                </table>
            </div>
            <div id=""group-tree-tab-mass-edit"" class=""tab not-main-tab"" style=""display: none"">
                <div class=""tab-view"">
                    <div class=""tab-content"">
                        <h1>");
            // This tab is hidden until the scrolling tab logic shows it. It hosts the searchable
            // group list.
            output.Write(I18N.Calvanex.Group.SelectGroup);
            output.Write(@"</h1>
                            ");
            // The searchable list has no checkboxes and a fixed height of 265.
            ScrollingHelper.VirtualScrolling(Html, new ScrollingOptions {
                Id = "scrolling-mass-groups",
                Search = true,
                Checkboxes = false,
                FixedHeight = true,
                Height = 265,
                Locale = CultureInfo.CurrentUICulture.Name
            });
            output.Write(@"</div>
                    <div class=""tab-footer"">
                        <div class=""tab-buttons"">
                            <button type=""button"" class=""calvanex-button confirm-button"" role=""button"" aria-disabled=""false"">
                                <span class=""calvanex-button-text"">");
            output.Write(I18N.Domain.Group.Select);
            output.Write(@"</span>
                            </button>
                            <button type=""button"" class=""calvanex-button cancel-button"" role=""button"" aria-disabled=""false"">
                                <span class=""calvanex-button-text"">");
            output.Write(I18N.Domain.Group.Cancel);
            output.Write(@"</span>
                            </button>
                        </div>
                    </div>
                </div>
            </div>
        </div>
    </div>
</div>
");
        }
    }
}
