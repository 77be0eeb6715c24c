/*
 * Builds and renders an ASP.NET page that fills two content placeholders of a shared master page:
 * a small CSS block and a large content area. The content area holds a settings form, hidden group
 * and appointment picker trees, a profiles picker dialog, a `table-checkboxes` matrix and
 * download/upload buttons, all wired together by one inline jQuery/Knockout script. On the server
 * side the constructor records file dependencies once per type, and FrameworkInitialize builds the
 * control tree. The content template only installs a render delegate, so the markup and script are
 * written later, when the page renders, by __Render__bctrl_3. In the browser, the chosen profile,
 * group and appointment ids are held as comma-joined strings in one Knockout model, and that model
 * drives every request to the table endpoints.
 */
#pragma warning disable 1591

namespace Calvanex.Monitoring.Views.AppointmentTable {
    
    
    /// <summary>
    ///IndexPage 的代码隐藏类
    ///</summary>
    public class IndexPage : Calvanex.Core.Mvc.CalvanexViewPage, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static flag shared by every instance of the page, so the dependency list in the
        /// constructor is built only by the first instance constructed; it starts false and is only
        /// ever set to true.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Handed unchanged to SetStringResourcePointer with offset 0 on each FrameworkInitialize
        /// call; the shown code never assigns it.
        /// </summary>
        private static object __stringResource;
        
        /// <summary>
        /// Wrapped dependency list built once in the constructor and added to every instance in
        /// FrameworkInitialize, so it must already be set before the first FrameworkInitialize
        /// call, which the constructor ensures.
        /// </summary>
        private static object __fileDependencies;
        
        /// <summary>
        /// Static backing store for AutoHandlers, so a value set through one instance is seen by
        /// all instances.
        /// </summary>
        private static int __autoHandlers;
        
        /// <summary>
        /// Sets the app-relative path on every instance, but fills the static dependency list only
        /// when __initialized is still false. The two entries are the master page and this view,
        /// the files whose changes the page tracks.
        /// </summary>
        public IndexPage() {
            this.AppRelativeVirtualPath = "~/Views/AppointmentTable/Index.aspx";
            if ((global::Calvanex.Monitoring.Views.AppointmentTable.IndexPage.__initialized == false)) {
                string[] dependencies;
                dependencies = new string[2];
                // Uses the same root-relative path that __BuildControlTree assigns to
                // MasterPageFile; the view path beside it is written app-relative with "~".
                dependencies[0] = "/Views/Shared/Monitoring.master";
                dependencies[1] = "~/Views/AppointmentTable/Index.aspx";
                // The flag is raised only after the list is stored, so a constructor that throws
                // in GetWrappedFileDependencies leaves the flag false and the next instance tries
                // again.
                global::Calvanex.Monitoring.Views.AppointmentTable.IndexPage.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::Calvanex.Monitoring.Views.AppointmentTable.IndexPage.__initialized = true;
            }
        }

        /// <summary>
        /// Reads and writes the static __autoHandlers field rather than per-instance state.
        /// </summary>
        [System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                return global::Calvanex.Monitoring.Views.AppointmentTable.IndexPage.__autoHandlers;
            }
            set {
                global::Calvanex.Monitoring.Views.AppointmentTable.IndexPage.__autoHandlers = value;
            }
        }
        
        /// <summary>
        /// Reads the HttpApplication through the current Context on each access, so it is only
        /// meaningful while a request is being processed.
        /// </summary>
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        /// Casts the context profile to DefaultProfile on each access; a configured profile of
        /// another type makes the cast throw InvalidCastException.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Order matters here: MasterPageFile is set before any content template is added, and
        /// InitializeCulture runs before the templates that later read
        /// CultureInfo.CurrentUICulture. Each template is registered under the name of a master
        /// page content placeholder.
        /// </summary>
        private void __BuildControlTree(global::Calvanex.Monitoring.Views.AppointmentTable.IndexPage __ctrl) {
            this.MasterPageFile = "/Views/Shared/Monitoring.master";
            this.InitializeCulture();
            // The CSS template builds its literal at once through __BuildControl__bctrl_2, unlike
            // the content template, which defers its output to a render delegate.
            this.AddContentTemplate("Calvanex_Monitoring_Css", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_2)));
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            // Whitespace between the two content sections becomes a literal child of the page
            // itself.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            // The main content is registered under a second placeholder name; its builder only
            // installs __Render__bctrl_3 as the render method.
            this.AddContentTemplate("Calvanex_Monitoring_Content", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_3)));
        }

        /// <summary>
        /// Adds one static style block. `.hide-elements` keeps the two modal picker trees out of
        /// view until a filter button removes that class. `.table-div` forces auto height. The
        /// matrix table keeps separate borders.
        /// </summary>
        private void __BuildControl__bctrl_2(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    <style>\n        .hide-elements {\n            display: none;\n        }\n\n        .table-div {\n            height: auto !important;\n        }\n\n        #profiles-appoinments-table table{\n            border-collapse: separate;\n        }\n    </style>\n"));
        }
        
        /// <summary>
        /// Writes the content section in a fixed order: the hidden upload dialog, the heading, the
        /// settings form, two view-only trees, the matrix element, two hidden modal trees, the
        /// profiles dialog, the buttons and the inline script, then the matrix extension assets.
        /// The inline script looks up many of these element ids, so renaming an id in the markup or
        /// in the options objects requires the same change in the script text. parameterContainer
        /// is not read.
        /// </summary>
        private void __Render__bctrl_3(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            __output.Write("\n    <div id=\"upload-dialog\" style=\"display: none\">\n        ");
            // The upload form partial gets a fresh, empty view model. The script later turns this
            // hidden div into a modal and expects the partial to supply the ids
            // `upload-appointment-table-from`, `alternative-name-modal` and
            // `appointment-table-file`.
            System.Web.Mvc.Html.RenderPartialExtensions.RenderPartial(((System.Web.Mvc.HtmlHelper)(((System.Web.Mvc.HtmlHelper<object>)(this.Html)))), "FromFile", new Calvanex.Monitoring.ViewModels.AppointmentTableUploadFileViewModel());
            __output.Write("</div>\n\n    <h1>");
            __output.Write(Calvanex.I18N.Calvanex.Appointment.AppointmentTable);
            __output.Write("</h1>\n    \n    <div class=\"block\">\n        <div id=\"settings-block\">\n            <table class=\"form-table\" id=\"appointment-table-settings\"> \n                <tr class=\"first\">\n                    <th>");
            __output.Write(Calvanex.I18N.Calvanex.Appointment.Profiles);
            __output.Write("</th>\n                    <td style=\"width: 130px\">\n                        <a id=\"profiles-dialog-btn\" class=\"action icon icon-pencil-active\" style=\"font-size: inherit; cursor: pointer; margin-bottom: 5px;\">\n                            <span style=\"margin-left: 20px; white-space: nowrap;\">");
            __output.Write(Calvanex.I18N.Calvanex.Appointment.ProfilesChoose);
            // The localized title is placed inside a single-quoted JavaScript string within the
            // Knockout text binding, so the span shows, for example, "(Title 2)" once profileCount
            // becomes 2.
            __output.Write("</span>\n                        </a>\n                        \n                        <input type=\"hidden\" data-bind=\"value: settings.ProfileIds\"/>\n                    </td>\n                    <td>\n                        <span data-bind=\"text: \'(\' + \'");
            __output.Write(Calvanex.I18N.Calvanex.Appointment.ProfileCountTitle);
            __output.Write(" \' + profileCount() + \')\'\"></span>\n                    </td>\n                </tr>\n                <tr>\n                    <th style=\"white-space: normal; width: 200px;\">");
            __output.Write(Calvanex.I18N.Calvanex.Appointment.ProfileAltrenativeNameTitle);
            __output.Write("</th>\n                    <td class=\"checkbox\">\n                        <input type=\"checkbox\" name=\"alternativeName\" data-bind=\"checked: settings.useAlternativeName\" />\n                    </td>\n                </tr>\n                <tr>\n                    <th>");
            __output.Write(Calvanex.I18N.Calvanex.Appointment.Groups);
            __output.Write("</th>\n                    <td colspan=\"2\">\n                        <input type=\"hidden\" name=\"GroupIds\" data-bind=\"value: settings.groupIds\"/>\n                        ");
            // View-only tree that displays the groups already chosen. Its Id is the element that
            // the groups modal's Choose button fills from the picker's branches and reads
            // `selected` from. ButtonLinkId names the link the script binds to open the groups
            // modal.
            System.Web.Mvc.HtmlHelper<dynamic> groupsFilterViewHtml = ((System.Web.Mvc.HtmlHelper<dynamic>)(this.Html));
            Calvanex.UI.LearningCenter.Helpers.ScrollingOptions __tmp_object_0 = new Calvanex.UI.LearningCenter.Helpers.ScrollingOptions();
            __tmp_object_0.Id = "scrolling-groups-filter-view";
            __tmp_object_0.ScrollingContainerId = "scrolling-groups-filter-view-container";
            __tmp_object_0.ButtonLinkId = "scrolling-groups-filter-btn";
            __tmp_object_0.ButtonLinkTitle = Calvanex.I18N.Domain.Group.TitleTreeDialog;
            // The two view trees are 800 wide and read-only, while the modal pickers below use
            // Search, Buttons and Height 500 instead.
            __tmp_object_0.Width = 800;
            __tmp_object_0.ViewOnly = true;
            // Passes the UI culture name, such as "en-US", so the tree widget is localized like
            // the rest of the page.
            __tmp_object_0.Locale = System.Globalization.CultureInfo.CurrentUICulture.Name;
            Calvanex.UI.LearningCenter.Helpers.ScrollingHelper.VirtualScrolling<dynamic>(groupsFilterViewHtml, __tmp_object_0);
            __output.Write("</td>\n                </tr>\n                <tr>\n                    <th>");
            __output.Write(Calvanex.I18N.Calvanex.Appointment.Appointments);
            __output.Write("</th>\n                    <td colspan=\"2\">\n                        <input type=\"hidden\" name=\"appointmentIds\" data-bind=\"value: settings.appointmentIds\"/>\n                        ");
            // Same pattern for appointments: a read-only display tree whose items are replaced by
            // the appointment modal's Choose button and by the upload success handler.
            System.Web.Mvc.HtmlHelper<dynamic> appointmentFilterViewHtml = ((System.Web.Mvc.HtmlHelper<dynamic>)(this.Html));
            Calvanex.UI.LearningCenter.Helpers.ScrollingOptions __tmp_object_1 = new Calvanex.UI.LearningCenter.Helpers.ScrollingOptions();
            __tmp_object_1.Id = "scrolling-appointment-filter-view";
            __tmp_object_1.ScrollingContainerId = "scrolling-appointment-filter-view-container";
            __tmp_object_1.ButtonLinkId = "scrolling-appointment-filter-btn";
            __tmp_object_1.ButtonLinkTitle = Calvanex.I18N.Calvanex.Appointment.TitleTreeDialog;
            __tmp_object_1.Width = 800;
            __tmp_object_1.ViewOnly = true;
            __tmp_object_1.Locale = System.Globalization.CultureInfo.CurrentUICulture.Name;
            Calvanex.UI.LearningCenter.Helpers.ScrollingHelper.VirtualScrolling<dynamic>(appointmentFilterViewHtml, __tmp_object_1);
            __output.Write("</td>\n                </tr>\n                <tr>\n                    <th style=\"white-space: normal; width: 200px;\">");
            __output.Write(Calvanex.I18N.Calvanex.Appointment.CanEdit);
            __output.Write("</th>\n                    <td class=\"checkbox\">\n                        <input type=\"checkbox\" name=\"canEdit\" data-bind=\"checked: canEdit, click: toggleEdit\" />\n                    </td>\n                </tr>\n                <tr class=\"last\">\n                    <td colspan=\"2\">\n                        <button type=\"button\" data-bind=\"click: applyFilter\">");
            __output.Write(Calvanex.I18N.Calvanex.Appointment.ApplyBtn);
            __output.Write("</button>\n                        <button type=\"button\" data-bind=\"click: clearFilter\">");
            __output.Write(Calvanex.I18N.Calvanex.Appointment.Clear);
            // The matrix is a custom element that starts hidden; the script shows it only when
            // table data arrives and sets its tableData, readOnly and clearTable properties
            // directly.
            __output.Write("</button>\n                    </td>\n                </tr>\n            </table>\n        </div>\n\n        <table-checkboxes id=\"profiles-appoinments-table\" locale=");
            // Written without quotes as the attribute value, so it depends on culture names not
            // containing spaces.
            __output.Write(System.Globalization.CultureInfo.CurrentUICulture.Name);
            __output.Write(" style=\"display: none;\"></table-checkboxes>\n    \n        <div class=\"hide-elements\">\n            ");
            // Searchable picker with buttons, shown inside the groups modal. Its `.hide-elements`
            // wrapper stays hidden until either filter button removes that class from every
            // wrapper at once.
            System.Web.Mvc.HtmlHelper<dynamic> groupsFilterHtml = ((System.Web.Mvc.HtmlHelper<dynamic>)(this.Html));
            Calvanex.UI.LearningCenter.Helpers.ScrollingOptions __tmp_object_2 = new Calvanex.UI.LearningCenter.Helpers.ScrollingOptions();
            __tmp_object_2.Id = "scrolling-groups-filter";
            __tmp_object_2.ScrollingContainerId = "scrolling-groups-filter-modal";
            __tmp_object_2.Search = true;
            __tmp_object_2.Buttons = true;
            __tmp_object_2.Height = 500;
            __tmp_object_2.Locale = System.Globalization.CultureInfo.CurrentUICulture.Name;
            Calvanex.UI.LearningCenter.Helpers.ScrollingHelper.VirtualScrolling<dynamic>(groupsFilterHtml, __tmp_object_2);
            __output.Write("</div>\n    \n        <div class=\"hide-elements\">\n            ");
            // Appointment picker for the appointment modal. Its selected ids carry a two-character
            // prefix that the Choose handler strips off.
            System.Web.Mvc.HtmlHelper<dynamic> appointmentFilterHtml = ((System.Web.Mvc.HtmlHelper<dynamic>)(this.Html));
            Calvanex.UI.LearningCenter.Helpers.ScrollingOptions __tmp_object_3 = new Calvanex.UI.LearningCenter.Helpers.ScrollingOptions();
            __tmp_object_3.Id = "scrolling-appointment-filter";
            __tmp_object_3.ScrollingContainerId = "scrolling-appointment-filter-modal";
            __tmp_object_3.Search = true;
            __tmp_object_3.Buttons = true;
            __tmp_object_3.Height = 500;
            __tmp_object_3.Locale = System.Globalization.CultureInfo.CurrentUICulture.Name;
            Calvanex.UI.LearningCenter.Helpers.ScrollingHelper.VirtualScrolling<dynamic>(appointmentFilterHtml, __tmp_object_3);
            __output.Write("</div>\n\n        <div id=\"profiles-dialog\">\n           ");
            // The profiles partial supplies `#profiles-table`, `#profiles-tags-list`,
            // `#profiles-table-form` and `#profiles-table-block`, which the script binds later.
            System.Web.Mvc.Html.RenderPartialExtensions.RenderPartial(((System.Web.Mvc.HtmlHelper)(((System.Web.Mvc.HtmlHelper<object>)(this.Html)))), "ProfilesTable");
            __output.Write("</div>\n    \n        ");
            // Emitted after the partial that contains `profiles-table`. The inline script below
            // reads that element's `viewModel` data and calls setUrl on it, so the table must be
            // initialized by the time the ready handler runs.
            Calvanex.UI.Helpers.TableHelpers.TableInitializationScript(((System.Web.Mvc.HtmlHelper)(((System.Web.Mvc.HtmlHelper<object>)(this.Html)))), "profiles-table");
            __output.Write("<div class=\"table\">\n            <div class=\"buttons\">\n                <button type=\"button\" id=\"download-button\">");
            __output.Write(Calvanex.I18N.Calvanex.Appointment.DownloadMatrix);
            __output.Write("</button>\n                <button type=\"button\" id=\"upload-button\">");
            __output.Write(Calvanex.I18N.Calvanex.Appointment.UploadMatrix);
            // Everything below runs in a jQuery ready handler. Localized headers are inserted into
            // double-quoted JavaScript strings, and the settings block starts expanded while the
            // search block starts collapsed.
            __output.Write("</button>\n            </div>\n        </div>\n    </div>\n\n    <script type=\"text/javascript\">\n        $(function () {\n            $(\'#settings-block\').collapsibleBlock({ headerText: \"");
            __output.Write(Calvanex.I18N.Calvanex.Appointment.AppointmentTableSettings);
            __output.Write("\", initialyExpanded: true });\n            $(\"#settings-block button, #profiles-table-block button\").olimpbutton();\n\n            $(\'#profiles-table-block\').collapsibleBlock({ headerText: \"");
            __output.Write(Calvanex.I18N.Calvanex.Appointment.SearchSettingsTitle);
            // The tag multiselect joins values with "#**#" and looks up tags from the
            // LookupProfileTags action of the current controller.
            __output.Write("\", initialyExpanded: false });\n\n            $(\'#profiles-tags-list\').multiselect({\n                createOnEnter: false,\n                separator: \"#**#\",\n                url: \'");
            __output.Write(this.Url.Action("LookupProfileTags"));
            __output.Write("\'\n            });\n\n            // table\n            var table = $(\'#profiles-table\').data(\'viewModel\');\n            table.setUrl(\'");
            // The shared `table` variable is the profiles table's view model. Both Knockout models
            // and the profiles dialog read and restore its selectedIds.
            __output.Write(this.Url.Action("GetProfiles"));
            // profileTableModel.applyFilter copies selectedIds before requestData and restores the
            // copy afterwards, so refiltering keeps the chosen profiles; only applyFilter sets
            // updateCachedTableData. In appoitmentTableModel, settings hold comma-joined id
            // strings. toggleEdit returns true so Knockout lets the checkbox change its checked
            // state, and it flips the matrix's readOnly from canEdit.
            __output.Write("\');\n\n            var profileTableModel = {\n                searchData: {\n                    ProfileName: ko.observable(\'\'),\n                    ProfileTags: ko.observable(\'\'),\n                    isSavedProfiles: ko.observable(false)\n                },\n                applyFilter: function () {\n                    this.searchData.ProfileTags($(\'#profiles-tags-list\').data(\'ui-multiselect\').getInputValueAsText());\n                    var data = ko.mapping.toJS(this.searchData);\n                    var selected = table.selectedIds().slice(0);\n                    data.updateCachedTableData = true;\n                    table.requestData(data);\n                    table.selectedIds(selected);\n                },\n                clearFilter: function() {\n                    this.searchData.ProfileName(\'\');\n                    this.searchData.ProfileTags(\'\');\n                    $(\'#profiles-tags-list\').data(\'ui-multiselect\').clear();\n                    var data = ko.mapping.toJS(this.searchData);\n                    var selected = table.selectedIds().slice(0);\n                    table.requestData(data);\n                    table.selectedIds(selected);\n                }\n            };\n\n            ko.applyBindings(profileTableModel, $(\'#profiles-table-form\')[0]);\n\n            var appoitmentTableModel = {\n                canEdit: ko.observable(false),\n                profileCount:  ko.observable(\'0\'),\n                settings: {\n                    profiles: ko.observable(\'\'),\n                    useAlternativeName: ko.observable(false),\n                    groupIds: ko.observable(\'\'),\n                    appointmentIds: ko.observable(\'\')\n                },\n                toggleEdit: function () {\n                    var appointmentsTable = $(\"#profiles-appoinments-table\")[0];\n                    appointmentsTable.readOnly = !this.canEdit();\n                    return true;\n                },\n                applyFilter: function() {\n                    var data = ko.mapping.toJS(this.settings);\n                    var appointmentsTable = $(\"#profiles-appoinments-table\")[0];\n                    var canEdit = this.canEdit();\n\n                    if (data.profiles.length > 0) {\n                        $.post(\'");
            // The matrix request is sent only when settings.profiles is non-empty, for example
            // "3,8". With an empty string the matrix is cleared and made read-only, and no request
            // is sent.
            __output.Write(this.Url.Action("GetTableData"));
            // After posting, applyFilter clicks the first collapsible header under #main to fold
            // the settings away. clearFilter resets every observable, empties all four trees,
            // clears and locks the matrix, reloads the profiles table unfiltered and drops the
            // saved-profiles flag. download counts profiles by splitting on commas, so "3,8,12"
            // gives profilesCount 3, and then navigates the window to the current URL plus
            // "/Generate?" with the settings as query parameters.
            __output.Write("\', data, function (res) {\n                            if (res) {\n                                $(\'#profiles-appoinments-table\').show();\n                                appointmentsTable.tableData = res;\n                                appointmentsTable.readOnly = !canEdit;\n                            }\n                        });\n\n                        $(\'#main .collapsible-block-header\')[0].click();\n                    } else {\n                        appointmentsTable.clearTable = true;\n                        appointmentsTable.readOnly = true;\n                    }\n                },\n                clearFilter: function () {\n                    this.canEdit(false);\n                    this.profileCount(\'0\');\n                    this.settings.profiles(\'\');\n                    this.settings.useAlternativeName(false);\n                    this.settings.groupIds(\'\');\n                    this.settings.appointmentIds(\'\');\n\n                    var groupsFilter = $(\'#scrolling-groups-filter\')[0];\n                    groupsFilter.items = [];\n\n                    var groupsFilterView = $(\'#scrolling-groups-filter-view\')[0];\n                    groupsFilterView.items = [];\n\n                    var appointmentsFilter = $(\'#scrolling-appointment-filter\')[0];\n                    appointmentsFilter.items = [];\n\n                    var appointmentsFilterView = $(\'#scrolling-appointment-filter-view\')[0];\n                    appointmentsFilterView.items = [];\n\n                    var appointmentsTable = $(\"#profiles-appoinments-table\")[0];\n                    appointmentsTable.clearTable = true;\n                    appointmentsTable.readOnly = true;\n\n                    table.requestData({});\n                    profileTableModel.searchData.isSavedProfiles(false);\n\n                    $(\'#profiles-appoinments-table\').hide();\n                },\n                download: function () {\n                    var data = ko.mapping.toJS(this.settings);\n                    data.profilesCount = data.profiles.split(\',\').length;\n                    data.IsForGenerate = true;\n\n                    var href = location.href + \'/Generate?\' + $.param(data);\n\n                    location.href = href;\n                },\n                createUploadDialog: function () {\n                    var dialog = $(\'#upload-dialog\');\n                    var self = this;\n                    dialog.olimpdialog({\n                        onClose: function (event) {\n                            dialog.find(\'#alternative-name-modal\')[0].checked = false;\n                            dialog.find(\'#appointment-table-file\').val(\'\');\n                            $(\'#upload-modal-button\').prop(\"disabled\", false).removeClass(\'ui-state-disabled\');\n                        },\n                        title: \'");
            __output.Write(Calvanex.I18N.Calvanex.Appointment.UploadMatrix);
            __output.Write("\',\n                        autoOpen: false,\n                        draggable: false,\n                        resizable: false,\n                        modal: true,\n                        width: 600,\n                        buttons: {\n                            \'");
            __output.Write(Calvanex.I18N.Calvanex.Group.UploadFileTitle);
            __output.Write("\': {\n                                text: \'");
            __output.Write(Calvanex.I18N.Calvanex.Group.UploadFileTitle);
            // The upload form must pass validation first, and the button is disabled while the
            // upload runs. The FormData is sent with contentType and processData set to false so
            // jQuery leaves the multipart body to the browser; the relative URL resolves against
            // the current page. On success, empty pieces are filtered out before counting, so
            // "4,,9" counts as 2. The ids are parsed to integers for the profiles table, the
            // appointment view tree is refilled from a second request, and the returned TableData
            // is shown in the matrix.
            __output.Write("\',\n                                id: \'upload-modal-button\',\n                                click: function () {\n                                    if (!$(\'#upload-appointment-table-from\').valid())\n                                        return;\n\n                                    $(\'#upload-modal-button\').prop(\"disabled\", true).addClass(\'ui-state-disabled\');\n\n                                    var dialog = $(this);\n                                    var data = new FormData();\n                                    data.append(\'UseAlternativeName\', dialog.find(\'#alternative-name-modal\')[0].checked);\n                                    data.append(\'File\', dialog.find(\'#appointment-table-file\').prop(\'files\')[0]);\n\n                                    jQuery.ajax({\n                                        url: \'AppointmentTable/Upload\',\n                                        data: data,\n                                        cache: false,\n                                        contentType: false,\n                                        processData: false,\n                                        method: \'POST\',\n                                        type: \'POST\',\n                                        success: function (response) {\n                                            if (response) {\n                                                self.settings.profiles(response.Profiles);\n                                                self.settings.appointmentIds(response.Appointments);\n                                                self.profileCount(response.Profiles.split(\',\').filter(e => e).length);\n\n                                                $(\'#profiles-table\').data(\'viewModel\').selectedIds(response.Profiles.split(\',\').map(function (item) { return parseInt(item, 10); }));\n\n                                                if (self.profileCount() > 0) {\n                                                    profileTableModel.searchData.isSavedProfiles(true);\n                                                }\n\n                                                $.post(\'/Admin/GroupsTreeData/GetScrollGroupsAssignedToCurrentSystemUserWithAppointmentsForFilter\', { ids: response.Appointments }, function (json) {\n                                                    if (json.length > 0) {\n                                                        var appointmentFilterView = $(\"#scrolling-appointment-filter-view\")[0];\n\n                                                        appointmentFilterView.items = json;\n                                                    }\n                                                });\n\n                                                var appointmentsTable = $(\"#profiles-appoinments-table\")[0];\n                                                $(\'#profiles-appoinments-table\').show();\n                                                appointmentsTable.tableData = response.TableData;\n                                            }\n\n                                            $(\'#upload-modal-button\').prop(\"disabled\", false).removeClass(\'ui-state-disabled\');\n                                            dialog.data(\'in-progress\', false);\n                                            dialog.olimpdialog(\'close\');\n\n                                            dialog.find(\'#alternative-name-modal\')[0].checked = false;\n                                            dialog.find(\'#appointment-table-file\').val(\'\');\n                                        }\n                                    });\n                                }\n                            },\n                            \'");
            __output.Write(Calvanex.I18N.Calvanex.Group.UploadCancleTitle);
            // createUploadDialog builds the dialog again on every upload click and then opens it,
            // and its onClose handler clears the checkbox and the file input. The Knockout model
            // is bound only to the settings table, so the buttons outside it are wired with plain
            // click handlers.
            __output.Write("\': function () {\n                                $(this).olimpdialog(\'close\');\n                            }\n                        }\n                    });\n\n                    dialog.olimpdialog(\'open\');\n                }\n            }\n\n            $(\'#download-button\').olimpbutton().click(function () { appoitmentTableModel.download(); });\n            $(\'#upload-button\').olimpbutton().click(function () { appoitmentTableModel.createUploadDialog(); });\n\n            ko.applyBindings(appoitmentTableModel, $(\'#appointment-table-settings\')[0]);\n\n            //modal dialog\n            $(\'#profiles-dialog\').olimpdialog({\n                autoOpen: false,\n                width: 610,\n                height: 650,\n                minHeight: 650,\n                title: \'");
            __output.Write(Calvanex.I18N.Calvanex.Appointment.ProfilesChoose);
            __output.Write("\',\n                resizable: false,\n                modal: true,\n                buttons: {\n                    \'");
            __output.Write(Calvanex.I18N.Calvanex.Shared.ChooseBtn);
            // Choose joins the table's selected ids with commas, so [3, 8] becomes "3,8" and
            // profileCount 2. Only a non-empty choice sets isSavedProfiles, which the next onOpen
            // uses to keep the selection.
            __output.Write("\': function() {\n                        var selectedIds = table.selectedIds();\n\n                        if (selectedIds.length > 0) {\n                            profileTableModel.searchData.isSavedProfiles(true);\n                        }\n\n                        appoitmentTableModel.profileCount(selectedIds.length);\n\n                        var profileIds = selectedIds.join(\',\');\n                        appoitmentTableModel.settings.profiles(profileIds);\n\n                        $(this).olimpdialog(\'close\');\n                    },\n                    \'");
            __output.Write(Calvanex.I18N.Calvanex.Shared.CancelBtn);
            // onOpen clears the name and tags, then reloads the table unfiltered. When profiles
            // were saved, the selection is copied before the reload and restored after it;
            // otherwise it is left to the reload. Once the load callback runs, the dialog is
            // re-centred within the window.
            __output.Write("\': function () {\n                        $(this).olimpdialog(\'close\');\n                    }\n                },\n                onOpen: function (event) {\n                    profileTableModel.searchData.ProfileName(\'\');\n                    $(\'#profiles-tags-list\').data(\'ui-multiselect\').clear();\n\n                    if (!!profileTableModel.searchData.isSavedProfiles()) {\n                        var selected = table.selectedIds().slice(0);\n                        table.requestData({});\n                        table.selectedIds(selected);\n                    } else {\n                        table.requestData({});\n                    }\n\n                    table.load(function() {\n                        var dialog = event.uiDialog[0];\n                        $(dialog).position({ my: \"center\", at: \"center\", collision: \"fit\", of: window });\n                    });\n\n                    $(\'#profiles-dialog\').css(\'min-height\', \'0\');\n                }\n            });\n\n            $(\'#profiles-dialog-btn\').click(function () {\n                $(\'#profiles-dialog\').olimpdialog(\'open\');\n            });\n            \n            // groups\n            $(\'#scrolling-groups-filter-modal\').olimpdialog({\n                autoOpen: false,\n                width: 610,\n                title: \'");
            __output.Write(Calvanex.I18N.Domain.Group.TitleTreeDialog);
            __output.Write("\',\n                resizable: false,\n                modal: true,\n                minHeight: 310,\n                buttons: {\n                    \'");
            __output.Write(Calvanex.I18N.Calvanex.Shared.ChooseBtn);
            // Choose copies the picker's branches into the view tree and hides its container when
            // there are none. It then builds a comma list from the view's selection: ids 5 and 7
            // give "5,7,", which is trimmed to "5,7" before being stored in groupIds.
            __output.Write("\': function () {\n                        $(\"#scrolling-groups-filter-view-container\").show();\n\n                        var groupFilter = $(\"#scrolling-groups-filter\")[0];\n                        var groupFilterView = $(\"#scrolling-groups-filter-view\")[0];\n                        groupFilterView.items = groupFilter.branches;\n\n                        if (groupFilterView.items.length === 0)\n                            $(\"#scrolling-groups-filter-view-container\").hide();\n\n                        var groups = \"\";\n                        for (var i = 0; i < groupFilterView.selected.length; i++)\n                            groups += groupFilterView.selected[i].id + \",\";\n\n                        if (groups.length > 0)\n                            groups = groups.substring(0, groups.length - 1);\n\n                        appoitmentTableModel.settings.groupIds(groups);\n\n                        $(this).olimpdialog(\'close\');\n                    },\n                    \'");
            __output.Write(Calvanex.I18N.Calvanex.Shared.CancelBtn);
            // Each opening shows a spinner, fetches the group tree again and marks as selected
            // every returned node whose id matches an entry in the view tree's selection. The
            // nested loops compare each node with each selected item, stopping at the first match.
            // The dialog is re-centred after the data arrives.
            __output.Write("\': function () {\n                        $(this).olimpdialog(\'close\');\n                    }\n                },\n                onOpen: function (event) {\n                    var groupFilter = $(\"#scrolling-groups-filter\")[0];\n\n                    var spinerContainer = $(\'#scrolling-groups-filter-modal\');\n                    $.Calvanex.showAbsoluteSpinner(spinerContainer);\n\n                    var dialog = event.uiDialog[0];\n                    $.post(\'/Admin/GroupsTreeData/GetScrollGroupsAssignedToCurrentSystemUser\', function (json) {\n                        var treeView = $(\"#scrolling-groups-filter-view\")[0];\n                        var selected = treeView.selected;\n\n                        if (selected && selected.length > 0) {\n                            for (var i = 0; i < json.length; i++) {\n                                for (var j = 0; j < selected.length; j++) {\n                                    if (selected[j].id === json[i].id) {\n                                        json[i].selected = true;\n                                        break;\n                                    }\n                                }\n                            }\n                        }\n\n                        groupFilter.items = json;\n                        $.Calvanex.hideAbsoluteSpinner(spinerContainer);\n                        $(dialog).position({ my: \"center center\", at: \"center center\", of: window });\n                    });\n                }\n            });\n\n            $(\'#scrolling-groups-filter-btn\').click(function () {\n                $(\'.hide-elements\').removeClass(\'hide-elements\');\n                $(\'#scrolling-groups-filter-modal\').olimpdialog(\'open\');\n            });\n\n            // appointments\n            $(\'#scrolling-appointment-filter-modal\').olimpdialog({\n                autoOpen: false,\n                width: 610,\n                title: \'");
            __output.Write(Calvanex.I18N.Calvanex.Appointment.TitleTreeDialog);
            __output.Write("\',\n                resizable: false,\n                modal: true,\n                minHeight: 310,\n                buttons: {\n                    \'");
            __output.Write(Calvanex.I18N.Calvanex.Shared.ChooseBtn);
            // Each selected id loses its first separator.length characters, so "a#42" becomes
            // "42". The ids are then comma-joined like the groups, and the picker's expansion and
            // search are reset before the dialog closes.
            __output.Write("\': function () {\n                        $(\"#scrolling-appointment-filter-view-container\").show();\n\n                        var appointmentFilter = $(\"#scrolling-appointment-filter\")[0];\n                        var appointmentFilterView = $(\"#scrolling-appointment-filter-view\")[0];\n\n                        appointmentFilterView.items = appointmentFilter.branches;\n\n                        if (appointmentFilterView.items.length === 0)\n                            $(\"#scrolling-appointment-filter-view-container\").hide();\n\n                        var appointments = \"\";\n                        var separator = \"a#\";\n                        for (var i = 0; i < appointmentFilterView.selected.length; i++) {\n                            var id = appointmentFilterView.selected[i].id;\n                            var appointmentId = id.substring(separator.length, id.length);\n                            appointments += appointmentId + \",\";\n                        }\n\n                        if (appointments.length > 0)\n                            appointments = appointments.substring(0, appointments.length - 1);\n\n                        appoitmentTableModel.settings.appointmentIds(appointments);\n                        appointmentFilter.expand = false;\n                        appointmentFilter.clearSearch = true;\n                        $(this).olimpdialog(\'close\');\n                    },\n                    \'");
            __output.Write(Calvanex.I18N.Calvanex.Shared.CancelBtn);
            // Cancel, onClose and Choose all reset expand and clearSearch, so the picker reopens
            // collapsed whatever way it was closed. Each rowChanged event from the matrix posts
            // one row: its appointmentId, with columns and profiles joined by "#", so columns [1,
            // 2] become "1#2".
            __output.Write("\': function () {\n                        var appointmentFilter = $(\"#scrolling-appointment-filter\")[0];\n                        appointmentFilter.expand = false;\n                        appointmentFilter.clearSearch = true;\n                        $(this).olimpdialog(\'close\');\n                    }\n                },\n                onOpen: function (event) {\n                    var appointmentFilter = $(\"#scrolling-appointment-filter\")[0];\n                    var dialog = event.uiDialog[0];\n                    var spinerContainer = $(\'#scrolling-appointment-filter-modal\');\n                    $.Calvanex.showAbsoluteSpinner(spinerContainer);\n                    $.post(\'/Admin/GroupsTreeData/GetScrollGroupsAssignedToCurrentSystemUserWithAppointments\', function (json) {\n                        var treeView = $(\"#scrolling-appointment-filter-view\")[0];\n                        var selected = treeView.selected;\n\n                        if (selected && selected.length > 0) {\n                            for (var i = 0; i < json.length; i++) {\n                                for (var j = 0; j < selected.length; j++) {\n                                    if (selected[j].id === json[i].id) {\n                                        json[i].selected = true;\n                                        break;\n                                    }\n                                }\n                            }\n                        }\n\n                        appointmentFilter.items = json;\n                        $.Calvanex.hideAbsoluteSpinner(spinerContainer);\n                        $(dialog).position({ my: \"center center\", at: \"center center\", of: window });\n                    });\n                },\n                onClose: function() {\n                    var appointmentFilter = $(\"#scrolling-appointment-filter\")[0];\n                    appointmentFilter.expand = false;\n                    appointmentFilter.clearSearch = true;\n                }\n            });\n\n            $(\'#scrolling-appointment-filter-btn\').click(function () {\n                $(\'.hide-elements\').removeClass(\'hide-elements\');\n                $(\'#scrolling-appointment-filter-modal\').olimpdialog(\'open\');\n            });\n\n            // appoitment table\n            var checkboxTable = $(\'#profiles-appoinments-table\')[0];\n            checkboxTable.addEventListener(\'rowChanged\', function(e) {\n                var data = {\n                    appointmentId: e.detail.row.appointmentId,\n                    columns: e.detail.columns.join(\'#\'), \n                    profiles: e.detail.row.profiles.join(\'#\')\n            };\n\n                $.post(\'");
            // The update response is only logged to the console; the matrix is not refreshed from
            // it.
            __output.Write(this.Url.Action("UpdateAppointment"));
            // The fullscreen listener calls onFullscreenEnter and onFullscreenLeave, which are
            // assigned later in the same ready handler. This works because the event can only fire
            // after the handler has finished. Entering hides the status bar, the header, the
            // heading, the collapsible blocks and the button area, and leaving shows the same five
            // again.
            __output.Write("\', data, function (res) {\n                    console.log(res);\n                });\n            });\n\n            checkboxTable.addEventListener(\'fullscreenModeChanged\', function (e) {\n                if (e.detail)\n                    onFullscreenEnter();\n                else\n                    onFullscreenLeave();\n            });\n\n            var onFullscreenEnter = function () {\n                $(\"#status\").hide();\n                $(\"#head\").hide();\n                $(\"#main h1\").hide();\n                $(\"#main div.block div.collapsible-block\").hide();\n                $(\"#main div.block div.table\").hide();\n            };\n\n            var onFullscreenLeave = function () {\n                $(\"#status\").show();\n                $(\"#head\").show();\n                $(\"#main h1\").show();\n                $(\"#main div.block div.collapsible-block\").show();\n                $(\"#main div.block div.table\").show();\n            };\n        });\n    </script>\n\n    ");
            // The matrix's CSS and script extensions are rendered after the markup and the inline
            // script, in that order.
            Calvanex.UI.Helpers.PlatformExtensions.RenderExtensions(((Calvanex.Core.Mvc.PlatformHelper)(((Calvanex.Core.Mvc.PlatformHelper<object>)(this.Platform)))), "/table-checkboxes/css");
            Calvanex.UI.Helpers.PlatformExtensions.RenderExtensions(((Calvanex.Core.Mvc.PlatformHelper)(((Calvanex.Core.Mvc.PlatformHelper<object>)(this.Platform)))), "/table-checkboxes");
        }
        
        /// <summary>
        /// Adds no child controls; it installs __Render__bctrl_3 as the container's render method,
        /// so the content markup is written directly to the output at render time.
        /// </summary>
        private void __BuildControl__bctrl_3(System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__bctrl_3));
        }

        /// <summary>
        /// The steps run in order: the base setup, the string resource pointer, building the
        /// control tree (which sets the master page and registers the templates), attaching the
        /// static dependency list, and finally ValidateInput, which turns on request validation for
        /// the request collections.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::Calvanex.Monitoring.Views.AppointmentTable.IndexPage.__stringResource, 0);
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::Calvanex.Monitoring.Views.AppointmentTable.IndexPage.__fileDependencies);
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a fixed constant, identical for every instance and every request.
        /// </summary>
        public override int GetTypeHashCode() {
            return 213468355;
        }

        /// <summary>
        /// Has no body; the static fields keep their defaults, with __initialized false until the
        /// first instance constructor runs.
        /// </summary>
        static IndexPage() {
        }
    }
}

#pragma warning restore 1591
