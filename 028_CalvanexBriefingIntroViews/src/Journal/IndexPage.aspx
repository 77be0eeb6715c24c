<%@ Page Language="C#" MasterPageFile="/Views/Shared/BriefingIntro.master"
    AutoEventWireup="true" Inherits="Calvanex.Briefing.Intro.Views.Journal.IndexPage" %>

<%@ Import Namespace="Calvanex.UI.Helpers" %>
<%@ Import Namespace="Calvanex.I18N.Calvanex.BriefingIntro" %>
<%@ Import Namespace="Calvanex.Briefing.Intro.ViewModels" %>

<asp:Content runat="server" ContentPlaceHolderID="Calvanex_BriefingIntro_Css">
    <style>
        .hide-elements {
            display: none;
        }
    </style>
</asp:Content>

<asp:Content runat="server" ContentPlaceHolderID="Calvanex_BriefingIntro_Js">
    <% Platform.RenderExtensions("/calvanex/briefing-intro/briefing-journal"); %>
</asp:Content>

<asp:Content runat="server" ContentPlaceHolderID="Calvanex_BriefingIntro_Content">
    <script type="text/html" id="briefing-info-action">
        <a href="#" class="icon icon-stats action" title="<%= Common.BriefingInfo %>"
           data-bind="click: function () { 
                var url = '<%= Url.Action("GetBriefingResultInfo") %>';
                showBriefingInfo(url, $data.Id(), $data.FullName());
            }">
        </a>
    </script>

    <% if (Model.AllowGenerateReport) { %>
    <form action="<%= Url.Action("Generate", "ReportGenerator") %>" id="briefingintro-form" autocomplete="off" method="post">
    <% } %>
    <h1><%= Common.Journal %></h1>
    <div class="block">
        <% if (Model.AllowGenerateReport) { %>
            <div id="report-block" class="hide-elements">
                <input type="hidden" name="SortColumn" id="sort-column"/>
                <input type="hidden" name="SortAsc" id="sort-asc"/>
                <table class="form-table">
                    <tr>
                        <th><%= Common.Template %></th>
                        <td>
                            <% Html.RenderAction("InPlace", "BriefingIntroReportManager"); %></td>
                    </tr>
                    <tr>
                        <th><%= Common.BriefingReportInstructorName %></th>
                        <td>
                            <div>
                                <%= Html.TextBoxFor(m => m.InstructorName, new { id="instructor-name", style = "width:100%" }) %>
                            </div>
                        </td>
                    </tr>
                    <tr>
                        <th><%= Common.BriefingReportCompany %></th>
                        <td>
                            <div>
                                <%= Html.TextBoxFor(m => m.Company, new { id="report-company-name", style = "width:100%" }) %>
                            </div>
                        </td>
                    </tr>
                    <tr>
                        <th style="width: 250px; white-space: normal;"><%= Common.BriefingReportCompanySubdivision %></th>
                        <td>
                            <div>
                                <%= Html.TextBoxFor(m => m.CompanySubdivisionForBriefing, new { id="report-company-subdivison-for-briefing", style = "width:100%" }) %>
                            </div>
                        </td>
                    </tr>
                
                    <tr>
                        <th><%= Common.AllResults %></th>
                        <td class="checkbox">
                            <%= Html.CheckBoxFor(m => m.AllEntities, new { data_bind = "checked: protocolAllResults", style = "margin-right: 10px; vertical-align: middle;" }) %>
                            <div class="visible-inline-block" data-bind="visible: protocolAllResults">
                                <div class="calvanex-validation-error"><%= Html.ValidationMessageFor(m => m.RangeBegin) %></div>
                                <div class="calvanex-validation-error"><%= Html.ValidationMessageFor(m => m.RangeEnd) %></div>
                                <label><%= Calvanex.I18N.Calvanex.Report.RangeBeginName %></label>
                                <%= Html.TextBoxFor(m => m.RangeBegin, new { data_bind = "value: protocolRangeBegin", style = "border: 1px solid #ccc;" }) %>
                                <label><%= Calvanex.I18N.Calvanex.Report.RangeEndName %></label>
                                <%= Html.TextBoxFor(m => m.RangeEnd, new { data_bind = "value: protocolRangeEnd", style = "border: 1px solid #ccc;" }) %>
                            </div>
                        </td>
                    </tr>
                    <tr class="last">
                        <td colspan="2">
                            <button type="button" id="generate-report-button" class="link-button calvanex-button"><%= Common.GenerateButton %></button>
                        </td>
                    </tr>
                </table>
            </div>
        <% } %>
        <div id="search-block" class="hide-elements">
            <table class="form-table">
                <tr class="first">
                    <th><%= Common.FullName %></th>
                    <td>
                        <input id="employee-name" name="FullNameFilter" style="width:100%" type="text" data-bind="value: searchData.FullName"/>
                    </td>
                </tr>
                <tr>
                    <th><%= Common.BirthDate %></th>
                    <td class="date-span">
                        <input type="text" name="BirthDateFilter" data-bind="value: searchData.BirthDate"/>
                    </td>
                </tr>
                <tr>
                    <th><%= Common.Company %></th>
                    <td>
                        <input id="company-name" name="CompanyFilter" style="width:100%" type="text" data-bind="value: searchData.CompanyName"/>
                    </td>
                </tr>
                <tr>
                    <th><%= Common.Subdivision %></th>
                    <td>
                        <input id="subdivision-name" name="SubdivisionFilter" style="width:100%" type="text" data-bind="value: searchData.SubdivisionName"/>
                    </td>
                </tr>
                <tr>
                    <th><%= Common.Placement %></th>
                    <td>
                        <input id="placement-name" name="PlacementFilter" style="width:100%" type="text" data-bind="value: searchData.PlacementName"/>
                    </td>
                </tr>
                <tr>
                    <th><%= Common.Appointment %></th>
                    <td>
                        <input id="appointment-name" name="AppointmentFilter" style="width:100%" type="text" data-bind="value: searchData.AppointmentName"/>
                    </td>
                </tr>
                <tr>
                    <th><%= Common.Number %></th>
                    <td>
                        <input id="employee-number" style="width:100%" name="NumberFilter" type="text" data-bind="value: searchData.Number"/>
                    </td>
                </tr>
                <tr id="period">
                    <th class="period-head"><%= Common.BriefingDate %></th>
                    <td class="date-span">
                        <div class="set-period-menu">
                            <a class="set-period-button" href="#" data-bind="click: setPeriodWeek"><%= Common.Week %></a>
                            <a class="set-period-button" href="#" data-bind="click: setPeriodMonth"><%= Common.Month %></a>
                            <a class="set-period-button" href="#" data-bind="click: setPeriodYear"><%= Common.Year %></a>
                        </div>
                        <div>
                            <span><%= Common.PeriodBegin %></span>
                            <input type="text" name="BriefingStartFilter" data-bind="value: searchData.DateStart" />
                            <span><%= Common.PeriodEnd %></span>
                            <input type="text" name="BriefingEndFilter" data-bind="value: searchData.DateEnd" />
                        </div>
                    </td>
                </tr>
                <tr>
                    <th><%= Common.BriefingName %></th>
                    <td>
                        <input id="briefing-name" name="BriefingNameFilter" type="text" data-bind="value: searchData.BriefingName"/>
                    </td>
                </tr>
                <tr class="last">
                    <td colspan="2">
                        <button type="button" data-bind="click: applyFilter"><%= Common.Search %></button>
                        <button type="button" data-bind="click: clearFilter"><%= Common.Clear %></button>
                    </td>
                </tr>
            </table>
        </div>

        <% Html.Table(new TableOptions
        {
            RowId = "Id",
            Checkboxes = true,
            DefaultSortColumn = "BriefingFullName",
            CheckboxesName = "BriefingResults",
            RowsHighlighting = true,
            SelectUrl = Url.Action("GetEmployees"),
            GroupBy = "FullName",
            Columns = new[]
            {
                new ColumnOptions("BriefingFullName", Common.BriefingText, null, true, null),
                new ColumnOptions("Timestamp", Common.BriefingDateText, null, true, null),
                new ColumnOptions("CompanyName", Common.Company, null, false, null),
                new ColumnOptions("PlacementName", Common.Placement, null, false, null),
                new ColumnOptions("AppointmentName", Common.Appointment, null, false, null)
            },
            Actions = new RowAction[]
            {
                new TemplateAction("briefing-info-action")
            },
            TableActions = new TableAction[]
            {        
                 new MassDeleteAction(Url.Action("MassDelete"), Common.ConfirmMassDelete, Common.Delete)
                 {
                    MessageIfNothingSelected = Common.NoBriefingsSelected,
                    SuccessMessage = Common.BriefingsSuccessfullyDeleted,
                 }
            }
        }, new { id = "archive-results" }); %>
    </div>
    <% if (Model.AllowGenerateReport) { %>
    </form>
    <% } %>

    <div id="briefing-info-dialog" class="hide-elements">
        <div id="employee-info">
            <h1 data-bind="text: FullName"></h1>
            <div class="block">
                <table class="form-table">
                    <tr class="first">
                        <th><%= Common.Company %></th>
                        <td data-bind="text: CompanyName"></td>
                    </tr>
                    <tr>
                        <th><%= Common.Subdivision %></th>
                        <td data-bind="text: SubdivisionName"></td>
                    </tr>
                    <tr>
                        <th><%= Common.Placement %></th>
                        <td data-bind="text: PlacementName"></td>
                    </tr>
                    <tr>
                        <th><%= Common.Appointment %></th>
                        <td data-bind="text: AppointmentName"></td>
                    </tr>
                    <tr>
                        <th><%= Common.Number %></th>
                        <td data-bind="text: Number"></td>
                    </tr>
                    <tr>
                        <th><%= Common.HireDate %></th>
                        <td data-bind="text: HireDate"></td>
                    </tr>
                    <tr>
                        <th><%= Common.BriefingBeginDate %></th>
                        <td data-bind="text: BriefingBeginDate"></td>
                    </tr>
                    <tr>
                        <th><%= Common.BriefingEndDate %></th>
                        <td data-bind="text: BriefingEndDate"></td>
                    </tr>
                    <tr class="last">
                        <td colspan="2">
                            <table class="briefing-results-photos">
                                <tr class="last">
                                    <td class="briefing-results-photo-container">
                                        <img data-bind="attr: { src: AuthEvidence }" alt="<%= Common.AuthEvidence %>" title="<%= Common.AuthEvidence %>"/>
                                    </td>
                                    <td class="briefing-results-photo-container">
                                        <img data-bind="attr: { src: ResultEvidence }" alt="<%= Common.ResultEvidence %>" title="<%= Common.ResultEvidence %>"/>
                                    </td>
                                </tr>
                            </table>
                        </td>
                    </tr>
                </table>
            </div>
        </div>
    </div>
    
    <script type="text/javascript">
        function Validate(selector) {
            $(selector).valid();
        }

        var protocolModel = {
            protocolAllResults: ko.observable(false),
            protocolRangeBegin: ko.observable(1),
            protocolRangeEnd: ko.observable(1000)
        };

        $(document).ready(function () {
            if ($('#report-block').length > 0)
                ko.applyBindings(protocolModel, $('#report-block')[0]);

            $('#generate-report-button').on('click', function () {
                var form = $('#briefingintro-form');
                var table = getTableViewModel();
                $("#sort-column").val(table.sorting().name);
                $("#sort-asc").val(table.sorting().asc);
                form.submit();
            });

            var getTableViewModel = function () {
                return $('#archive-results').data('viewModel');
            };

            var markButton = function (domElement) {
                $(".set-period-button").css("font-weight", "normal");

                if (domElement)
                    $(domElement).css("font-weight", "bold");
            }

            var viewModel = {
                searchData: {
                    FullName: ko.observable(),
                    BirthDate: ko.observable(),
                    CompanyName: ko.observable(),
                    SubdivisionName: ko.observable(),
                    PlacementName: ko.observable(),
                    AppointmentName: ko.observable(),
                    Number: ko.observable(),
                    DateStart: ko.observable(),
                    DateEnd: ko.observable(),
                    BriefingName: ko.observable(),
                    __callback: function () {
                        var viewModel = getTableViewModel();
                        if (!viewModel.rowsCount()) {
                            $.Calvanex.showWarning('<%= Calvanex.I18N.PlatformShared.NoResultsFound %>');
                        }
                    }
                },
                applyFilter: function () {
                    var data = ko.mapping.toJS(this.searchData),
                        viewModel = getTableViewModel();
                    data.BriefingName = $('#briefing-name').data().uiCombobox.textBox.val();
                    data.Number = $('#employee-number').data().uiCombobox.textBox.val();
                    viewModel.requestData(data);
                },
                clearFilter: function () {
                    var viewModel = getTableViewModel();

                    this.searchData.FullName("");
                    this.searchData.BirthDate("");
                    this.searchData.CompanyName("");
                    this.searchData.SubdivisionName("");
                    this.searchData.PlacementName("");
                    this.searchData.AppointmentName("");
                    this.searchData.Number("");
                    this.searchData.DateStart("");
                    this.searchData.DateEnd("");
                    this.searchData.BriefingName("");

                    $('#employee-number').data().uiCombobox.textBox.val("");
                    viewModel.requestData({ __callback: this.searchData.__callback });
                },
                setPeriod: function (dateBegin, dateEnd, elementToMark) {
                    this.searchData.DateStart(dateBegin.toFormattedString("dd.mm.yyyy"));
                    this.searchData.DateEnd(dateEnd.toFormattedString("dd.mm.yyyy"));
                    markButton(elementToMark);
                },
                setPeriodWeek: function (item, event) {
                    var period = 6;
                    var dateBegin = new Date();
                    dateBegin.setDate(dateBegin.getDate() - period);
                    this.setPeriod(dateBegin, new Date(), event.target);
                },
                setPeriodMonth: function (item, event) {
                    var period = 1;
                    var dateBegin = new Date();
                    dateBegin.setMonth(dateBegin.getMonth() - period);
                    dateBegin.setDate(dateBegin.getDate() + 1);
                    this.setPeriod(dateBegin, new Date(), event.target);
                },
                setPeriodYear: function (item, event) {
                    var period = 1;
                    var dateBegin = new Date();
                    dateBegin.setFullYear(dateBegin.getFullYear() - period);
                    dateBegin.setDate(dateBegin.getDate() + 1);
                    this.setPeriod(dateBegin, new Date(), event.target);
                }
            };

            viewModel.searchData.DateStart.subscribe(function () {
                markButton(null);
            });

            viewModel.searchData.DateEnd.subscribe(function () {
                markButton(null);
            });

            protocolModel.protocolRangeBegin.subscribe(function () {
                Validate("#RangeBegin");
                if (protocolModel.protocolRangeEnd().length > 0) {
                    Validate("#RangeEnd");
                }
            });
            protocolModel.protocolRangeEnd.subscribe(function () {
                Validate("#RangeEnd");
                if (protocolModel.protocolRangeBegin().length > 0) {
                    Validate("#RangeBegin");
                }
            });

            var briefingResultViewModel = {
                FullName: ko.observable(''),
                CompanyName: ko.observable(''),
                SubdivisionName: ko.observable(''),
                PlacementName: ko.observable(''),
                AppointmentName: ko.observable(''),
                Number: ko.observable(''),
                HireDate: ko.observable(''),
                AuthEvidence: ko.observable(''),
                ResultEvidence: ko.observable(''),
                BriefingBeginDate: ko.observable(''),
                BriefingEndDate: ko.observable('')
            };

            ko.applyBindings(briefingResultViewModel, $('#briefing-info-dialog')[0]);

            $.i18n.loadNamespace("Calvanex.Briefing.Intro.I18N", function () {
                var searchBlock = $('#search-block');

                ko.applyBindings(viewModel, searchBlock[0]);
                searchBlock.collapsibleBlock({ headerText: $.i18n.t('Calvanex.Briefing.Intro.I18N:JournalSearch') });
                searchBlock.find('[name="BirthDateFilter"]').datepicker({ changeMonth: true, changeYear: true, yearRange: "1920:+0" }).mask("99.99.99?99");
                searchBlock.find('#period .date-span input').datepicker({ changeMonth: true, changeYear: true }).mask("99.99.99?99");
                searchBlock.find('.last button').olimpbutton();

                setStartPositionForDateInputAfterFocus('.date-span input');

                var reportBlock = $('#report-block');
                reportBlock.collapsibleBlock({ headerText: $.i18n.t('Calvanex.Briefing.Intro.I18N:GenerateReport') });

                $('#briefing-info-dialog').olimpdialog({
                    autoOpen: false,
                    draggable: false,
                    resizable: false,
                    modal: true,
                    width: '60%',
                    title: $.i18n.t('Calvanex.Briefing.Intro.I18N:BriefingInfo')
                });
            }, "json");

        $('#briefing-name').combobox({
            source: function (request, response) {
                $.post('<%= Url.Action("LookupBriefingName") %>', { filter: request.term }, response);
            }
        });

        $('#employee-name').combobox({
            minLength: 2,
            dropDown: false,
            source: function (request, response) {
                $.post('<%= Url.Action("LookupEmployeeName") %>', { filter: request.term }, response);
            }
        });

        $('#company-name').combobox({
            minLength: 2,
            dropDown: false,
            source: function (request, response) {
                $.post('<%= Url.Action("LookupCompanyName") %>', { filter: request.term }, response);
                    }
        });

        $('#subdivision-name').combobox({
            minLength: 2,
            dropDown: false,
            source: function (request, response) {
                $.post('<%= Url.Action("LookupSubdivisionName") %>', { filter: request.term }, response);
            }
        });

        $('#placement-name').combobox({
            minLength: 2,
            dropDown: false,
            source: function (request, response) {
                $.post('<%= Url.Action("LookupPlacementName") %>', { filter: request.term }, response);
            }
        });

        $('#appointment-name').combobox({
            minLength: 2,
            dropDown: false,
            source: function (request, response) {
                $.post('<%= Url.Action("LookupAppointmentName") %>', { filter: request.term }, response);
            }
        });

        $('#employee-number').combobox({
            minLength: 2,
            autocompleteWithValue: true,
            source: function (request, response) {
                $.post('<%= Url.Action("LookupEmployeeNumber") %>', { filter: request.term }, response);
            }
        });
    });
    </script>
</asp:Content>
