#pragma warning disable 1591

namespace Calvanex.Groups.Views.Group {
    using System.Web.Mvc.Html;
    
    
    /// <summary>
    ///IndexPage
    ///</summary>
    public class IndexPage : Calvanex.Core.Mvc.CalvanexViewPage<Calvanex.Groups.ViewModels.IndexViewModel>, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        private static bool __initialized;
        
        private static object __stringResource;
        
        private static object __fileDependencies;
        
        private static int __autoHandlers;
        
        public IndexPage() {
            this.AppRelativeVirtualPath = "~/Views/Group/Index.aspx";
            if ((Calvanex.Groups.Views.Group.IndexPage.__initialized == false)) {
                string[] dependencies;
                dependencies = new string[2];
                dependencies[0] = "/Views/Shared/Register.master";
                dependencies[1] = "~/Views/Group/Index.aspx";
                Calvanex.Groups.Views.Group.IndexPage.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                Calvanex.Groups.Views.Group.IndexPage.__initialized = true;
            }
        }
        
        [System.Obsolete()]
        protected override int AutoHandlers {
            get {
                return Calvanex.Groups.Views.Group.IndexPage.__autoHandlers;
            }
            set {
                Calvanex.Groups.Views.Group.IndexPage.__autoHandlers = value;
            }
        }
        
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        protected new global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        private void @__BuildControlTree(Calvanex.Groups.Views.Group.IndexPage @__ctrl) {
            @__ctrl.MasterPageFile = "/Views/Shared/Register.master";
            this.InitializeCulture();
            this.AddContentTemplate("Calvanex_Register_Css", new System.Web.UI.CompiledTemplateBuilder(@__ctrl.@__BuildControl__bctrl_4));
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_Register_Content", new System.Web.UI.CompiledTemplateBuilder(@__ctrl.@__BuildControl__bctrl_5));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n"));
        }
        
        private void @__BuildControl__bctrl_4(System.Web.UI.Control @__ctrl) {
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\n    <style>\n        .hide-elements {\n            display: none;\n        }\n\n        .oks-accordion-modal__content::-webkit-scrollbar-track {\n            background-color: #e8e8e8;\n            border-radius: 20px;\n        }\n\n        .oks-accordion-modal__content::-webkit-scrollbar {\n            width: 6px;\n            height: 6px;\n        }\n\n        .oks-accordion-modal__content::-webkit-scrollbar-thumb {\n            background-color: #2d89dc;\n            border-radius: 20px;\n        }\n\n        .oks-accordion-modal__content {\n            overflow: auto;\n        }\n\n        .oks-accordion-modal__footer {\n            padding-top: 20px;\n        }\n    </style>\n"));
        }
        
        private void @__Render__bctrl_5(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\n    ");
            Calvanex.UI.Helpers.PlatformExtensions.RenderExtensions((Calvanex.Core.Mvc.PlatformHelper)this.Platform, "/valritia-webcomponents");
            @__w.Write("<calvanex-modal-confirm\r\n        id=\"modalMassDeleteConfirmWrapper\"\r\n        modal-id=\"modalMassDeleteConfirm\"\r\n        message=\"");
            @__w.Write(Calvanex.I18N.Calvanex.Group.ConfirmMassDelete);
            @__w.Write("\"\r\n        optional-message=\"");
            @__w.Write(Calvanex.I18N.PlatformShared.ConfirmAction);
            @__w.Write("\"\r\n        locale=\"");
            @__w.Write(System.Globalization.CultureInfo.CurrentUICulture.Name);
            @__w.Write("\"\r\n        cancel-button-title=\"");
            @__w.Write(Calvanex.I18N.PlatformShared.Back);
            @__w.Write("\"\r\n        confirm-button-title=\"");
            @__w.Write(Calvanex.I18N.PlatformShared.Delete);
            @__w.Write("\">\n    </calvanex-modal-confirm>\n\n    <calvanex-modal-confirm\r\n        id=\"modalDeleteConfirmWrapper\"\r\n        modal-id=\"modalDeleteConfirm\"\r\n        message=\"");
            @__w.Write(Calvanex.I18N.Calvanex.Group.ConfirmDelete);
            @__w.Write("\"\r\n        optional-message=\"");
            @__w.Write(Calvanex.I18N.PlatformShared.ConfirmAction);
            @__w.Write("\"\r\n        locale=\"");
            @__w.Write(System.Globalization.CultureInfo.CurrentUICulture.Name);
            @__w.Write("\"\r\n        cancel-button-title=\"");
            @__w.Write(Calvanex.I18N.PlatformShared.Back);
            @__w.Write("\"\r\n        confirm-button-title=\"");
            @__w.Write(Calvanex.I18N.PlatformShared.Delete);
            @__w.Write("\">\n    </calvanex-modal-confirm>\n\n    <calvanex-modal-accordion \r\n        id=\"modalAccordionWrapper\"\r\n        modal-id=\"modalAccordion\">\n    </calvanex-modal-accordion>\n\n    <calvanex-notify id=\"success-remove-notify\" top=\"20px\" margin=\"0 100px\"></calvanex-notify>\n\n    <div class=\"print-block\" style=\"height: 19px;\">\n        <a id=\"print-button\" data-bind=\"attr: { href: '");
            @__w.Write(this.Url.Action("Print", "Group"));
            @__w.Write("?sortColumn=' + SortColumn() + '&sortAsc=' + SortAsc() + '&groupIds=' + GroupIds() + '&startDateBegin=' + StartDateBegin() + '&startDateEnd=' + StartDateEnd() + '&finishDateBegin=' + FinishDateBegin() + '&finishDateEnd=' + FinishDateEnd() + '&profileId=' + ProfileId() + '&examSettingId=' + ExamSettingId() }\" target=\"_blank\" class=\"right\">\n            <span class=\"print-link\">");
            @__w.Write(Calvanex.I18N.PlatformShared.PrintLink);
            @__w.Write("</span>\n            <div class=\"icon icon-print\"></div>\n        </a>\n    </div>\n\n    <div id=\"edit-dialog\" style=\"display:none\" class=\"without-padding\" data-afterapply=\"function() { $('.period-picker').datepicker({ changeMonth: true, changeYear: true }).mask('99.99.99?99') }\">\n        <div class=\"tabs-navigator\">\n            <div class=\"back-container d-none\">\n                <div class=\"back-div icon icon-back icon-back-align\"></div>\n            </div>\n            <div class=\"tab-container\">\n                <div id=\"main-tab\" class=\"tab main-tab\">\n                    <div>\n                        ");
            this.Html.RenderAction("EditGroup");
            @__w.Write("</div>\n                </div>\n                <div id=\"group-tree-tab\" class=\"tab not-main-tab\" style=\"display: none\">\n                    <div class=\"tab-view\">\n                        <div class=\"tab-content\">\n                            <h1>");
            @__w.Write(Calvanex.I18N.Calvanex.Group.SelectParentGroup);
            @__w.Write("</h1>\n                            ");
            Calvanex.UI.LearningCenter.Helpers.ScrollingHelper.VirtualScrolling(this.Html, new Calvanex.UI.LearningCenter.Helpers.ScrollingOptions {
                Id = "scrolling-group-parent",
                Search = true,
                Checkboxes = false,
                Height = 465,
                FixedHeight = true,
                Locale = System.Globalization.CultureInfo.CurrentUICulture.Name
            });
            @__w.Write("</div>\n                        <div class=\"tab-footer\">\n                            <div class=\"tab-buttons\">\n                                <button type=\"button\" class=\"calvanex-button confirm-button\" role=\"button\" aria-disabled=\"false\">\n                                    <span class=\"calvanex-button-text\">");
            @__w.Write(Calvanex.I18N.Domain.Group.Select);
            @__w.Write("</span>\n                                </button>\n                                <button type=\"button\" class=\"calvanex-button cancel-button\" role=\"button\" aria-disabled=\"false\">\n                                    <span class=\"calvanex-button-text\">");
            @__w.Write(Calvanex.I18N.Domain.Group.Cancel);
            @__w.Write("</span>\n                                </button>\n                            </div>\n                        </div>\n                    </div>\n                </div>\n            </div>\n        </div>\n    </div>    \n\n    <script type=\"text/html\" id=\"group-name-template\">\n        <span style=\"word-break: break-all;\" data-bind=\"text: Name\"></span><span>&nbsp;(</span><a data-bind=\"text: EmployeesCount, attr: { href: '");
            @__w.Write(this.Url.Action("Index", "Employee"));
            @__w.Write("?GroupIds=' + Id() }\"></a><span>)</span>\n    </script>\n    \n    <script type=\"text/html\" id=\"profiles-list-template\">\n        <span data-bind=\"text: function() { return $data.ProfilesList().replace(/#/g, ', '); }()\"></span>\n    </script>\n\n<script type=\"text/javascript\" src=\"/Scripts/Calvanex.Groups.ToogleAllow.js\"></script>\n    ");
            this.Html.RenderPartial("SwitchAllowExamActionTemplate");
            this.Html.RenderPartial("SwitchAllowExamPreparationActionTemplate");
            this.Html.RenderPartial("~/Calvanex.Employees/Views/Employee/AccordionMessageFormat.ascx");
            @__w.Write("<div id=\"upload-study-flow-dialog\" style=\"display: none\">\n        ");
            this.Html.RenderPartial("FromFile", new Calvanex.StudyFlows.ViewModels.StudyFlowPackageUploadViewModel());
            @__w.Write("</div>\n\n    <div id=\"send-to-study-flow-dialog\" style=\"padding-bottom: 0px; display: none\">\n        ");
            this.Html.RenderPartial("SendToStudyFlow", new Calvanex.StudyFlows.ViewModels.StudyFlowPackageUploadViewModel());
            @__w.Write("</div>\n    \n    <div class=\"hide-elements\">\n        ");
            Calvanex.UI.LearningCenter.Helpers.ScrollingHelper.VirtualScrolling(this.Html, new Calvanex.UI.LearningCenter.Helpers.ScrollingOptions {
                Id = "scrolling-groups-filter",
                ScrollingContainerId = "scrolling-groups-filter-modal",
                Search = true,
                Buttons = true,
                UseMultipleSelect = true,
                Height = 500,
                Locale = System.Globalization.CultureInfo.CurrentUICulture.Name
            });
            @__w.Write("</div>\n    \n    ");
            if (this.Model.IsAvailableLdap) {
                @__w.Write("<div id=\"from-ldap-dialog\">\n        ");
                this.Html.RenderPartial("FromLdap", new Calvanex.Groups.ViewModels.GroupEmployeeFromLdapViewModel { AuthSchemes = this.Model.AuthSchemes });
                @__w.Write("</div>\n    ");
            }
            @__w.Write("<h1>");
            @__w.Write(Calvanex.I18N.Calvanex.Group.Groups);
            @__w.Write("</h1>\n    <div class=\"block\">        \n        <div id=\"filter-block\" style=\"display: none\">\n            <table class=\"form-table\">\n                <tr class=\"first\">\n                    <th>");
            @__w.Write(Calvanex.I18N.Calvanex.Group.Profile);
            @__w.Write("</th>\n                    <td>\n                        ");
            @__w.Write(this.Html.DropDownList("ProfileId", this.Model.Profiles, Calvanex.I18N.Calvanex.Group.AllProfiles, new { data_bind = "value: searchData.ProfileId", id = "profile-filter" }));
            @__w.Write("\n                    </td>\n                </tr>\n                <tr>\n                    <th>");
            @__w.Write(Calvanex.I18N.Calvanex.Group.ExamSettings);
            @__w.Write("</th>\n                    <td>\n                        ");
            @__w.Write(this.Html.DropDownList("ExamSetting", this.Model.ExamSettings, Calvanex.I18N.Calvanex.Group.AllExamSettings, new { data_bind = "value: searchData.ExamSettingId", id = "exam-settings-filter" }));
            @__w.Write("\n                    </td>\n                </tr>\n                <tr id=\"period\">\n                    <th class=\"period-head\">");
            @__w.Write(Calvanex.I18N.Domain.Group.ExamPeriod);
            @__w.Write("</th>\n                        <td class=\"date-span\">\n                            <div class=\"set-period-menu\">\n                                <a class=\"set-period-button\" href=\"#\" data-bind=\"click: setPeriodWeek\">");
            @__w.Write(Calvanex.I18N.Calvanex.Group.Week);
            @__w.Write("</a>\n                                <a class=\"set-period-button\" href=\"#\" data-bind=\"click: setPeriodMonth\">");
            @__w.Write(Calvanex.I18N.Calvanex.Group.Month);
            @__w.Write("</a>\n                                <a class=\"set-period-button\" href=\"#\" data-bind=\"click: setPeriodYear\">");
            @__w.Write(Calvanex.I18N.Calvanex.Group.Year);
            @__w.Write("</a>\n                            </div>\n                            <div>\n                                <div style=\"width: 100px; display: inline-block;\">\n                                    <span>");
            @__w.Write(Calvanex.I18N.Calvanex.Group.Start);
            @__w.Write("</span>\n                                </div>\n                                <span>");
            @__w.Write(Calvanex.I18N.Calvanex.Group.Begin);
            @__w.Write("</span>\n                                <input type=\"text\" data-bind=\"value: searchData.StartDateBegin\" />\n                                <span>");
            @__w.Write(Calvanex.I18N.Calvanex.Group.End);
            @__w.Write("</span>\n                                <input type=\"text\" data-bind=\"value: searchData.StartDateEnd\" />\n                            </div>\n                            <div class=\"set-period-menu\">\n                                <a class=\"set-period-button\" href=\"#\" data-bind=\"click: setFinishPeriodWeek\">");
            @__w.Write(Calvanex.I18N.Calvanex.Group.Week);
            @__w.Write("</a>\n                                <a class=\"set-period-button\" href=\"#\" data-bind=\"click: setFinishPeriodMonth\">");
            @__w.Write(Calvanex.I18N.Calvanex.Group.Month);
            @__w.Write("</a>\n                                <a class=\"set-period-button\" href=\"#\" data-bind=\"click: setFinishPeriodYear\">");
            @__w.Write(Calvanex.I18N.Calvanex.Group.Year);
            @__w.Write("</a>\n                            </div>\n                            <div>\n                                <div style=\"width: 100px; display: inline-block;\">\n                                    <span>");
            @__w.Write(Calvanex.I18N.Calvanex.Group.Finish);
            @__w.Write("</span>\n                                </div>\n                                <span>");
            @__w.Write(Calvanex.I18N.Calvanex.Group.Begin);
            @__w.Write("</span>\n                                <input type=\"text\" data-bind=\"value: searchData.FinishDateBegin\" />\n                                <span>");
            @__w.Write(Calvanex.I18N.Calvanex.Group.End);
            @__w.Write("</span>\n                                <input type=\"text\" data-bind=\"value: searchData.FinishDateEnd\" />\n                            </div>\n                        </td>\n                </tr>\n                <tr>\n                    <th>");
            @__w.Write(Calvanex.I18N.Calvanex.Group.GroupFilter);
            @__w.Write("</th>\n                    <td>\n                        ");
            Calvanex.UI.LearningCenter.Helpers.ScrollingHelper.VirtualScrolling(this.Html, new Calvanex.UI.LearningCenter.Helpers.ScrollingOptions {
                Id = "scrolling-groups-view-filter",
                ScrollingContainerId = "scrolling-groups-view-filter-container",
                ButtonLinkId = "scrolling-groups-filter-btn",
                ButtonLinkTitle = Calvanex.I18N.Domain.Group.ChooseGroupBtn,
                ViewOnly = true,
                Locale = System.Globalization.CultureInfo.CurrentUICulture.Name
            });
            @__w.Write("</td>\n                </tr>\n                <tr class=\"last\">\n                    <td colspan=\"2\">\n                        <button type=\"button\" data-bind=\"click: applyFilter\">");
            @__w.Write(Calvanex.I18N.Calvanex.Group.Search);
            @__w.Write("</button>\n                        <button type=\"button\" data-bind=\"click: clearFilter\">");
            @__w.Write(Calvanex.I18N.Calvanex.Group.Clean);
            @__w.Write("</button>\n                    </td>\n                </tr>\n            </table>\n        </div>                        \n        ");
            Calvanex.UI.Helpers.DialogButtons dialogButtons = new Calvanex.UI.Helpers.DialogButtons();
            if (this.Model.IsAvailableLdap) {
                dialogButtons.CustomButtons.Add(new Calvanex.UI.Helpers.CustomDialogButton { Text = Calvanex.I18N.Calvanex.Group.LoadFromLdapBtn, OnClick = "function(ev) { openFromLdapDialog(); }" });
                dialogButtons.CustomButtons.Add(new Calvanex.UI.Helpers.CustomDialogButton { Text = Calvanex.I18N.Calvanex.Group.UpdateFromLdapBtn, OnClick = "function(ev) { syncFromLdap(); }" });
            }
            if (this.Model.AllowAssignedProfilesSynchronization) {
                dialogButtons.CustomButtons.Add(new Calvanex.UI.Helpers.CustomDialogButton { Text = Calvanex.I18N.Calvanex.Group.DownloadFile, OnClick = "function(ev) { downloadFile(); }" });
            }
            System.Collections.Generic.List<Calvanex.UI.Helpers.TableAction> tableActions = new System.Collections.Generic.List<Calvanex.UI.Helpers.TableAction> {
                new Calvanex.UI.Helpers.MassDeleteAction(this.Url.Action("MassDelete"), Calvanex.I18N.Calvanex.Group.ConfirmMassDelete, Calvanex.I18N.PlatformShared.Delete) {
                    MessageIfNothingSelected = Calvanex.I18N.Calvanex.Group.NoGroupSelected,
                    Notification = $"{{notufyId:\"success-remove-notify\", message: \"{Calvanex.I18N.Calvanex.Group.GroupsSuccessfulyDeleted}\", notifyType: $.Calvanex.messageNotifyType.success,duration: 5000}}",
                    ConfirmModalId = "modalMassDeleteConfirm"
                }
            };
            if (JALNOTIX.Core.Properties.Settings.Default.UploadStudyFlowButtonAvailable) {
                tableActions.Add(new Calvanex.UI.Helpers.CustomTableAction("openFromFileDialog", null, Calvanex.I18N.Calvanex.Group.UploadStudyFlowButtonTitle, null) { Disabled = false });
            }
            tableActions.Add(new Calvanex.UI.Helpers.CustomTableAction("openSendToStudyFlowDialog", null, Calvanex.I18N.Calvanex.Group.SendToStudyFlow, null, new { @class = "groups-open-send-to-study-flow-dialog-button" }));
            Calvanex.UI.Helpers.TableOptions tableOptions = new Calvanex.UI.Helpers.TableOptions {
                SelectUrl = this.Url.Action("GetAll"),
                Adding = new Calvanex.UI.Helpers.AddingOptions {
                    Text = Calvanex.I18N.Calvanex.Group.Add,
                    New = new {
                        Id = 0,
                        Name = "",
                        ProfilesList = "",
                        ExamSettingsName = "",
                        Description = "",
                        DurationOfExam = 0,
                        ExamBeginDate = System.DateTime.Today.ToShortDateString(),
                        ExamEndDate = System.DateTime.Today.ToShortDateString(),
                        ParentGroupId = 0,
                        AllowExam = 1,
                        AllowExamPreparation = true,
                        CanEdit = true,
                        EmployeesCount = 0,
                        CanDelete = false,
                        AutoOpen = false,
                        AutoClose = false
                    }
                },
                DefaultSortColumn = "Name",
                PagingAllowAll = true,
                Checkboxes = true,
                RowsHighlighting = true,
                Columns = new Calvanex.UI.Helpers.ColumnOptions[] {
                    new Calvanex.UI.Helpers.ColumnOptions("Name", Calvanex.I18N.Domain.Group.Name) { TemplateId = "group-name-template" },
                    new Calvanex.UI.Helpers.ColumnOptions("ProfilesList", Calvanex.I18N.Calvanex.Group.Profiles, null, false, null) { TemplateId = "profiles-list-template" },
                    new Calvanex.UI.Helpers.ColumnOptions("ExamSettingsName", Calvanex.I18N.Calvanex.Group.ExamSettings),
                    new Calvanex.UI.Helpers.ColumnOptions("ExamBeginDate", Calvanex.I18N.Calvanex.Group.DateBegin),
                    new Calvanex.UI.Helpers.ColumnOptions("ExamEndDate", Calvanex.I18N.Calvanex.Group.DateEnd),
                    new Calvanex.UI.Helpers.ColumnOptions("Description", Calvanex.I18N.Domain.Group.Description),
                    new Calvanex.UI.Helpers.ColumnOptions("DurationOfExam", Calvanex.I18N.Domain.Group.DurationOfExamShort)
                },
                Actions = new Calvanex.UI.Helpers.RowAction[] {
                    new Calvanex.UI.Helpers.EditAction("edit-dialog", new Calvanex.UI.Helpers.DialogOptions { Title = Calvanex.I18N.Calvanex.Group.Edit, Width = "860px", Height = "700", AddingTitle = Calvanex.I18N.Calvanex.Group.Create, Buttons = dialogButtons }) { LoadModelUrl = this.Url.Action("GetGroup"), OnOpen = "function(ev) { onOpen(ev); }" },
                    new Calvanex.UI.Helpers.DeleteAction(this.Url.Action("Delete"), Calvanex.I18N.Calvanex.Group.ConfirmDelete, "function getData(row) { return {id: row.Id(), name: row.Name()} }", "function(t){afterRemove();}") { ConfirmModalId = "modalDeleteConfirm", Notification = $"{{notufyId:\"success-remove-notify\", message: \"{Calvanex.I18N.Calvanex.Group.GroupSuccessfulyDeleted}\", notifyType: $.Calvanex.messageNotifyType.success,duration: 5000}}" },
                    new Calvanex.UI.Helpers.TemplateAction("allow-exam-action"),
                    new Calvanex.UI.Helpers.TemplateAction("allow-exam-preparation-action")
                },
                TableActions = tableActions.ToArray()
            };
            Calvanex.UI.Helpers.TableHelpers.Table(this.Html, tableOptions, new { @class = "groups-table" });
            @__w.Write("</div>\n\n    ");
            if (this.Model.IsAvailableLdap) {
                Calvanex.UI.Helpers.TableHelpers.TableInitializationScript(this.Html, "ldap-browser");
                @__w.Write("<script type=\"text/javascript\">\n        $(function() {\n            $('#include-selected-workers').olimpbutton();\n            $('#include-all-workers').olimpbutton();\n            $('#apply-ldap-filter').olimpbutton();\n            $('#from-ldap-dialog select').combobox();\n            \n            $('#from-ldap-dialog').olimpsyncformdialog({\n                width: 480,\n                resizable: false,\n                modal: true,\n                title: '");
                @__w.Write(Calvanex.I18N.Calvanex.Employee.FromLdapTitle);
                @__w.Write("',\n                saveText: '");
                @__w.Write(Calvanex.I18N.PlatformShared.Save);
                @__w.Write("',\n                cancelText: '");
                @__w.Write(Calvanex.I18N.PlatformShared.Cancel);
                @__w.Write("'\n            });\n\n            var table = $('#ldap-browser').data('viewModel');\n            table.load();\n            table.setUrl('");
                @__w.Write(this.Url.Action("FetchIdentityLdapUsers"));
                @__w.Write("');\n\n            var ldapModel = {\n                AuthSchemeId: ko.observable(''),\n                LdapFilter: ko.observable(''),\n                applySearch: function() {\n                    var table = $('#ldap-browser').data('viewModel');\n                    table.requestData({AuthSchemeId: this.AuthSchemeId(), LdapFilter: this.LdapFilter(), updateCachedTableData: true});\n                }\n            };\n            \n            ko.applyBindings(ldapModel, $('#ldap-import-form')[0]); \n\n            var mainTable = $('#groups-table').data('viewModel');\n\n            var controlPanelModel = {\n                importSelected: function() {\n                    var selectedEmployees = table.selectedIds();\n                    if (selectedEmployees.length <= 0) {\n                        $.Calvanex.showError('");
                @__w.Write(Calvanex.I18N.Calvanex.Employee.NoEmployeesToImportMessage);
                @__w.Write("');\n                        return;\n                    }\n\n                    var groupId = $('#id').val();\n                    if (!groupId) {\n                        alert('");
                @__w.Write(Calvanex.I18N.Calvanex.Group.LdapImportWithoutGroup);
                @__w.Write("');\n                        return;\n                    }\n\n                    var data = {\n                        AuthSchemeId: ldapModel.AuthSchemeId(),\n                        LdapFilter: ldapModel.LdapFilter(),\n                        GroupId: groupId,\n                        EmployeesToImport: selectedEmployees\n                    };\n\n                    $.ajax({\n                        type: \"POST\",\n                        url: \"");
                @__w.Write(this.Url.Action("AddEmployeesFromLdap", "Group"));
                @__w.Write("\",\n                        traditional: true,\n                        data: data,\n                        success: this.successCallback\n                    });\n                },\n                importAll: function() {\n                    var groupId = $('#id').val();\n                    if (!groupId) {\n                        alert('");
                @__w.Write(Calvanex.I18N.Calvanex.Group.LdapImportWithoutGroup);
                @__w.Write("');\n                        return;\n                    }\n\n                    var data = {\n                        AuthSchemeId: ldapModel.AuthSchemeId(),\n                        LdapFilter: ldapModel.LdapFilter(),\n                        GroupId: groupId\n                    };\n\n                    $.ajax({\n                        type: \"POST\",\n                        url: \"");
                @__w.Write(this.Url.Action("SyncFromLdap", "Group"));
                @__w.Write("\",\n                        traditional: true,\n                        data: data,\n                        success: this.successCallback\n                    });\n                },\n                successCallback: function (response) {\n                    if (response.message) {\n                        $.isFunction(showDialogInfoForLdap) && showDialogInfoForLdap(JSON.parse(response.message), response.title);\n                        mainTable.reload();\n                    } else  {\n                        mainTable.reload();\n                    }\n                }\n            };\n\n            ko.applyBindings(controlPanelModel, $('#ldap-import-control-panel')[0]);\n        });\n\n        function openFromLdapDialog() {\n            var model = ko.dataFor($('#ldap-import-form')[0]);\n            model.applySearch();\n            \n            $('#from-ldap-dialog').olimpdialog({\n                width: 600,\n                title: '");
                @__w.Write(Calvanex.I18N.Calvanex.Employee.FromLdapTitle);
                @__w.Write("',\n                resizable: false,\n                modal: true\n            });\n        }\n\n        function showDialogInfoForLdap(messages, dialogTitle, successfullyMessageTitle, failedMessageTitle) {\n            var accordionMessages = convertMessagesForAccordionModal(messages, successfullyMessageTitle, failedMessageTitle);\n\n            $('#modalAccordion .oks-modal-title').text(dialogTitle);\n\n            window.calvanexModalService.openWithAccordion(\"modalAccordionWrapper\", accordionMessages);\n        }\n\n        function syncFromLdap() {\n            var groupId = $('#id').val();\n            $.post('");
                @__w.Write(this.Url.Action("UpdateEmployeesFromLdap"));
                @__w.Write("', {groupId: groupId}, function(json) {\n                if (json.message) {\n                    var messages = JSON.parse(json.message);\n\n                    var successfullyMessageTitle = '");
                @__w.Write(Calvanex.I18N.Calvanex.Employee.EmployeesSuccessfullyUpdated);
                @__w.Write("';\n                    var failedMessageTitle;\n\n                    if (messages.FailedCount > 0)\n                        failedMessageTitle = '");
                @__w.Write(Calvanex.I18N.Calvanex.Employee.EmployeesUpdateErrors);
                @__w.Write("';\n\n                    $.isFunction(showDialogInfoForLdap) && showDialogInfoForLdap(messages, json.title, successfullyMessageTitle, failedMessageTitle);\n                }\n            });\n        }\n    </script>\n\n    ");
            }
            @__w.Write("<script type=\"text/javascript\">\n        $(function () {            \n            $(\"#filter-block\").collapsibleBlock({ headerText: \"");
            @__w.Write(Calvanex.I18N.Calvanex.Group.FilterParams);
            @__w.Write("\", initialyExpanded: true });\n            $(\"#filter-block\").show();\n            $(\"#profile-filter\").combobox();\n            $(\"#exam-settings-filter\").combobox();\n            $(\"#filter-block button\").olimpbutton();\n            $(\"#period input\").datepicker({ changeMonth: true, changeYear: true }).mask(\"99.99.99?99\");\n\n            setStartPositionForDateInputAfterFocus(\"#period input\");\n\n            var markButton = function (domElement) {\n                $(\".set-period-button\").css(\"font-weight\", \"normal\");\n\n                if (domElement)\n                    $(domElement).css(\"font-weight\", \"bold\");\n            }\n            \n            var tableModel = $('#groups-table').data('viewModel');\n            \n            var filterViewModel = { \n                searchData: {\n                    GroupIds: ko.observable(''),\n                    StartDateBegin: ko.observable(''),\n                    StartDateEnd: ko.observable(''),\n                    FinishDateBegin: ko.observable(''),\n                    FinishDateEnd: ko.observable(''),\n                    ProfileId: ko.observable(),\n                    ExamSettingId: ko.observable(),\n                    SortAsc: ko.computed(function () {\n                        return tableModel.sorting().asc;\n                    }),\n                    SortColumn: ko.computed(function () {\n                        return tableModel.sorting().name;\n                    }),\n                    __callback: function() {\n                        $.Calvanex.closeWarnings();\n                        if (!tableModel.rowsCount()) {\n                            $.Calvanex.showWarning('");
            @__w.Write(Calvanex.I18N.Calvanex.Group.NotFoundGroups);
            @__w.Write("');\n                        }\n                    }\n                },\n                applyFilter: function () {\n                    var virtualScroll = $(\"#scrolling-groups-view-filter\")[0];\n                    var selected = virtualScroll.selected;\n\n                    var groups = \"\";\n                    for (var i = 0; i < selected.length; i++) {\n                        groups += selected[i].id + \"_\";\n                    }\n\n                    if(selected.length > 0)\n                        groups = groups.substring(0, groups.length - 1);\n\n                    this.searchData.GroupIds(groups);\n                    tableModel.requestData(ko.mapping.toJS(this.searchData));\n                },\n                clearFilter: function () {\n                    $(\"#profile-filter\").combobox(\"select\");\n                    $(\"#exam-settings-filter\").combobox(\"select\");\n                    this.searchData.StartDateBegin(\"\");\n                    this.searchData.StartDateEnd(\"\");\n                    this.searchData.FinishDateBegin(\"\");\n                    this.searchData.FinishDateEnd(\"\");\n\n                    var filter = $('#scrolling-groups-filter')[0];\n                    filter.items = [];\n\n                    var filterView = $('#scrolling-groups-view-filter')[0];\n                    filterView.items = [];\n                    $(\"#scrolling-groups-view-filter-container\").hide();\n                    this.searchData.GroupIds([]);\n                    tableModel.requestData(ko.mapping.toJS(this.searchData));\n                },\n                setPeriod: function (dateBegin, dateEnd, elementToMark, isFinish) {\n                    if (isFinish) {\n                        this.searchData.FinishDateBegin(dateBegin.toFormattedString(\"dd.mm.yyyy\"));\n                        this.searchData.FinishDateEnd(dateEnd.toFormattedString(\"dd.mm.yyyy\"));\n                    } else {\n                        this.searchData.StartDateBegin(dateBegin.toFormattedString(\"dd.mm.yyyy\"));\n                        this.searchData.StartDateEnd(dateEnd.toFormattedString(\"dd.mm.yyyy\"));\n                    }\n                    \n                    markButton(elementToMark);\n                },\n                setPeriodWeek: function (item, event) {\n                    var period = 6;\n                    var dateEnd = new Date();\n                    dateEnd.setDate(dateEnd.getDate() + period);\n                    this.setPeriod(new Date(), dateEnd, event.target, false);\n                },\n                setPeriodMonth: function (item, event) {\n                    var period = 1;\n                    var dateEnd = new Date();\n                    dateEnd.setMonth(dateEnd.getMonth() + period);\n                    dateEnd.setDate(dateEnd.getDate() - 1);\n                    this.setPeriod(new Date(), dateEnd, event.target, false);\n                },\n                setPeriodYear: function (item, event) {\n                    var period = 1;\n                    var dateEnd = new Date();\n                    dateEnd.setFullYear(dateEnd.getFullYear() + period);\n                    dateEnd.setDate(dateEnd.getDate() - 1);\n                    this.setPeriod(new Date(), dateEnd, event.target, false);\n                },\n                setFinishPeriodWeek: function (item, event) {\n                    var period = 6;\n                    var dateEnd = new Date();\n                    dateEnd.setDate(dateEnd.getDate() + period);\n                    this.setPeriod(new Date(), dateEnd, event.target, true);\n                },\n                setFinishPeriodMonth: function (item, event) {\n                    var period = 1;\n                    var dateEnd = new Date();\n                    dateEnd.setMonth(dateEnd.getMonth() + period);\n                    dateEnd.setDate(dateEnd.getDate() - 1);\n                    this.setPeriod(new Date(), dateEnd, event.target, true);\n                },\n                setFinishPeriodYear: function (item, event) {\n                    var period = 1;\n                    var dateEnd = new Date();\n                    dateEnd.setFullYear(dateEnd.getFullYear() + period);\n                    dateEnd.setDate(dateEnd.getDate() - 1);\n                    this.setPeriod(new Date(), dateEnd, event.target, true);\n                }\n            };\n            \n            filterViewModel.searchData.StartDateBegin.subscribe(function () {\n                markButton(null);\n            });\n\n            filterViewModel.searchData.StartDateEnd.subscribe(function () {\n                markButton(null);\n            });\n\n            filterViewModel.searchData.FinishDateBegin.subscribe(function () {\n                markButton(null);\n            });\n\n            filterViewModel.searchData.FinishDateEnd.subscribe(function () {\n                markButton(null);\n            });\n\n            ko.applyBindings(filterViewModel, $('#filter-block')[0]);\n            ko.applyBindings(filterViewModel.searchData, $('.print-block')[0]);\n        });\n\n        ");
            if (this.Model.AllowAssignedProfilesSynchronization) {
                @__w.Write("\n        function downloadFile() {\n            var groupId = $('#id').val();\n\n            window.location.href = '");
                @__w.Write(this.Url.Action("DownloadAssignedEmployees"));
                @__w.Write("?groupId=' +  groupId;\n        }\n        ");
            }
            @__w.Write("</script>\n\n    <script type=\"text/javascript\">\n        $(function () {\n            $('#edit-dialog').on('beforeSubmit', function () {\n                var parentView = $(\"#scrolling-group-parent-view\")[0];\n                var items = parentView.items;\n                if (items.length > 0)\n                    $(\"#ParentGroupId\").val(items[items.length - 1].id);\n                else\n                    $(\"#ParentGroupId\").val(0);\n\n                var validateionField = $('.field-validation-valid[data-valmsg-for=\"Group.ResponsibleEmail\"]');\n                validateionField.text(\"\");\n                var value = $(\"#Group_ResponsibleEmail\").val();\n                if (value == undefined || value === \"\")\n                    return true;\n\n                var emails = value.split(\";\");\n\n                var res = true;\n\n                for (var i = 0; i < emails.length; i++) {\n                    res = $.Calvanex.IsValidEmail(emails[i]);\n                    if (!res) {\n                        validateionField.text($.i18n.t('IncorrectResponseEmail'));\n                        break;\n                    }\n                }\n\n                return res;\n            });\n\n            $('#edit-dialog').on('afterSubmit', function (ev) {\n                var filterView = $('#scrolling-groups-view-filter')[0];\n                var items = filterView.items;\n\n                var ids = items.filter(function (i) { return i.selected; }).map(function (i) { return i.id; }).join();\n                \n                var isNew = $(\"#edit-dialog\").data('isNew');\n\n                if (isNew) {\n                    var groupIdafterSubmit = ev.handleObj.handler.arguments[1].newValue.Id;\n                    ids = ids + ',' + groupIdafterSubmit;\n                }\n                   \n                if (items.length > 0) {\n                    \n                    var params = {\n                        ids: ids\n                    }\n\n                    $.post('/Admin/GroupsTreeData/GetScrollGroupBranchAssignedToCurrentSystemUser', params, function (json) {\n                        filterView.items = json;\n                        var model = ko.dataFor($('#filter-block')[0]);\n                        model.applyFilter();\n                    });\n                }\n            });\n\n            $('#edit-dialog').on('afterApply', function() {\n                $(this).find('select').combobox();\n                $.Calvanex.Tooltip.Init($(\".profile-tooltip\"), \"tooltip\");\n                $(\"#profiles\").multiselect({\n                    createOnEnter: false,\n                    separator: \"#\",\n                    url: '");
            @__w.Write(this.Url.Action("LookupProfile"));
            @__w.Write("'\n                });\n\n                ");
            if (this.Model.IsAvailableLdap) {
                @__w.Write("\n                $('#ldap-filter').combobox({\n                    source: function (request, response) {\n                        var ldapFormViewModel = ko.dataFor($('#ldap-import-form')[0]);\n                        var schemeId = ldapFormViewModel.AuthSchemeId();\n                        $.post('");
                @__w.Write(this.Url.Action("LookupLdapFilter"));
                @__w.Write("', { schemeId: schemeId, filter: request.term }, response);\n                    }\n                });\n                ");
            }
            @__w.Write("\n            });\n\n            $('#scrolling-groups-filter-modal').olimpdialog({\n                autoOpen: false,\n                width: 610,\n                title: '");
            @__w.Write(Calvanex.I18N.Domain.Group.TitleTreeDialog);
            @__w.Write("',\n                resizable: false,\n                modal: true,\n                minHeight: 310,\n                buttons: {\n                    '");
            @__w.Write(Calvanex.I18N.Domain.Group.Select);
            @__w.Write("': function() {\n                        $(\"#scrolling-groups-view-filter-container\").show();\n\n                        var filter = $(\"#scrolling-groups-filter\")[0];\n                        var filterView = $(\"#scrolling-groups-view-filter\")[0];\n                        \n                        filterView.items = filter.branches;\n\n                        if (filterView.items.length === 0)\n                            $(\"#scrolling-groups-view-filter-container\").hide();\n\n                        $(this).olimpdialog('close');\n                    },\n                    '");
            @__w.Write(Calvanex.I18N.Domain.Group.Cancel);
            @__w.Write("': function() {\n                        $(this).olimpdialog('close');\n                    }\n                },\n                onOpen: function(event) {\n                    var vsFilter = $(\"#scrolling-groups-filter\")[0];\n\n                    var spinerContainer = $('#scrolling-groups-filter-modal');\n                    $.Calvanex.showAbsoluteSpinner(spinerContainer);\n\n                    var dialog = event.uiDialog[0];\n                    $.post('/Admin/GroupsTreeData/GetScrollGroupsAssignedToCurrentSystemUser', {}, function (json) {\n                        var tree = $(\"#scrolling-groups-view-filter\")[0];\n                        var selected = tree.selected;\n\n                        if (selected && selected.length > 0) {\n                            for (var i = 0; i < json.length; i++) {\n                                for (var j = 0; j < selected.length; j++) {\n                                    if (selected[j].id == json[i].id) {\n                                        json[i].selected = true;\n                                        break;\n                                    }\n                                }\n                            }\n                        }\n\n                        vsFilter.items = json;\n                        $.Calvanex.hideAbsoluteSpinner(spinerContainer);\n                        $(dialog).position({my: \"center center\",  at: \"center center\", of: window});\n                    });\n                }\n            });\n\n            $('#scrolling-groups-filter-btn').click(function () {\n                $('.hide-elements').removeClass('hide-elements');\n                $('#scrolling-groups-filter-modal').olimpdialog('open');\n            });\n\n            $('#upload-study-flow-dialog').olimpdialog({\n                autoOpen: false,\n                width: 600,\n                title: '");
            @__w.Write(Calvanex.I18N.Calvanex.Group.UploadDialogTitle);
            @__w.Write("',\n                resizable: false,\n                draggable: false,\n                modal: true,\n                buttons: {\n                    '");
            @__w.Write(Calvanex.I18N.Calvanex.Group.UploadFileTitle);
            @__w.Write("': function () {\n                        if ($('#studyflow-package')[0].files.length === 0) {\n                            alert('");
            @__w.Write(Calvanex.I18N.Calvanex.Group.UploadFileNotSelect);
            @__w.Write("');\n                            return;\n                        }\n\n                        var dialog = $(this);\n\n                        var file = $('#studyflow-package')[0].files[0];\n                        var data = new FormData();\n                        data.append('Package', file);\n\n                        jQuery.ajax({\n                            url: 'StudyFlowREST/UploadByUI',\n                            data: data,\n                            cache: false,\n                            contentType: false,\n                            processData: false,\n                            method: 'POST',\n                            type: 'POST',\n                            success: function (response) {\n                                if (response.status == \"info\" && response.message) {\n                                    $.isFunction(showDialogInfo) && showDialogInfo(response.message, response.title);\n                                } else if (response.status == \"success\") {\n                                    dialog.data('model').reload();\n                                    if (response.message) {\n                                        $.Calvanex.showSuccess(response.message);\n                                    }\n                                } else if (response.status && response.status.errorMessage) {\n                                    $.Calvanex.showError(response.status.errorMessage);\n                                }\n\n                                $('#upload-save-button').prop(\"disabled\", false).removeClass('ui-state-disabled');\n                                dialog.data('in-progress', false);\n                                dialog.olimpdialog('close');\n\n                                var table = $('#groups-table').data('viewModel');\n                                table.reload();\n                            }\n                        });\n                    },\n                    '");
            @__w.Write(Calvanex.I18N.Calvanex.Group.UploadCancleTitle);
            @__w.Write("': function() {\n                        $(this).olimpdialog('close');\n                    }\n                }\n            });\n\n            $('#study-flow-name').combobox({\n                autocompleteWithValue: true,\n                selectAutofocus: false,\n                source: function (request, response) {\n                    $.post('");
            @__w.Write(this.Url.Action("LookupStudyFlowIds"));
            @__w.Write("',\n                        { filter: request.term },\n                        response);\n                }\n            });\n\n            $('#send-to-study-flow-dialog').olimpdialog({\n                autoOpen: false,\n                width: 600,\n                title: '");
            @__w.Write(Calvanex.I18N.Calvanex.Group.SendToStudyFlow);
            @__w.Write("',\n                beforeClose: function () {\n                    $('#count-of-employees').text('-');\n                    $('#study-flow-name').val('');\n                    $('#study-flow-name').data('ui-combobox').textBox.val('');\n                },\n                resizable: false,\n                modal: true,\n                buttons: {\n                    '");
            @__w.Write(Calvanex.I18N.Calvanex.Group.Send);
            @__w.Write("': function () {\n\n                        if ($('#study-flow-name').val() === \"\") {\n                            $.Calvanex.showError('");
            @__w.Write(Calvanex.I18N.Calvanex.Monitoring.NoStreamSelected);
            @__w.Write("');\n                            return;\n                        }\n\n                        var data = [\n                            'studyFlowId=' + $('#study-flow-name').val(),\n                            $.map(modelToSend.selectedIds, function (id) { return 'objects=' + id; }).join('&')\n                        ];\n\n                        $.post('");
            @__w.Write(this.Url.Action("SendToStudyFlow"));
            @__w.Write("', data.join('&'), function (res) {\n                            if (res.Status !== 'success') {\n                                $.Calvanex.showError(res.Message);\n                            } else {\n                                $.Calvanex.showSuccess(res.Message);\n                            }\n                        });\n                    },\n                    '");
            @__w.Write(Calvanex.I18N.PlatformShared.Close);
            @__w.Write("': function () {\n                        $(this).olimpdialog('close');\n                    }\n                }\n            });\n        });\n\n        function openFromFileDialog() {\n            $('#upload-study-flow-dialog').olimpdialog('open');\n        }\n\n        function openSendToStudyFlowDialog(model) {\n            modelToSend = model;\n            if (modelToSend.selectedIds.length < 1) {\n                $.Calvanex.showWarning('");
            @__w.Write(Calvanex.I18N.Calvanex.Group.NotSelectedGroup);
            @__w.Write("');\n                return;\n            }\n            var ids = $.map(modelToSend.selectedIds, function (id) { return 'objects=' + id; });\n            $.post('");
            @__w.Write(this.Url.Action("CountOfEmployeesToSend"));
            @__w.Write("', ids.join('&'), function (res) {\n                if (res.Status !== 'success') {\n                    $.Calvanex.showWarning('");
            @__w.Write(Calvanex.I18N.Calvanex.Group.NotEmployeesInGroup);
            @__w.Write("');\n                    return;\n                }\n                else {\n                    $('#count-of-employees').text(res.countEmployees);\n                    $('#send-to-study-flow-dialog').olimpdialog('open');\n                }\n            });\n        }\n\n        function showDialogInfo(msg, dialogTitle) {\n            var accordionMessages = convertMessagesForAccordionModal(JSON.parse(msg));\n\n            $('#modalAccordion .oks-modal-title').text(dialogTitle);\n\n            window.calvanexModalService.openWithAccordion(\"modalAccordionWrapper\", accordionMessages);\n        }\n\n        function updateFilterAfterRemove(removeIds) {\n            var viewFilter = $('#scrolling-groups-view-filter')[0];\n            var filterViewModel = ko.dataFor($('#filter-block')[0]);\n\n            viewFilter.items = viewFilter.items.filter(function (e) {\n                var result = false;\n                removeIds.forEach(function (id) {\n                    result = result || (id == e.id);\n                });\n                return !result;\n            });\n\n            if (viewFilter.items.filter(function (i) { return i.selected; }).length == 0) {\n                var tableModel = $('#groups-table').data('viewModel');\n                filterViewModel.searchData.GroupIds([]);\n                viewFilter.items = [];\n                tableModel.requestData(ko.mapping.toJS(filterViewModel.searchData));\n            }\n               \n        }\n    </script>\n    <style>\n        #scrolling-groups-filter-modal {\n            display: none;\n        }\n    </style>\n");
        }
        
        private void @__BuildControl__bctrl_5(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__bctrl_5));
        }
        
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(Calvanex.Groups.Views.Group.IndexPage.__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(Calvanex.Groups.Views.Group.IndexPage.__fileDependencies);
            this.Request.ValidateInput();
        }
        
        public override int GetTypeHashCode() {
            return 662522271;
        }
    }
}

#pragma warning restore 1591
