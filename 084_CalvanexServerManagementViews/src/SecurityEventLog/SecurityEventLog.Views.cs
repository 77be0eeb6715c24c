/*
 * Renders the security event log page of the server management site as a compiled view page. It
 * sets the master page, puts an inline style block into the CSS placeholder, and writes the main
 * content straight to the output at render time. That content holds a collapsible filter form, a
 * sortable table loaded from a server action, and a script that binds a knockout view model to the
 * form. Filter values flow from that model into the table's request data and into the query string
 * of the print link. The print link is rebuilt after each search, clear and table reload, using
 * the shared printParametrs object.
 */
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using Calvanex.UI.Helpers;
using I18NPlatformShared = Calvanex.I18N.PlatformShared;
using I18NCalvanex = Calvanex.I18N.Calvanex;
using DomainSecurityEvent = Calvanex.Domain.Catalogue.I18N.SecurityEventLog;

namespace Calvanex.ServerManagement.Views.SecurityEventLog
{
    /// <summary>
    /// IRequiresSessionState is a marker interface that makes ASP.NET give this page read-write
    /// access to session state.
    /// </summary>
    public class IndexPage : ViewPage, IRequiresSessionState
    {
        /// <summary>
        /// The content placeholder IDs passed to AddContentTemplate in FrameworkInitialize must
        /// exist in this master page, or the content has nowhere to go.
        /// </summary>
        private const string MasterPage = "/Views/Shared/ServerManagement.master";

        /// <summary>
        /// Inserted as one literal into the CSS placeholder. The date-or-time-input rules narrow
        /// the date and time inputs, and hide-elements starts the filter block hidden. The td:has
        /// rule only takes effect in browsers that support the :has selector. The icon-tip image is
        /// embedded inline, so it needs no separate request.
        /// </summary>
        private const string Styles = @"
    <style type=""text/css"">    
        .date-or-time-input {
            padding-right: 30px;
        }

        .date-or-time-input input {
            width: 70px !important;
        }
        
        .hide-elements {
            display: none;
        }

        .ui-timepicker-viewport a.ui-state-hover {
            margin: 0 !important;
        }

        td:has(.event-content-container) {
            max-width: 200px;
        }

        .icon-tip {
            margin-top: 4px;
            margin-right: 6px;
            width: 8px;
            height: 8px;
            display: block;
            background-image: url(data:image/svg+xml;base64,PHN2ZyB3aWR0aD0iOCIgaGVpZ2h0PSI4IiB2aWV3Qm94PSIwIDAgOCA4IiBmaWxsPSJub25lIiB4bWxucz0iaHR0cDovL3d3dy53My5vcmcvMjAwMC9zdmciPgogICAgICAgIDxjaXJjbGUgY3g9IjQiIGN5PSI0IiByPSI0IiBmaWxsPSIjMkQ4OURDIi8+CiAgICA8L3N2Zz4=);
        }

        .event-tip {
            display: inline-grid;
            grid-auto-flow: column dense;
        }
    </style>
";

        /// <summary>
        /// Setting AppRelativeVirtualPath makes the page resolve relative paths as if it were
        /// served from that .aspx file.
        /// </summary>
        public IndexPage()
        {
            AppRelativeVirtualPath = "~/Views/SecurityEventLog/Index.aspx";
        }

        /// <summary>
        /// Order matters here. The base call runs first, and MasterPageFile is set before the
        /// page's PreInit stage, which is the last point where ASP.NET accepts a master page.
        /// InitializeCulture runs before the content templates are registered, so culture is
        /// applied before the resource strings are read during rendering. Request.ValidateInput
        /// turns on request validation, so the form, query string and cookies are checked when they
        /// are first read.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            MasterPageFile = MasterPage;
            InitializeCulture();
            AddContentTemplate("Calvanex_ServerManagement_Css", new CompiledTemplateBuilder(BuildCssContent));
            AddContentTemplate("Calvanex_ServerManagement_Content", new CompiledTemplateBuilder(BuildMainContent));
            Request.ValidateInput();
        }

        /// <summary>
        /// The style block is static, so a plain LiteralControl holding it is enough.
        /// </summary>
        private void BuildCssContent(Control container)
        {
            container.Controls.Add(new LiteralControl(Styles));
        }

        /// <summary>
        /// The container gets a render delegate instead of child controls. Its markup is therefore
        /// produced only when the page renders, by RenderMainContent writing to the output
        /// directly.
        /// </summary>
        private void BuildMainContent(Control container)
        {
            container.SetRenderMethodDelegate(RenderMainContent);
        }

        /// <summary>
        /// Writes the page in this order: the print link, the title, the filter form with one
        /// checkbox row per event type, the table built by TableHelpers, and then the script. The
        /// script is written last because its startup code looks up the filter block and the table
        /// by id. Every localized caption is written as is into both markup and JavaScript string
        /// literals.
        /// </summary>
        private void RenderMainContent(HtmlTextWriter output, Control container)
        {
            // printUrl is used three times: as the link's starting href with no query string, and
            // twice in the script as the base to which the filter and sort query string is
            // appended.
            string printUrl = Url.Action("Print", "SecurityEventLog");

            // Markup is written as verbatim string chunks, where a doubled quote stands for one
            // quote in the output.
            output.Write(@"
    <div class=""print-block"" style=""height: 19px;"">
        <a id=""print-button"" href=""");
            output.Write(printUrl);
            output.Write(@""" target=""_blank"" class=""right"">
            <span class=""print-link"">");
            output.Write(I18NPlatformShared.PrintLink);
            output.Write(@"</span>
            <div class=""icon icon-print""></div>
        </a>
    </div>

    <h1>");
            output.Write(I18NCalvanex.SecurityEventLog.SecurityEventLogTitle);
            output.Write(@"</h1>   
    <div class=""block"">
        <div id=""filter-block"" class=""hide-elements"">
            <table class=""form-table"">
                <tr id=""select-date"" class=""first"">
                    <td><span>");
            // The date inputs bind to searchData.DateBegin and DateEnd. The datepicker and input
            // mask are attached later by the script, which finds them with the #select-date
            // selector, so the row id must stay the same.
            output.Write(I18NCalvanex.SecurityEventLog.DateBegin);
            output.Write(@"</span></td>
                    <td class=""date-or-time-input""><input type=""text"" data-bind=""value: searchData.DateBegin"" /></td>
                    <td><span>");
            output.Write(I18NCalvanex.SecurityEventLog.DateEnd);
            output.Write(@"</span></td>
                    <td class=""date-or-time-input""><input type=""text"" data-bind=""value: searchData.DateEnd"" /></td>
                    <td style=""width: 90%;""></td>
                </tr>
                <tr data-bind=""visible: !searchData.timeIsValid()"">
                    <td></td>
                    <td colspan=""4""><div class=""calvanex-validation-error"">");
            // This error row binds to the computed timeIsValid and shows only while either time
            // field holds text that is not a valid time.
            output.Write(I18NCalvanex.SecurityEventLog.TimeInvalid);
            output.Write(@"</div></td>
                </tr>
                <tr id=""select-time"">
                    <th><span>");
            // The time inputs carry data-field values that must match searchData keys exactly. The
            // timepicker change handler uses data-field to choose which observable to write, and
            // applyFilter reads the inputs by id.
            output.Write(I18NCalvanex.SecurityEventLog.TimeBegin);
            output.Write(@"</span></th>
                    <td class=""date-or-time-input""><input type=""text"" id=""filter_time_begin"" data-field=""TimeBegin"" data-bind=""value: searchData.TimeBegin"" onkeypress=""return onlyTimeSymbols(event)"" /></td>
                    <th><span>");
            output.Write(I18NCalvanex.SecurityEventLog.TimeEnd);
            output.Write(@"</span></th>
                    <td class=""date-or-time-input""><input type=""text"" id=""filter_time_end"" data-field=""TimeEnd"" data-bind=""value: searchData.TimeEnd"" onkeypress=""return onlyTimeSymbols(event)"" /></td>
                    <td></td>
                </tr>
                <tr>
                    <th colspan=""5"">");
            output.Write(I18NCalvanex.SecurityEventLog.EventType);
            output.Write(@"</th>
                </tr>");

            // The name passed for each row is used as the checkbox name, as the searchData
            // observable key and as the print query parameter name, so all three must stay
            // identical. For example, "ServiceStop" binds to searchData.ServiceStop and appears on
            // the print link as ServiceStop=true.
            WriteEventTypeRow(output, DomainSecurityEvent.LoginToSystemManagement, "LoginToSystemManagement");
            WriteEventTypeRow(output, DomainSecurityEvent.LogoutOfTheSystemManagement, "LogoutOfTheSystemManagement");
            WriteEventTypeRow(output, DomainSecurityEvent.MultipleInvalidInputPassword, "MultipleInvalidInputPassword");
            WriteEventTypeRow(output, DomainSecurityEvent.ServiceStop, "ServiceStop");
            WriteEventTypeRow(output, DomainSecurityEvent.ServiceStart, "ServiceStart");
            WriteEventTypeRow(output, DomainSecurityEvent.CreateNewSystemUser, "CreateNewSystemUser");
            // The label comes from AccesDeniedMessage, but the key is "AccessDenied", which
            // matches the searchData entry in the script.
            WriteEventTypeRow(output, DomainSecurityEvent.AccesDeniedMessage, "AccessDenied");
            WriteEventTypeRow(output, DomainSecurityEvent.DeleteEmployeePersonalCard, "DeleteEmployeePersonalCard");
            // ChangeSystemUserData is a format string. Filling its placeholder with an empty
            // string leaves only the fixed text for use as the row label.
            WriteEventTypeRow(output, string.Format(DomainSecurityEvent.ChangeSystemUserData, string.Empty), "ChangePermissionsSystemUser");

            output.Write(@"
                <tr>
                    <th>");
            output.Write(I18NCalvanex.SecurityEventLog.IpAddress);
            output.Write(@"</th>
                    <td colspan=""4"">
                       <input style=""width:100%"" type=""text"" data-bind=""value: searchData.IpAddress"" />
                    </td>
                </tr>
                <tr>
                    <th>");
            output.Write(I18NCalvanex.SecurityEventLog.SystemUserLogin);
            output.Write(@"</th>
                    <td colspan=""4"">
                       <input style=""width:100%"" type=""text"" data-bind=""value: searchData.SystemUserLogin"" />
                    </td>
                </tr>
                <tr>
                    <th>");
            // The multiselect widget takes over this input. Its selections reach searchData.Nodes
            // only when applyFilter copies them with getInputValueAsText.
            output.Write(I18NCalvanex.SecurityEventLog.Nodes);
            output.Write(@"</th>
                    <td colspan=""4"">
                        <input id=""nodes-list"" name=""searchData.Nodes"" type=""text"" data-bind=""value: searchData.Nodes""/>
                    </td>
                </tr>
                <tr class=""last"">
                    <td colspan=""4"">
                        <button type=""button"" data-bind=""click: applyFilter"">");
            // Both buttons use type="button", so clicking them runs only the bound knockout
            // handlers and never submits a form.
            output.Write(I18NCalvanex.SecurityEventLog.Search);
            output.Write(@"</button>
                        <button type=""button"" data-bind=""click: clearFilter"">");
            output.Write(I18NCalvanex.SecurityEventLog.ClearAll);
            output.Write(@"</button>
                    </td>
                </tr>
            </table>
        </div>

        ");

            // The first argument is the column key sent to the server for sorting, and the second
            // is the localized header. The "Date" key must match DefaultSortColumn below. Only the
            // Type column gets an extra CSS class.
            var columns = new List<ColumnOptions>
            {
                new ColumnOptions("Date", I18NCalvanex.SecurityEventLog.EventDate, null, true, null),
                new ColumnOptions("Time", I18NCalvanex.SecurityEventLog.EventTime, null, true, null),
                new ColumnOptions("Type", I18NCalvanex.SecurityEventLog.EventType, null, true, "column-type"),
                new ColumnOptions("IpAddress", I18NCalvanex.SecurityEventLog.IpAddress, null, true, null),
                new ColumnOptions("Login", I18NCalvanex.SecurityEventLog.SystemUserLogin, null, true, null),
                new ColumnOptions("NodeName", I18NCalvanex.SecurityEventLog.SystemNode, null, true, null)
            };

            // Url.Action with only an action name resolves against the current controller, so rows
            // come from that controller's GetSecurityEventsUI action. The default sort is Date
            // descending. OnReload is JavaScript source that runs when the table reloads, so the
            // print link's sort part follows every re-sort.
            var tableOptions = new TableOptions
            {
                SelectUrl = Url.Action("GetSecurityEventsUI"),
                DefaultSortColumn = "Date",
                DefaultSortAsc = false,
                Columns = columns.ToArray(),
                OnReload = "function() { setSortParametersForPrint(); }"
            };

            // The id given here is how the script finds the table's knockout view model through
            // data('viewModel'). Renaming it would break setSortParameters, applyFilter and the
            // no-results warning.
            TableHelpers.Table(Html, tableOptions, new { id = "security-events-table" });

            // onlyTimeSymbols cancels a keypress unless its code is a control code (0 to 31) or
            // between 48 and 58, which covers the digits and the colon. Typing "a" (97) is
            // blocked, while ":" (58) goes through. setSortParameters clears the sort string and
            // then rebuilds it, starting with "?" only when nothing comes before it. With no
            // filter, SortAsc false and SortColumn Date, it yields
            // "?SortAsc=false&SortColumn=Date". With no filter and no SortAsc, it yields
            // "?SortColumn=Date".
            output.Write(@"</div>

    <script type=""text/javascript"">
        function onlyTimeSymbols(evt) {
            var ASCIICode = (evt.which) ? evt.which : evt.keyCode

            if (ASCIICode > 31 && (ASCIICode < 48 || ASCIICode > 58))
                return false;
            return true;
        }

        function setSortParametersForPrint() {
            setSortParameters();
            var parameters = encodeURI(printParametrs.filterParameters() + printParametrs.sortParameters());
            $('#print-button').attr(""href"", """);
            // The server-side print URL is written into a JavaScript string literal, and the
            // encoded filter and sort parameters are concatenated after it.
            output.Write(printUrl);
            output.Write(@""" + parameters);
        }

        function setSortParameters() {
            var requestData = $('#security-events-table').data('viewModel').requestData();
            printParametrs.sortParameters('');

            if (requestData) {
                if (requestData.SortAsc != undefined) {
                    if (printParametrs.filterParameters() == """")
                        printParametrs.sortParameters('?SortAsc=' + requestData.SortAsc);
                    else
                        printParametrs.sortParameters('&SortAsc=' + requestData.SortAsc);
                }

                if (requestData.SortColumn != undefined && requestData.SortColumn != """") {
                    if (printParametrs.filterParameters() == """" && printParametrs.sortParameters() == """")
                        printParametrs.sortParameters('?SortColumn=' + requestData.SortColumn);
                    else
                        printParametrs.sortParameters(printParametrs.sortParameters() + '&SortColumn=' + requestData.SortColumn);
                }
            }
        }

        var printParametrs = {
            sortParameters: ko.observable(''),
            filterParameters: ko.observable('')
        }

        $(function () {
            $('#filter-block').collapsibleBlock({ headerText: """);
            // The localized header text goes inside a double-quoted JavaScript literal. With
            // initialyExpanded false, the filter block starts collapsed.
            output.Write(I18NCalvanex.Employee.FilterParams);
            // The date mask "99.99.99?99" accepts a two- or four-digit year, because characters
            // after "?" are optional. The timepicker offers 30-minute steps from midnight. Its
            // change handler writes the picked value into the observable named by the input's
            // data-field, so a picked time reaches the model without the user typing.
            output.Write(@""", initialyExpanded: false });
            $('#filter-block button').olimpbutton();
            $('#select-date input').datepicker({ dateFormat: ""dd.mm.yy"", changeMonth: true, changeYear: true }).mask(""99.99.99?99"");
            $('#select-time input').timepicker({
                timeFormat: 'HH:mm:ss',
                interval: 30,
                dynamic: false,
                startTime: '00:00:00',
                change: function (time) {
                    var datafield = this.data(""field"");
                    filterViewModel.searchData[datafield](this.val());
                }
            });

            setStartPositionForDateInputAfterFocus('#select-date input');

            $('#nodes-list').multiselect({
                createOnEnter: false,
                separator: ""#"",
                url: '");
            // The multiselect widget fetches node suggestions from this LookupNodes action URL.
            output.Write(Url.Action("LookupNodes"));
            // tableModel is read once at startup and shared by applyFilter, clearFilter and
            // __callback. Text observables start as empty strings, while checkbox and Nodes
            // observables start undefined. That difference decides which values later appear on
            // the print link. __callback closes any open warnings before it checks the row count,
            // so at most one no-results warning is shown from it.
            output.Write(@"'
            });

            var tableModel = $('#security-events-table').data('viewModel');

            var filterViewModel = {
                searchData: {
                    DateBegin: ko.observable(''),
                    DateEnd: ko.observable(''),
                    TimeBegin: ko.observable(''),
                    TimeEnd: ko.observable(''),
                    IpAddress: ko.observable(''),
                    SystemUserLogin: ko.observable(''),
                    LoginToSystemManagement: ko.observable(),
                    LogoutOfTheSystemManagement: ko.observable(),
                    MultipleInvalidInputPassword: ko.observable(),
                    ServiceStop: ko.observable(),
                    ServiceStart: ko.observable(),
                    CreateNewSystemUser: ko.observable(),
                    Nodes: ko.observable(),
                    AccessDenied: ko.observable(),
                    DeleteEmployeePersonalCard: ko.observable(),
                    ChangePermissionsSystemUser: ko.observable(),
                    __callback: function () {
                        $.Calvanex.closeWarnings();
                        if (!tableModel.rowsCount()) {
                            $.Calvanex.showWarning('");
            // The not-found message is written inside a single-quoted JavaScript literal that is
            // passed to showWarning.
            output.Write(I18NCalvanex.SecurityEventLog.NotFoundSecurityEvent);
            // applyFilter sends nothing while either time is invalid. It sets searchData.Nodes
            // through the observable, so clearFilter can empty it. Both times are re-read from the
            // inputs so the request
            // carries what is on screen. clearFilter sets the checkboxes to false rather than
            // undefined, so after a clear they appear on the print link as "=false". Checkboxes
            // that were never touched stay undefined and are left out. timeIsValid is a computed
            // and never undefined, so it is always appended.
            output.Write(@"');
                        }
                    }
                },
                applyFilter: function () {
                    if (!filterViewModel.searchData.timeIsValid()) {
                        return;
                    }

                    filterViewModel.searchData.Nodes($('#nodes-list').data('ui-multiselect').getInputValueAsText());
                    filterViewModel.searchData.TimeBegin($('#filter_time_begin').val());
                    filterViewModel.searchData.TimeEnd($('#filter_time_end').val());
                    tableModel.requestData(ko.mapping.toJS(this.searchData));
                    this.setPrintPageLink();
                },
                clearFilter: function () {
                    this.searchData.DateBegin("""");
                    this.searchData.DateEnd("""");
                    this.searchData.TimeBegin("""");
                    this.searchData.TimeEnd("""");
                    this.searchData.IpAddress("""");
                    this.searchData.SystemUserLogin("""");
                    this.searchData.LoginToSystemManagement(false);
                    this.searchData.LogoutOfTheSystemManagement(false);
                    this.searchData.MultipleInvalidInputPassword(false);
                    this.searchData.ServiceStop(false);
                    this.searchData.ServiceStart(false);
                    this.searchData.CreateNewSystemUser(false);
                    this.searchData.AccessDenied(false);
                    this.searchData.DeleteEmployeePersonalCard(false);
                    this.searchData.ChangePermissionsSystemUser(false);
                    this.searchData.Nodes("""");
                    $('#nodes-list').data('ui-multiselect').clear();
                    $('#select-time input').val("""");

                    tableModel.requestData(ko.mapping.toJS(this.searchData));
                    this.setPrintPageLink();
                },
                setPrintPageLink: function () {
                    var searchObj = ko.mapping.toJS(this.searchData);
                    printParametrs.filterParameters('');

                    if (!(searchObj.DateBegin === undefined) && !(searchObj.DateBegin === """")) {

                        printParametrs.filterParameters(printParametrs.filterParameters() + '?DateBeginString=' + searchObj.DateBegin);
                    }
                    if (!(searchObj.DateEnd === undefined) && !(searchObj.DateEnd === """")) {
                        if (printParametrs.filterParameters().indexOf('?') === -1) {
                            printParametrs.filterParameters(printParametrs.filterParameters() + '?DateEndString=' + searchObj.DateEnd);
                        } else {
                            printParametrs.filterParameters(printParametrs.filterParameters() + '&DateEndString=' + searchObj.DateEnd);
                        }
                    }
                    if (!(searchObj.TimeBegin === undefined) && !(searchObj.TimeBegin === """")) {
                        if (printParametrs.filterParameters().indexOf('?') === -1) {
                            printParametrs.filterParameters(printParametrs.filterParameters() + '?TimeBeginString=' + searchObj.TimeBegin);
                        } else {
                            printParametrs.filterParameters(printParametrs.filterParameters() + '&TimeBeginString=' + searchObj.TimeBegin);
                        }
                    }
                    if (!(searchObj.TimeEnd === undefined) && !(searchObj.TimeEnd === """")) {
                        if (printParametrs.filterParameters().indexOf('?') === -1) {
                            printParametrs.filterParameters(printParametrs.filterParameters() + '?TimeEndString=' + searchObj.TimeEnd);
                        } else {
                            printParametrs.filterParameters(printParametrs.filterParameters() + '&TimeEndString=' + searchObj.TimeEnd);
                        }
                    }
                    if (!(searchObj.IpAddress === undefined) && !(searchObj.IpAddress === """")) {
                        if (printParametrs.filterParameters().indexOf('?') === -1) {
                            printParametrs.filterParameters(printParametrs.filterParameters() + '?IpAddress=' + searchObj.IpAddress);
                        } else {
                            printParametrs.filterParameters(printParametrs.filterParameters() + '&IpAddress=' + searchObj.IpAddress);
                        }
                    }
                    if (!(searchObj.SystemUserLogin === undefined) && !(searchObj.SystemUserLogin === """")) {
                        if (printParametrs.filterParameters().indexOf('?') === -1) {
                            printParametrs.filterParameters(printParametrs.filterParameters() + '?SystemUserLogin=' + searchObj.SystemUserLogin);
                        } else {
                            printParametrs.filterParameters(printParametrs.filterParameters() + '&SystemUserLogin=' + searchObj.SystemUserLogin);
                        }
                    }
                    if (!(searchObj.LoginToSystemManagement === undefined) && !(searchObj.LoginToSystemManagement === """")) {
                        if (printParametrs.filterParameters().indexOf('?') === -1) {
                            printParametrs.filterParameters(printParametrs.filterParameters() + '?LoginToSystemManagement=' + searchObj.LoginToSystemManagement);
                        } else {
                            printParametrs.filterParameters(printParametrs.filterParameters() + '&LoginToSystemManagement=' + searchObj.LoginToSystemManagement);
                        }
                    }
                    if (!(searchObj.LogoutOfTheSystemManagement === undefined) && !(searchObj.LogoutOfTheSystemManagement === """")) {
                        if (printParametrs.filterParameters().indexOf('?') === -1) {
                            printParametrs.filterParameters(printParametrs.filterParameters() + '?LogoutOfTheSystemManagement=' + searchObj.LogoutOfTheSystemManagement);
                        } else {
                            printParametrs.filterParameters(printParametrs.filterParameters() + '&LogoutOfTheSystemManagement=' + searchObj.LogoutOfTheSystemManagement);
                        }
                    }
                    if (!(searchObj.MultipleInvalidInputPassword === undefined) && !(searchObj.MultipleInvalidInputPassword === """")) {
                        if (printParametrs.filterParameters().indexOf('?') === -1) {
                            printParametrs.filterParameters(printParametrs.filterParameters() + '?MultipleInvalidInputPassword=' + searchObj.MultipleInvalidInputPassword);
                        } else {
                            printParametrs.filterParameters(printParametrs.filterParameters() + '&MultipleInvalidInputPassword=' + searchObj.MultipleInvalidInputPassword);
                        }
                    }
                    if (!(searchObj.ServiceStop === undefined) && !(searchObj.ServiceStop === """")) {
                        if (printParametrs.filterParameters().indexOf('?') === -1) {
                            printParametrs.filterParameters(printParametrs.filterParameters() + '?ServiceStop=' + searchObj.ServiceStop);
                        } else {
                            printParametrs.filterParameters(printParametrs.filterParameters() + '&ServiceStop=' + searchObj.ServiceStop);
                        }
                    }
                    if (!(searchObj.ServiceStart === undefined) && !(searchObj.ServiceStart === """")) {
                        if (printParametrs.filterParameters().indexOf('?') === -1) {
                            printParametrs.filterParameters(printParametrs.filterParameters() + '?ServiceStart=' + searchObj.ServiceStart);
                        } else {
                            printParametrs.filterParameters(printParametrs.filterParameters() + '&ServiceStart=' + searchObj.ServiceStart);
                        }
                    }
                    if (!(searchObj.CreateNewSystemUser === undefined) && !(searchObj.CreateNewSystemUser === """")) {
                        if (printParametrs.filterParameters().indexOf('?') === -1) {
                            printParametrs.filterParameters(printParametrs.filterParameters() + '?CreateNewSystemUser=' + searchObj.CreateNewSystemUser);
                        } else {
                            printParametrs.filterParameters(printParametrs.filterParameters() + '&CreateNewSystemUser=' + searchObj.CreateNewSystemUser);
                        }
                    }
                    if (!(searchObj.Nodes === undefined) && !(searchObj.Nodes === """")) {
                        if (printParametrs.filterParameters().indexOf('?') === -1) {
                            printParametrs.filterParameters(printParametrs.filterParameters() + '?Nodes=' + searchObj.Nodes);
                        } else {
                            printParametrs.filterParameters(printParametrs.filterParameters() + '&Nodes=' + searchObj.Nodes);
                        }
                    }
                    if (searchObj.AccessDenied !== undefined) {
                        if (printParametrs.filterParameters().indexOf('?') === -1) {
                            printParametrs.filterParameters(printParametrs.filterParameters() + '?AccessDenied=' + searchObj.AccessDenied);
                        } else {
                            printParametrs.filterParameters(printParametrs.filterParameters() + '&AccessDenied=' + searchObj.AccessDenied);
                        }
                    }
                    if (searchObj.DeleteEmployeePersonalCard !== undefined) {
                        if (printParametrs.filterParameters().indexOf('?') === -1) {
                            printParametrs.filterParameters(printParametrs.filterParameters() + '?DeleteEmployeePersonalCard=' + searchObj.DeleteEmployeePersonalCard);
                        } else {
                            printParametrs.filterParameters(printParametrs.filterParameters() + '&DeleteEmployeePersonalCard=' + searchObj.DeleteEmployeePersonalCard);
                        }
                    }
                    if (searchObj.ChangePermissionsSystemUser !== undefined) {
                        if (printParametrs.filterParameters().indexOf('?') === -1) {
                            printParametrs.filterParameters(printParametrs.filterParameters() + '?ChangePermissionsSystemUser=' + searchObj.ChangePermissionsSystemUser);
                        } else {
                            printParametrs.filterParameters(printParametrs.filterParameters() + '&ChangePermissionsSystemUser=' + searchObj.ChangePermissionsSystemUser);
                        }
                    }
                    if (searchObj.timeIsValid !== undefined) {
                        if (printParametrs.filterParameters().indexOf('?') === -1) {
                            printParametrs.filterParameters(printParametrs.filterParameters() + '?timeIsValid=' + searchObj.timeIsValid);
                        } else {
                            printParametrs.filterParameters(printParametrs.filterParameters() + '&timeIsValid=' + searchObj.timeIsValid);
                        }
                    }

                    setSortParameters();

                    parameters = encodeURI(printParametrs.filterParameters() + printParametrs.sortParameters());
                    $('#print-button').attr(""href"", """);
            // setPrintPageLink starts from an empty filter string and appends one parameter per
            // field in a fixed order. The first parameter gets "?" and later ones get "&", decided
            // by checking whether "?" is already present. Text fields, Nodes and the first six
            // checkboxes are skipped when undefined or empty. The last three checkboxes and
            // timeIsValid are skipped only when undefined. For example, SystemUserLogin "admin"
            // with only ServiceStop checked gives
            // "?SystemUserLogin=admin&ServiceStop=true&timeIsValid=true", and any sort parameters
            // follow. encodeURI keeps "?", "&" and "=" as they are, so the query structure
            // survives.
            output.Write(printUrl);
            // timeIsValid is added after the model object exists, because the computed needs
            // filterViewModel as its "this". It resets an undefined time to an empty string, then
            // returns true when each time is either empty or passes IsValidTime. For example,
            // TimeBegin "12:30:00" with an empty TimeEnd is valid. applyBindings is limited to the
            // filter block and runs last, so the visible binding finds timeIsValid already
            // defined.
            output.Write(@""" + parameters);
                }
            };

            filterViewModel.searchData.timeIsValid = ko.computed(function () {
                if (this.searchData.TimeBegin() == undefined)
                    this.searchData.TimeBegin("""");

                if (this.searchData.TimeEnd() == undefined)
                    this.searchData.TimeEnd("""");

                return ($.Calvanex.IsValidTime(this.searchData.TimeBegin()) || this.searchData.TimeBegin() == """")
                    && ($.Calvanex.IsValidTime(this.searchData.TimeEnd()) || this.searchData.TimeEnd() == """");
            }, filterViewModel);

            ko.applyBindings(filterViewModel, $('#filter-block')[0]);
        });
    </script>
");
        }

        /// <summary>
        /// Writes one five-cell table row: a label spanning three columns, the checkbox cell and an
        /// empty cell, matching the column count of the other form rows. The label is written as is
        /// into the markup.
        /// </summary>
        private void WriteEventTypeRow(HtmlTextWriter output, string label, string name)
        {
            output.Write(@"
                <tr>
                    <th colspan=""3"">");
            output.Write(label);
            output.Write(@"</th>
                    <td class=""checkbox"">");
            // MVC turns data_bind into a data-bind attribute, binding the checkbox to the
            // searchData observable with the same name. Html.CheckBox also emits a hidden input
            // with that name.
            output.Write(Html.CheckBox(name, false, new { data_bind = "checked: searchData." + name }));
            output.Write(@"
                    </td>
                    <td></td>
                </tr>");
        }
    }
}
