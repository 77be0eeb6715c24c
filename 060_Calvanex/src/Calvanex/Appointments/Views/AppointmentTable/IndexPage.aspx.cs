/*
 * Renders the appointment table page into the Register master page's content area. The page holds
 * a settings form, a profiles dialog that embeds the ProfilesTable partial, and a table-checkboxes
 * element that shows the result. The profiles button opens the dialog, which clears the search and
 * reloads the profile table. Choose joins the checked ids into settings.profiles, and Apply posts
 * the settings to GetTableData and hands the reply to the element's tableData. Each rowChanged
 * event from that element posts the row to UpdateAppointment. The script depends on ids written by
 * the partial, so the partial must be rendered before it.
 */
namespace Calvanex.Appointments.Views.AppointmentTable {
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.Profile;
    using System.Web.SessionState;
    using System.Web.UI;
    using Calvanex.Core.Mvc;
    using Calvanex.UI.Helpers;
    using I18N = Calvanex.I18N;

    /// <summary>
    /// Конструктор таблицы расписания учебного центра
    /// </summary>
    public class IndexPage : CalvanexViewPage, IRequiresSessionState, IHttpHandler {
        /// <summary>
        /// Points the page at its .aspx template path for the page framework.
        /// </summary>
        public IndexPage() {
            AppRelativeVirtualPath = "~/Views/AppointmentTable/Index.aspx";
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

        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // The master page is set during framework initialization, before the content template
            // is added.
            MasterPageFile = "/Views/Shared/Register.master";
            InitializeCulture();
            // This name must match a content placeholder in the master page, or the content has
            // nowhere to go.
            AddContentTemplate("Calvanex_Register_Content", new CompiledTemplateBuilder(BuildContent));
            // Request collections are validated when accessed, so input that fails request
            // validation throws HttpRequestValidationException.
            Request.ValidateInput();
        }

        /// <summary>
        /// The content control writes its output through RenderContent instead of child controls.
        /// </summary>
        private void BuildContent(Control container) {
            container.SetRenderMethodDelegate(RenderContent);
        }

        /// <summary>
        /// The markup, the partial and the table initialization script are written before the page
        /// script, because the script looks those elements up.
        /// </summary>
        private void RenderContent(HtmlTextWriter output, Control container) {
            output.Write(@"
    <h1>");
            output.Write(I18N.Calvanex.Appointment.AppointmentTable);
            output.Write(@"</h1>
    
    <div class=""block"">
        <div id=""settings-block"">
            <table class=""form-table"" id=""appointment-table-settings"">
                <tr class=""first"">
                    <th>");
            output.Write(I18N.Calvanex.Appointment.Profiles);
            // The anchor opens the profiles dialog through the click handler in the script. The
            // hidden input only mirrors settings.profiles, the comma-joined id list.
            output.Write(@"</th>
                    <td>
                        <a id=""profiles-dialog-btn"" class=""action icon icon-pencil-active"" style=""font-size: inherit; cursor: pointer; margin-bottom: 5px;"">
                            <span style=""margin-left: 20px; white-space: nowrap;"">");
            output.Write(I18N.Calvanex.Appointment.ProfilesChoose);
            output.Write(@"</span>
                        </a>
                        
                        <input type=""hidden"" data-bind=""value: settings.profiles""/>
                    </td>
                </tr>
                <tr data-bind=""visible: profileCounterShow"">
                    <th>");
            // This row is shown only after Choose has picked at least one profile, and it then
            // shows how many were picked.
            output.Write(I18N.Calvanex.Appointment.ProfileCountTitle);
            output.Write(@"</th>
                    <td>
                        <span data-bind=""text: profileCount""></span>
                    </td>
                </tr>
                <tr>
                    <th style=""white-space: normal; width: 200px;"">");
            // The checkbox is bound to settings.useAlternativeName, which applyFilter posts
            // together with the profiles.
            output.Write(I18N.Calvanex.Appointment.ProfileAltrenativeNameTitle);
            output.Write(@"</th>
                    <td class=""checkbox"">
                        <input type=""checkbox"" name=""alternativeName"" data-bind=""checked: settings.useAlternativeName"" />
                    </td>
                </tr>
                
                <tr class=""last"">
                    <td colspan=""2"">
                        <button type=""button"" data-bind=""click: applyFilter"">");
            // These buttons sit inside appointment-table-settings, so they call the settings
            // model's applyFilter and clearFilter, not the identically named functions of the
            // profile search model.
            output.Write(I18N.Calvanex.Appointment.ApplyBtn);
            output.Write(@"</button>
                        <button type=""button"" data-bind=""click: clearFilter"">");
            output.Write(I18N.Calvanex.Appointment.Clear);
            output.Write(@"</button>
                    </td>
                </tr>
            </table>
        </div>
    </div>
    
    <table-checkboxes id=""profiles-appoinments-table""></table-checkboxes>

    <div id=""profiles-dialog"">
       ");
            // The partial holds the search form and the profiles table that the dialog uses.
            Html.RenderPartial("ProfilesTable");
            output.Write(@"</div>
    
    ");
            // The partial builds its table with deferred initialization script rendering, and that
            // script is written here. It comes before the page script, which reads the table's
            // viewModel data.
            TableHelpers.TableInitializationScript(Html, "profiles-table");
            output.Write(@"<script type=""text/javascript"">
        $(function () {
            $('#settings-block').collapsibleBlock({ headerText: """);
            output.Write(I18N.Calvanex.Appointment.AppointmentTableSettings);
            // The settings block starts expanded and the profile search block starts collapsed.
            output.Write(@""", initialyExpanded: true });
            $(""#settings-block button, #profiles-table-block button"").olimpbutton();

            $('#profiles-table-block').collapsibleBlock({ headerText: """);
            output.Write(I18N.Calvanex.Appointment.SearchSettingsTitle);
            output.Write(@""", initialyExpanded: false });

            $('#profiles-tags-list').multiselect({
                createOnEnter: false,
                separator: ""#**#"",
                url: '");
            // The tag multiselect joins tags with "#**#", and applyFilter reads them back as text.
            output.Write(Url.Action("LookupProfileTags"));
            output.Write(@"'
            });
            // table
            var table = $('#profiles-table').data('viewModel');
            table.setUrl('");
            output.Write(Url.Action("GetProfiles"));
            // applyFilter copies the tag text into ProfileTags, maps searchData to a plain object
            // and requests data with updateCachedTableData set. clearFilter empties both fields
            // and the multiselect, then requests data without that flag. The model is bound to the
            // partial's form.
            output.Write(@"');

            var profileTableModel = {
                searchData: {
                    ProfileName: ko.observable(''),
                    ProfileTags: ko.observable('')
                },
                applyFilter: function () {
                    this.searchData.ProfileTags($('#profiles-tags-list').data('ui-multiselect').getInputValueAsText());
                    var data = ko.mapping.toJS(this.searchData);
                    data.updateCachedTableData = true;
                    table.requestData(data);
                },
                clearFilter: function() {
                    this.searchData.ProfileName('');
                    this.searchData.ProfileTags('');
                    $('#profiles-tags-list').data('ui-multiselect').clear();

                    var data = ko.mapping.toJS(this.searchData);
                    table.requestData(data);
                }
            };

            ko.applyBindings(profileTableModel, $('#profiles-table-form')[0]);

            var appoitmentTableSettingsModel = {
                profileCounterShow: ko.observable(false),
                profileCount:  ko.observable(''),
                settings: {
                    profiles: ko.observable(''),
                    useAlternativeName: ko.observable(false)
                },
                applyFilter: function() {
                    var data = ko.mapping.toJS(this.settings);

                    if (data.profiles.length > 0) {
                        $.post('");
            output.Write(Url.Action("GetTableData"));
            // Nothing is posted while profiles is empty. For example, "4,7" is posted with the
            // alternative-name flag. A reply that is not empty replaces the element's tableData,
            // and clearFilter resets the inputs but leaves the shown data in place.
            output.Write(@"', data, function (res) {
                            var appointmentsTable = $(""#profiles-appoinments-table"")[0];
                            if (res) {
                                appointmentsTable.tableData = res;
                            }
                        });
                    }
                },
                clearFilter: function() {
                    this.profileCounterShow(false);
                    this.settings.profiles(''),
                    this.settings.useAlternativeName(false);
                }
            }

            ko.applyBindings(appoitmentTableSettingsModel, $('#appointment-table-settings')[0]);

            //modal dialog
            $('#profiles-dialog').olimpdialog({
                autoOpen: false,
                width: 610,
                title: '");
            output.Write(I18N.Calvanex.Appointment.ProfilesChoose);
            output.Write(@"',
                resizable: false,
                modal: true,
                buttons: {
                    '");
            output.Write(I18N.Calvanex.Shared.ChooseBtn);
            // Choose reads the checked ids from the profiles table. For example, [4,7] shows the
            // counter with 2 and sets profiles to "4,7", while no ids hide the counter and set
            // profiles to ''.
            output.Write(@"': function() {
                        var selectedIds = table.selectedIds();

                        if (selectedIds.length > 0) {
                            appoitmentTableSettingsModel.profileCounterShow(true);
                            appoitmentTableSettingsModel.profileCount(selectedIds.length);
                        } else {
                            appoitmentTableSettingsModel.profileCounterShow(false);
                        }

                        var profileIds = selectedIds.join(',');
                        appoitmentTableSettingsModel.settings.profiles(profileIds);

                        $(this).olimpdialog('close');
                    },
                    '");
            output.Write(I18N.Calvanex.Shared.CancelBtn);
            // On each open the name and tag search are cleared and data is requested with no
            // filter. The dialog is then centred on the window once the table has loaded.
            output.Write(@"': function() {
                        $(this).olimpdialog('close');
                    }
                },
                onOpen: function (event) {
                    profileTableModel.searchData.ProfileName('');
                    $('#profiles-tags-list').data('ui-multiselect').clear();

                    table.requestData({});
                    table.load(() => {
                        var dialog = event.uiDialog[0];
                        $(dialog).position({ my: ""center center"", at: ""center center"", of: window });
                    });
                }
            });

            $('#profiles-dialog-btn').click(function () {
                $('#profiles-dialog').olimpdialog('open');
            });
            
            // appoitment table
            var checkboxTable = $('#profiles-appoinments-table')[0];
            checkboxTable.addEventListener('rowChanged', function(e) {
                var data = {
                    appointmentId: e.detail.row.appointmentId,
                    columns: e.detail.columns.join('#'), 
                    profiles: e.detail.row.profiles.join('#')
            };

                $.post('");
            output.Write(Url.Action("UpdateAppointment"));
            // The row's columns and profiles are each joined with '#', so ['A','B'] becomes "A#B".
            // The reply is only logged.
            output.Write(@"', data, function (res) {
                    console.log(res);
                });
            });
        });
    </script>

    ");
            // Extension resources for these two paths are written at the end of the content, the
            // css path first.
            PlatformExtensions.RenderExtensions(Platform, "/table-checkboxes/css");
            PlatformExtensions.RenderExtensions(Platform, "/table-checkboxes");
        }
    }
}
