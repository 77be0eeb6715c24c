using System.Globalization;

namespace Calvanex.Appointments.Views.Appointment
{
    using System;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.SessionState;
    using System.Web.UI;

    using Calvanex.Appointments.ViewModels;
    using Calvanex.Core.Mvc;
    using Calvanex.I18N;
    using Calvanex.UI.Helpers;
    using Calvanex.UI.LearningCenter.Helpers;

    using LocalizedStrings = Calvanex.I18N.Calvanex;
    using DomainGroup = Calvanex.I18N.Domain.Group;
    using DomainAppointment = Calvanex.I18N.Domain.Appointment;

    public class IndexPage : CalvanexViewPage<AppointmentIndexViewModel>, IRequiresSessionState, IHttpHandler
    {
        private static bool __initialized;
        private static object __stringResource;
        private static object __fileDependencies;
        private static int __autoHandlers;

        #pragma warning disable 1591
        public IndexPage()
        {
            this.AppRelativeVirtualPath = "~/Views/Appointment/Index.aspx";
            if ((__initialized == false))
            {
                string[] dependencies = new string[2];
                dependencies[0] = "/Views/Shared/Register.master";
                dependencies[1] = "~/Views/Appointment/Index.aspx";
                __fileDependencies = this.GetWrappedFileDependencies(dependencies);
                __initialized = true;
            }
        }

        static IndexPage()
        {
        }

        [Obsolete]
        protected override int AutoHandlers
        {
            get
            {
                return __autoHandlers;
            }
            set
            {
                __autoHandlers = value;
            }
        }

        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }
        
        protected global::System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        private void BuildControlTree(IndexPage ctrl)
        {
            this.MasterPageFile = "/Views/Shared/Register.master";
            this.InitializeCulture();
            this.AddContentTemplate(
                "Calvanex_Register_Css", 
                new CompiledTemplateBuilder(new BuildTemplateMethod(this.BuildCssContent)));

            ctrl.AddParsedSubObject(new LiteralControl("\n\n"));
            this.AddContentTemplate(
                "Calvanex_Register_Content", 
                new CompiledTemplateBuilder(new BuildTemplateMethod(this.BuildMainContent)));
        }

        private void BuildCssContent(Control container)
        {
            ((IParserAccessor)container).AddParsedSubObject(new LiteralControl("\n    <style>\n        .hide-elements {\n            display: none;\n        }\n    </style>\n"));
        }

        private void RenderMainContent(HtmlTextWriter output, Control parameterContainer)
        {
            output.Write("\n    ");
            ((PlatformHelper)this.Platform).RenderExtensions("/valritia-webcomponents");
            output.Write(
                "<calvanex-modal-confirm\r\n        id=\"modalMassDeleteConfirmWrapper\"\r\n        modal-id=\"modalMassDeleteConfirm\"\r\n        message=\"");
            output.Write(LocalizedStrings.Appointment.ConfirmMassDelete);
            output.Write("\"\r\n        optional-message=\"");
            output.Write(PlatformShared.ConfirmAction);
            output.Write("\"\r\n        locale=\"");
            output.Write(CultureInfo.CurrentUICulture.Name);
            output.Write("\"\r\n        cancel-button-title=\"");
            output.Write(PlatformShared.Back);
            output.Write("\"\r\n        confirm-button-title=\"");
            output.Write(PlatformShared.Delete);
            output.Write(
                "\">\n    </calvanex-modal-confirm>\n    <calvanex-modal-confirm\r\n        id=\"modalDeleteConfirmWrapper\"\r\n        modal-id=\"modalDeleteConfirm\"\r\n        message=\"");
            output.Write(LocalizedStrings.Appointment.ConfirmDelete);
            output.Write("\"\r\n        optional-message=\"");
            output.Write(PlatformShared.ConfirmAction);
            output.Write("\"\r\n        locale=\"");
            output.Write(CultureInfo.CurrentUICulture.Name);
            output.Write("\"\r\n        cancel-button-title=\"");
            output.Write(PlatformShared.Back);
            output.Write("\"\r\n        confirm-button-title=\"");
            output.Write(PlatformShared.Delete);
            output.Write(
                "\">\n    </calvanex-modal-confirm>\n\n    <div id=\"edit-dialog\" style=\"display:none\" class=\"without-padding\" data-afterapply=\"function() { $('.period-picker').datepicker({ changeMonth: true, changeYear: true }) }\">\n        <div class=\"tabs-navigator\">\n            <div class=\"back-container d-none\">\n                <div class=\"back-div icon icon-back icon-back-align\"></div>\n            </div>\n            <div class=\"tab-container\">\n                <div class=\"tab main-tab\">\n                    <div>\n                        ");
            this.Html.RenderPartial("Edit", new AppointmentEditViewModel());
            output.Write("</div>\n                </div>\n                <div id=\"group-tree-tab\" class=\"tab not-main-tab\" style=\"display: none\">\n                    <div class=\"tab-view\">\n                        <div class=\"tab-content\">\n                            <h1>");
            output.Write(LocalizedStrings.Group.SelectGroup);
            output.Write("</h1>\n                            ");
            ScrollingOptions scrollingOptions =
                new ScrollingOptions
                {
                    Id = "scrolling-group",
                    Search = true,
                    Checkboxes = false,
                    FixedHeight = true,
                    Height = 244,
                    Locale = CultureInfo.CurrentUICulture.Name
                };
            ScrollingHelper.VirtualScrolling(this.Html, scrollingOptions);
            output.Write("</div>\n                        <div class=\"tab-footer\">\n                            <div class=\"tab-buttons\">\n                                <button type=\"button\" class=\"calvanex-button confirm-button\" role=\"button\" aria-disabled=\"false\">\n                                    <span class=\"calvanex-button-text\">");
            output.Write(DomainGroup.Select);
            output.Write("</span>\n                                </button>\n                                <button type=\"button\" class=\"calvanex-button cancel-button\" role=\"button\" aria-disabled=\"false\">\n                                    <span class=\"calvanex-button-text\">");
            output.Write(DomainGroup.Cancel);
            output.Write("</span>\n                                </button>\n                            </div>\n                        </div>\n                    </div>\n                </div>\n            </div>\n        </div>\n    </div>\n    \n    <div id=\"scrolling-groups-filter-modal\" class=\"hide-elements\">\n        ");
            ScrollingOptions scrollingOptionsFilter =
                new ScrollingOptions
                {
                    Id = "scrolling-groups-filter",
                    Search = true,
                    Buttons = true,
                    Height = 500,
                    Locale = CultureInfo.CurrentUICulture.Name
                };
            ScrollingHelper.VirtualScrolling(this.Html, scrollingOptionsFilter);
            output.Write("</div>\n\n     ");
            using (this.Html.BeginForm("Index", "Appointment", FormMethod.Get, new { autocomplete = "off" }))
            {
                output.Write("<h1>");
                output.Write(LocalizedStrings.Appointment.Appointments);
                output.Write("</h1>\n    <div class=\"block\">\n        <div id=\"filter-block\">\n            <table class=\"form-table\">\n               <tr class=\"first\">\n                        <th>");
                output.Write(LocalizedStrings.Appointment.Profile);
                output.Write("</th>\n                        <td>\n                            ");
                output.Write(
                    this.Html.DropDownListFor(m => m.ProfileId, this.Model.Profiles, LocalizedStrings.Appointment.AllProfiles, new { data_bind = "value: searchData.ProfileId", id = "profile-filter" }));
                output.Write("\n                        </td>\n                </tr>\n                <tr>\n                    <th>");
                output.Write(DomainAppointment.Name);
                output.Write("</th>\n                    <td>\n                        <input type=\"text\" data-bind=\"value: searchData.Filter\" />\n                    </td>\n                </tr>\n                <tr>\n                    <th>");
                output.Write(LocalizedStrings.Group.GroupFilter);
                output.Write("</th>\n                    <td>\n                        ");
                ScrollingOptions scrollingGroupsView =
                    new ScrollingOptions
                    {
                        Id = "scrolling-groups-view",
                        ScrollingContainerId = "scrolling-groups-view-container",
                        ViewOnly = true,
                        ButtonLinkId = "scrolling-groups-filter-btn",
                        ButtonLinkTitle = LocalizedStrings.Appointment.GroupBtn,
                        Locale = CultureInfo.CurrentUICulture.Name
                    };
                ScrollingHelper.VirtualScrolling(this.Html, scrollingGroupsView);
                output.Write("</td>\n                </tr>\n                <tr class=\"last\">\n                    <td colspan=\"2\">\n                        <button type=\"button\" data-bind=\"click: applyFilter\">");
                output.Write(LocalizedStrings.Appointment.Search);
                output.Write("</button>\n                        <button type=\"button\" data-bind=\"click: clearFilter\">");
                output.Write(LocalizedStrings.Appointment.Clear);
                output.Write("</button>\n                    </td>\n                </tr>\n            </table>\n        </div>\n\n        <div id=\"info-dialog\" class=\"without-padding\">\n            <div style=\"overflow-y:auto;\">\n                <table class=\"form-table\"></table>\n            </div>\n        </div>\n\n        <script type=\"text/html\" id=\"profiles-list-template\">\n            <span data-bind=\"text: function() { return $data.ProfilesList().replace(/#/g, ', '); }()\"></span>\n        </script>\n\n    ");
                this.Html.RenderPartial(
                    "MassEditAppointments",
                    new AppointmentMassEditViewModel
                    {
                        DoNotAddAppointmentsToGroup = this.Model.DoNotAddAppointmentsToGroup
                    });
                TableOptions tableOptions =
                    new TableOptions
                    {
                        SelectUrl = this.Url.Action("GetAppointments"),
                        Checkboxes = true,
                        Adding =
                            new AddingOptions
                            {
                                Text = LocalizedStrings.Appointment.Add,
                                New = new { Id = 0, Name = string.Empty, GroupName = string.Empty, Comment = string.Empty }
                            },
                        DefaultSortColumn = "Name",
                        PagingAllowAll = true,
                        Columns =
                            new[]
                                {
                                    new ColumnOptions("Name", DomainAppointment.Name, null, true, null),
                                    new ColumnOptions("ProfilesList", LocalizedStrings.Appointment.Profiles, null, false, null)
                                        {
                                            TemplateId =
                                                "profiles-list-template"
                                        },
                                    new ColumnOptions("GroupName", DomainAppointment.Group, null, true, null), 
                                },
                        Actions =
                            new RowAction[]
                                {
                                    new EditAction(
                                        "edit-dialog", 
                                        new DialogOptions
                                            {
                                                Title = LocalizedStrings.Appointment.Edit, 
                                                Width = "647px", 
                                                Height = "480", 
                                                AddingTitle = LocalizedStrings.Appointment.Create
                                            },
                                        null)
                                        {
                                            OnOpen = "function(ev) { onOpen(ev); }"
                                        }, 
                                    new DeleteAction(
                                        this.Url.Action("Delete"), 
                                        LocalizedStrings.Appointment.ConfirmDelete, 
                                        "function getData(row){return {id: row.Id(), name: row.Name()}}", 
                                        null,
                                        null) 
                                        {
                                            ConfirmModalId = "modalDeleteConfirm",
                                            Notification = $@"{{notufyId:""success-remove-notify"", message: ""{LocalizedStrings.Appointment.AppointmentSuccessfullyDeleted}"", notifyType: $.Calvanex.messageNotifyType.success,duration: 5000}}"
                                        }
                                },
                        TableActions =
                            new TableAction[]
                                {
                                    new CustomTableAction("massEditAppointments", null, LocalizedStrings.Appointment.MassEditButton, null),
                                    new MassDeleteAction(
                                        this.Url.Action("MassDeleteAppointments"), 
                                        LocalizedStrings.Appointment.ConfirmMassDelete, 
                                        PlatformShared.Delete) 
                                        {
                                            MessageIfNothingSelected = LocalizedStrings.Appointment.NoAppointmentSelected, 
                                            Notification = $@"{{notufyId:""success-remove-notify"", message: ""{LocalizedStrings.Appointment.AppointmentsSuccessfullyDeleted}"", notifyType: $.Calvanex.messageNotifyType.success,duration: 5000}}",
                                            ConfirmModalId = "modalMassDeleteConfirm"
                                        }
                                }
                    };
                this.Html.Table(tableOptions, new { id = "appointments-table" });
                output.Write("<calvanex-notify id=\"success-remove-notify\" top=\"20px\" margin=\"0 100px\"></calvanex-notify>\n    </div>\n    ");
            }

            output.Write("<script type=\"text/javascript\">\n        $(function () {\n            $('#filter-block').collapsibleBlock({ headerText: \"");
            output.Write(LocalizedStrings.Appointment.FilterParams);
            output.Write("\", initialyExpanded: true });\n            $('#filter-block button').olimpbutton();\n            $('#profile-filter').combobox();\n\n            var tableModel = $('#appointments-table').data('viewModel');\n           \n            var filterViewModel = { \n                searchData: {\n                    GroupIds: ko.observable(''),\n                    Filter: ko.observable(''),\n                    ProfileId: ko.observable(),\n                    __callback: function() {\n                        $.Calvanex.closeWarnings();\n                        if (!tableModel.rowsCount()) {\n                            $.Calvanex.showWarning('");
            output.Write(PlatformShared.NoResultsFound);
            output.Write("'); \n                        }\n                    }\n                },\n\n                applyFilter: function () {                    \n                    var virtualScroll = $(\"#scrolling-groups-filter\")[0];\n                    var selected = virtualScroll.selected;\n\n                    var groups = \"\";\n                    for (var i = 0; i < selected.length; i++) {\n                        groups += selected[i].id + \"_\";\n                    }\n\n                    if (selected.length > 0)\n                        groups = groups.substring(0, groups.length - 1);\n\n                    this.searchData.GroupIds(groups);\n                    tableModel.requestData(ko.mapping.toJS(this.searchData));\n                },\n\n                clearFilter: function () {\n                    var vsFilter = $('#scrolling-groups-filter')[0];\n                    vsFilter.items = [];\n\n                    var vsFilterView = $('#scrolling-groups-view')[0];\n                    vsFilterView.items = [];\n                   \n                    this.searchData.GroupIds([]);\n                    $(\"#scrolling-groups-view-container\").hide();\n                    \n                    $('#profile-filter').combobox(\"select\");\n                    this.searchData.Filter(\"\");\n                    tableModel.requestData({ __callback: this.searchData.__callback });\n                }\n            };\n\n            ko.applyBindings(filterViewModel, $('#filter-block')[0]);        \n        });\n    </script>\n\n    <script type=\"text/javascript\">\n        $('#scrolling-groups-filter-modal').olimpdialog({\n            autoOpen: false,\n            width: 610,\n            title: '");
            output.Write(DomainGroup.TitleTreeDialog);
            output.Write("',\n            resizable: false,\n            modal: true,\n            minHeight: 310,\n            buttons: {\n                '");
            output.Write(LocalizedStrings.Shared.ChooseBtn);
            output.Write("': function () {\n                    $(\"#scrolling-groups-view-container\").show();\n\n                    var vsFilter = document.getElementById(\"scrolling-groups-filter\");\n                    var vsFilterView = document.getElementById(\"scrolling-groups-view\");\n\n                    vsFilterView.items = vsFilter.branches;\n\n                    if (vsFilterView.items.length === 0)\n                        $(\"#scrolling-groups-view-container\").hide();\n\n                    $(this).olimpdialog('close');\n                },\n                '");
            output.Write(LocalizedStrings.Shared.CancelBtn);
            output.Write("': function () {\n                    $(this).olimpdialog('close');\n                }\n            },\n            onOpen: function (event) {\n                var vsFilter = $(\"#scrolling-groups-filter\")[0];\n\n                var spinerContainer = $('#scrolling-groups-filter-modal');\n                $.Calvanex.showAbsoluteSpinner(spinerContainer);\n\n                var dialog = event.uiDialog[0];\n                $.post('/Admin/GroupsTreeData/GetScrollGroupsAssignedToCurrentSystemUserPlusEmptyNode', function (json) {\n                    var scrollingView = $(\"#scrolling-groups-view\")[0];\n                    var selected = scrollingView.selected;\n\n                    if (selected && selected.length > 0) {\n                        for (var i = 0; i < json.length; i++) {\n                            for (var j = 0; j < selected.length; j++) {\n                                if (selected[j].id === json[i].id) {\n                                    json[i].selected = true;\n                                    break;\n                                }\n                            }\n                        }\n                    }\n\n                    vsFilter.items = json;\n                    $.Calvanex.hideAbsoluteSpinner(spinerContainer);\n                    $(dialog).position({ my: \"center center\", at: \"center center\", of: window });\n                });\n            }\n        });\n\n        $('#scrolling-groups-filter-btn').click(function () {\n            $('.hide-elements').removeClass('hide-elements');\n            $('#scrolling-groups-filter-modal').olimpdialog('open');\n        });\n\n        $('#edit-dialog').on('beforeSubmit', function () {\n            var groupView = $(\"#scrolling-group-view\")[0];\n            var items = groupView.items;\n            if (items.length > 0)\n                $(\"#GroupId\").val(items[items.length - 1].id);\n\n            if (items && items.length === 0)\n                $(\"#GroupId\").val('');\n\n            return true;\n        });\n\n        $('#edit-dialog').on('afterApply', function () {\n            $.Calvanex.Tooltip.Init($(\".profile-tooltip\"), \"tooltip\");\n\n            $('#profiles').multiselect({\n                createOnEnter: false,\n                separator: \"#\",\n                url: '");
            output.Write(this.Url.Action("LookupProfile"));
            output.Write("'\n            });\n        });\n\n        function showDialogInfo(msg) {\n            var dialog = $('#info-dialog'),\n                container = $('#info-dialog table.form-table');\n            dialog.olimpdialog({\n                title: '");
            output.Write(LocalizedStrings.Appointment.AppointmentMassEditResultTitle);
            output.Write(" ',\n                autoOpen: false,\n                draggable: false,\n                resizable: false,\n                modal: true,\n                width: 600,\n                fixedHeight: 0.4,\n                buttons: {\n                    '");
            output.Write(PlatformShared.Close);
            output.Write("': function () { $(this).olimpdialog('close'); }\n                }\n            });\n            container.empty();\n            container.append(msg);\n            dialog.olimpdialog('open');\n        }\n    </script>\n");
        }

        private void BuildMainContent(Control container)
        {
            container.SetRenderMethodDelegate(new RenderMethod(this.RenderMainContent));
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(__stringResource, 0);
            this.BuildControlTree(this);
            this.AddWrappedFileDependencies(__fileDependencies);
            this.Request.ValidateInput();
        }

        public override int GetTypeHashCode()
        {
            return 735524048;
        }
    }
}
