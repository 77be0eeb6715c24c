/*
 * Renders the preparation home page's course area as raw HTML plus one inline script: a style
 * block, a knockout-bound materials tree and/or a server-paged table of profile cards with a
 * digital ID QR dialog, and the JavaScript that loads and switches them. Render chooses the markup
 * blocks from the model's registration type, display type and SCORM/shared integration flags.
 * RenderScript then writes a single script element in four pieces, in a fixed order. In the
 * browser, state is shared through globals: viewPrepareData holds sort, page, size and filter, and
 * CurrentViewMode, the tableModeSearch cache and the switch or cabinet model are globals too.
 * Every table reload goes through initProfileTable or a paging subscription, and each one is
 * followed by rewiring the card headers, refreshing the search cache and reapplying mobile/desktop
 * visibility.
 */
namespace Calvanex.Prepare.Views.StHome
{
    using Calvanex.Core.Mvc;
    using Calvanex.Domain.LearningCenter.NotPersisted;
    using System;
    using System.Web.UI;
    using ExamText = Calvanex.I18N.Calvanex.Exam;
    using PrepareText = Calvanex.I18N.Calvanex.Prepare;
    using SharedText = Calvanex.I18N.PlatformShared;

    /// <summary>
    /// Prepare courses list
    /// </summary>
    // ReSharper disable once InconsistentNaming
    // ReSharper disable once UnusedMember.Global
    public class PrepareCoursesListUserControl : CalvanexViewUserControl<Prepare.ViewModels.StHomeIndexViewModel>
    {
        /// <summary>
        /// CSS written ahead of the markup on every render. The first rules size the express-test
        /// and test-exam card icons to 24px in all layouts, and everything inside the media query
        /// applies only when the device width is at most 961px. Tree block headers are indented by
        /// nesting depth in 16px steps: one list deep gets 10px, two deep 26px, three deep 42px and
        /// four deep 58px. Deeper levels also match the last selector, so they keep 58px.
        /// </summary>
        private const string Styles = @"<style type=""text/css"">
    .calvanex-card-icon-express-test-m {
        background-image: url(/Content/Images/express_test_icon_enable_m.svg);
    }
    .calvanex-card-icon-express-test-gray-m {
        background-image: url(/Content/Images/express_test_icon_enable_gray_m.svg);
    }
    .calvanex-card-icon-test-exam-m {
        background-image: url(/Content/Images/test_exam_icon_enable_m.svg);
    }
    .calvanex-card-icon-test-exam-gray-m {
        background-image: url(/Content/Images/test_exam_icon_enable_gray_m.svg);
    }
    .calvanex-card-icon-express-test-m,
    .calvanex-card-icon-express-test-gray-m,
    .calvanex-card-icon-test-exam-m,
    .calvanex-card-icon-test-exam-gray-m {
        width: 24px;
        height: 24px;
        background-size: 24px;
        background-position: center;
    }
    #tree-content .show-mobile .calvanex-card-row,
    #table-content .show-mobile .calvanex-card-row {
        flex-direction: column;
    }
    #table-content .show-mobile .calvanex-card-row {
        padding: 20px;
    }
    .show-mobile .show .calvanex-card-row {
        padding: 30px 20px;
    }
    .calvanex-card-content > .show-mobile > .calvanex-card-item {
        padding: 0;
    }
    @media only screen and (max-device-width: 961px) {
        .calvanex-dialog-alternative {
            width: 100%;
            border-radius: 4px;
        }

        .calvanex-card-block-left,
        .with-progress .calvanex-card-block-left {
            padding-bottom: 0;
        }
        .calvanex-card {
            border-radius: 8px;
            box-shadow: 0px 6px 12px 0px rgba(0, 0, 0, 0.08);
        }
        .calvanex-card-cell .calvanex-card-cell-title {
            color: var(--color-text-gray);
            font-size: 13px;
            font-style: normal;
            font-weight: 400;
            line-height: 18px;
        }
        .calvanex-card-cell .calvanex-card-cell-subtitle {
            color: #212529;
            font-size: 15px;
            font-weight: 500;
        }
        .calvanex-card-cell .calvanex-card-cell-subtitle.text-name {
            font-size: 17px;
            line-height: 24px;
        }
        .calvanex-card-cell .calvanex-card-text-blue {
            font-size: 13px;
            font-weight: 500;
        }
        .calvanex-icon {
            height: 42px;
            width: 42px;
            background-size: cover;
        }
        .calvanex-icon-big {
            height: 39px;
            width: 39px;
            min-width: 39px;
        }
        .calvanex-card-divider,
        .with-progress .calvanex-card-divider {
            margin: 0 20px;
        }
        .calvanex-progress .progress {
            width: 120px;
            height: 14px;
            margin: 4px;
            padding: 1px;
        }
        .calvanex-progress .calvanex-progress-label {
            font-size: 15px;
            font-weight: 500;
            color: #212529;
        }
        .calvanex-card-cell .calvanex-card-cell-text {
            font-size: 13px;
            font-weight: 500;
            line-height: 24px;
        }
        .calvanex-card-cell .calvanex-card-icon-small {
            margin-right: 0;
        }
        .calvanex-card-cell .calvanex-link,
        .calvanex-card-cell .calvanex-link-disable {
            margin-left: 10px;
            font-size: 13px;
            font-style: normal;
            font-weight: 500;
            line-height: 24px;
        }
        .calvanex-card-cell .calvanex-card-icon-app-download,
        .calvanex-card-cell .calvanex-card-icon-app-download-disabled,
        .calvanex-card-cell .calvanex-card-icon-test-exam,
        .calvanex-card-cell .calvanex-card-icon-test-exam-gray,
        .calvanex-card-cell .calvanex-card-icon-express-test,
        .calvanex-card-cell .calvanex-card-icon-express-test-gray {
            width: 24px;
            height: 24px;
            background-size: 36px;
            background-position: center;
        }
        .study-time-div {
            margin-top: 10px;
        }
        .study-time-container {
            margin-top: 0;
        }
        .clock-icon-green {
            width: 24px;
            height: 24px;
            background-position: center;
            background-image: url(/Content/Images/time-info-icon-green-mobile.svg);
        }
        .study-time {
            font-size: 13px;
            font-style: normal;
            font-weight: 500;
            line-height: 24px;
        }
        .calvanex-card-icon-arrow {
            background-image: url(/Content/Images/open_card_icon_24.svg);
        }
        body .calvanex-btn {
            width: 100%;
            min-width: 130px;
            margin: 0;
            padding: 8px 16px;
            line-height: 16px;
        }
        .row-branch-name-m {
            flex-wrap: nowrap;
            align-items: center;
        }
        .two-line-field-text {
            max-height: none;
        }
        #tree-content .chevron-down,
        #table-content .chevron-down {
            background-image: url(/Content/Images/open_card_icon_24.svg);
            background-repeat: no-repeat;
            background-position: center;
            height: 24px;
            width: 24px;
        }
        #tree-content .chevron-right,
        #table-content .chevron-right {
            background-image: url(/Content/Images/close_card_icon_24.svg);
            background-repeat: no-repeat;
            background-position: center;
            height: 24px;
            width: 24px;
        }
        #tree-content .major-container {
            background-color: #ffffff;
        }
        #tree-content .catalogue li {
            background-image: none;
            min-width: auto;
        }
        #tree-content ul.catalogue.without-checkboxes .block-name {
            font-size: 17px;
            font-weight: 500;
            line-height: 24px;
            padding-left: 6px;
            padding-right: 0;
        }
        #tree-content ul.material-container {
            padding-inline-start: 0;
        }
        #tree-content ul.material-container div.course-block div.block-name {
            line-height: 20px;
            font-size: 15px;
            font-weight: 500;
            color: #212529;
        }
        #tree-content .exam-count {
            font-size: 13px;
            font-weight: 500;
            font-style: normal;
            line-height: 18px;
            color: #2d89dc !important;
            padding-left: 6px;
        }
        #tree-content .block-header {
            padding-bottom: 16px;
            padding-top: 16px;
            padding-right: 16px;
            margin-bottom: 0;
            border-bottom: 1px dashed #2D89DC;
        }
        #tree-content ul .block-header { padding-left: 10px; }
        #tree-content ul ul .block-header { padding-left: 26px; }
        #tree-content ul ul ul .block-header { padding-left: 42px; }
        #tree-content ul ul ul ul .block-header { padding-left: 58px; }
        #tree-content .const-text {
            font-weight: 400;
            font-size: 13px;
            line-height: 18px;
            color: #919399;
            letter-spacing: 0px;
        }
        #tree-content .col-course-name > .value-text {
            font-size: 17px;
            line-height: 24px;
        }
        #tree-content .material-li > .major-container,
        #tree-content .material-li:first-child > .major-container
        {
            padding: 20px;
            border-radius: 8px !important;
            box-shadow: 0px 6px 12px 0px rgba(0, 0, 0, 0.08);
        }
        #tree-content .course-content-container {
            display: block;
        }
        #tree-content .course-content,
        #tree-content .button-container {
            display: flex;
            flex-direction: column;
        }
        #tree-content .button-container {
            margin-top: 30px;
            padding-top: 30px;
            border-color: rgba(0, 16, 61, 0.12);
        }
        #tree-content .course-content > .row {
            justify-content: space-between;
            padding-bottom: 0;
            margin-right: 0;
            margin-left: 0;
        }
        #tree-content .col-course-code > div {
            text-align: right;
        }

        .calvanex-card-cell.col-3.px-0 {
            flex-basis: auto;
        }

        .calvanex-card-cell.col-9.px-0 {
            flex-basis: auto;
        }

        .calvanex-card-cell {
            flex-basis: 50%;
        }

        .material-info-container.mobile-container {
            flex-direction: column !important;
            gap: 15px;
        }

        /*QR*/
        #calvanex-dialog-title-qr-code-dialog.calvanex-dialog-title {
            font-size: 20px;
            line-height: 26px;
            color: #212529;
        }
        #qr-code-dialog h1 {
            font-size: 15px;
            line-height: 20px;
            letter-spacing: 0;
            color: #212529;
        }
        #qr-code-dialog span {
            font-size: 13px;
            line-height: 18px;
            letter-spacing: 0px;
            font-weight: 400;
            color: #919399;
        }
        #qrcode > img,
        #qrcode > canvas {
            width: 100%;
            height: 100%;
            min-width: 280px;
            min-height: 280px;
        }
        #static-qr-wrapper {
            margin: -1px;
        }
        #qr-code-dialog .qrCodeCaption {
            display: none !important;
        }
        #qr-code-dialog .qr-code-dialog-wrapper > span {
            display: block;
        }
        #qr-code-dialog #company,
        #qr-code-dialog #appointment {
            font-size: 15px;
            font-weight: 500;
            line-height: 20px;
            color: #212529;
            margin-top: 4px;
        }
        #qr-codes-wrapper {
            margin-bottom: 0;
        }
    }
</style>

";

        /// <summary>
        /// True when the model's registration type is Employee. This flag gates the profile table,
        /// the QR dialog and the table-mode script, while any other registration type gets only the
        /// tree.
        /// </summary>
        private bool IsEmployeeRegistration
        {
            get { return Model.RegistrationType == RegistrationType.Employee; }
        }

        /// <summary>
        /// True for the Table and TreeAndTable display types, the two that include the profile
        /// table; Tree and any other value give false.
        /// </summary>
        private bool IsTableDisplayed
        {
            get
            {
                return Model.CourseDisplayType == PreparationCourseDisplayType.Table
                    || Model.CourseDisplayType == PreparationCourseDisplayType.TreeAndTable;
            }
        }

        /// <summary>
        /// Emits styles, then markup, then the script. The tree container is written for
        /// non-employee registrations, for the Tree and TreeAndTable display types, and whenever
        /// either integration flag is set. The table and QR dialog are written only for an employee
        /// registration with neither integration and a table display type. An employee with
        /// TreeAndTable and no integration gets both containers, and the switch view model later
        /// shows one and hides the other. The script's setup runs inside a jQuery ready handler, so
        /// it finds this markup in place.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write(Styles);

            if (!IsEmployeeRegistration
                || Model.CourseDisplayType == PreparationCourseDisplayType.Tree
                || Model.CourseDisplayType == PreparationCourseDisplayType.TreeAndTable
                || Model.IsScormIntegration
                || Model.IsSharedIntegration)
            {
                // The ul carries a knockout template binding over nodes. Its afterRender hook,
                // hideSpinerForTree, is declared in the script below and removes the spinner from
                // this container once the nodes are drawn.
                writer.Write(@"<div id=""tree-content"">
    <ul id=""MaterialsCatalogue""
        class=""catalogue without-checkboxes""
        data-bind=""template: { name: 'nodeTemplate', foreach: nodes, templateEngine: $root.templateEngine, afterRender: hideSpinerForTree }"">
    </ul>
</div>
");
            }

            // Either integration flag excludes the table even for employees, so SCORM and shared
            // integrations get only the tree markup.
            if (IsEmployeeRegistration && !Model.IsScormIntegration && !Model.IsSharedIntegration && IsTableDisplayed)
                RenderProfileTableAndQrDialog(writer);

            // The course QR container is emitted only when this plugin flag is set.
            // openCourseQRCode fills it with the server's partial view on demand.
            if (Plugin.ActivateMobileAppTab)
            {
                writer.Write(@"<div id=""course-qr-code-dialog"">
</div>
");
            }

            RenderScript(writer);
        }

        /// <summary>
        /// Writes the empty table placeholder, which initProfileTable fills with server HTML, and
        /// the hidden digital ID dialog. The ids written here (#company, #appointment, #qrcode,
        /// #dynamicQr, #print-link) are looked up by generateQrCode, the dialog setup and the
        /// print-link code, so renaming one means changing the matching script string too.
        /// </summary>
        private void RenderProfileTableAndQrDialog(HtmlTextWriter writer)
        {
            writer.Write(@"<div id=""table-content"">
    <div id=""profile-table-content"">
    </div>
</div>

<div id=""qr-code-dialog"" style=""display: none;"">
    <h1>");
            // HtmlTextWriter.WriteEncodedText HTML-encodes the employee name; the localized labels
            // below are written as they are.
            writer.WriteEncodedText(Model.EmployeeFullName);
            writer.Write(@"</h1>
    <div class=""qr-code-dialog-wrapper"">
        <span>");
            writer.Write(PrepareText.CompanyName);
            // The colon span carries show-desktop, so switchMobile hides it on mobile layouts.
            writer.Write(@"<span class=""show-desktop"">:</span></span>
        <span id=""company""></span>
    </div>
    <div class=""qr-code-dialog-wrapper"">
        <span>");
            writer.Write(PrepareText.Appointments);
            writer.Write(@"<span class=""show-desktop"">:</span></span>
        <span id=""appointment""></span>
    </div>
    <div id=""qr-codes-wrapper"">
        <div id=""static-qr-wrapper"">
            <div id=""qrcode""></div>
            <div class=""qrCodeCaption"">");
            // On narrow devices the stylesheet hides every .qrCodeCaption with !important, so the
            // jQuery show and hide calls in generateQrCode only take visible effect on wider
            // screens.
            writer.Write(PrepareText.StaticQrCaption);
            writer.Write(@"</div>
        </div>
");
            // The dynamic QR container is emitted under the same flag that makes generateQrCode
            // draw into #dynamicQr and makes the dialog 800px wide instead of 540px, so all three
            // stay in step.
            if (Model.IsEmpDynamicIdQrEnabled)
            {
                writer.Write(@"<div id=""dynamic-qr-wrapper"">
            <div id=""dynamicQr""></div>
            <div class=""qrCodeCaption"">");
                writer.Write(PrepareText.DynamicQrCaption);
                writer.Write(@"</div>
        </div>
");
            }
            // The print anchor starts with href '#'; RenderTableModeInit replaces it with the
            // PrintQrCode action URL when the page is ready.
            writer.Write(@"</div>
    <div class=""print-block show-desktop"" style=""height: 19px; margin-bottom: 15px; width: 145px; float: none"">
        <div class=""print-icon""></div>
        <a id=""print-link"" href=""#"" target=""_blank"">
            ");
            writer.Write(SharedText.PrintLink);
            writer.Write(@"
        </a>
    </div>
</div>
");
        }

        /// <summary>
        /// One script element is split over four writers: the first opens the tag and the last
        /// closes it, so their order is fixed. Function declarations in later pieces are hoisted
        /// within the single script, so the ready handler can call getCurrentViewPrepareData,
        /// getFilterValue and resize, which are defined after it.
        /// </summary>
        private void RenderScript(HtmlTextWriter writer)
        {
            RenderSearchAndQrFunctions(writer);
            RenderTreeAndTableFunctions(writer);
            RenderDocumentReady(writer);
            RenderFilterFunctions(writer);
        }

        /// <summary>
        /// Besides small helpers, this piece declares tableModeSearch, the client-side profile
        /// filter. changeSearchHandler does nothing until onTableModeSearch enables it. On an empty
        /// filter it shows everything and restores the marked text. Otherwise a card is shown only
        /// when its data-profile-search-content contains the filter case-insensitively; the rest
        /// are hidden and matches in the shown card headers are highlighted. Its profile list holds
        /// jQuery references, so updateTableModeSearchContent must run after every replacement of
        /// the table HTML. viewPrepareData starts as ProfileName ascending, page 1, 10 rows, filter
        /// All, and is mutated in place through getCurrentViewPrepareData.
        /// </summary>
        private void RenderSearchAndQrFunctions(HtmlTextWriter writer)
        {
            // getElemetName appends '-m' on mobile to pick the mobile twin of an element id.
            // markContent caches each marked element's trimmed text in data-original-text on first
            // use, then walks it with case-insensitive indexOf. Plain segments are escaped through
            // a detached div, and each hit keeps its original casing inside a search-selection
            // span. For 'Fire Safety' with filter 'fi', the result is a span around 'Fi' followed
            // by 're Safety'. Each hit moves the start past the matched length, and
            // changeSearchHandler calls it only with a non-empty filter. clearMark puts the cached
            // text back.
            writer.Write(@"<script type=""text/javascript"">
    function getElemetName(e) {
        return isMobile() ? e + '-m' : e;
    }

    function showSpinner($owner) {
        $.Calvanex.showSpinner($owner.first());
    }

    function hideSpinner($owner) {
        $.Calvanex.hideSpinner($owner.first());
    }

    function hideSpinerForTree() {
        hideSpinner($(""div#tree-content""));
    }

    function showSpinnerForTableAddInitData(callback) {
        var $ownerSpinner = $('div#table-content');
        showSpinner($ownerSpinner);
        initProfileTable($ownerSpinner, getCurrentViewPrepareData(), callback);
    }

    var tableModeSearch = {
        profileSearchContent: [],
        isEnableTableSearch: false,
        onTableModeSearch: function () {
            this.isEnableTableSearch = true;
            $('#table-search-control').val("""");
            this.changeSearchHandler();
        },
        offTableModeSearch: function () {
            this.isEnableTableSearch = false;
        },
        markContent: function (element, filter) {
            var markTagStart = ""<span class=\""search-selection\"">"";
            var markTagEnd = ""</span>"";

            var filterLowerCase = filter.toLowerCase();

            $(element).find(""[search-content-mark]"").each(function (i, text) {

                var original = $(text).attr(""data-original-text"");
                if (typeof original === typeof undefined || original === """") {
                    original = $(text).text().trim();
                    $(text).attr(""data-original-text"", original);
                }

                var result = """";
                var originalLowerCase = original.toLowerCase();

                var i = 0;
                var from = 0;
                do {
                    i = originalLowerCase.indexOf(filterLowerCase, from);
                    if (i >= 0) {
                        var insert = original.substring(i, i + filter.length);
                        var insertWithTags = markTagStart + $('<div>').text(insert).html() + markTagEnd;

                        result = result + $('<div>').text(original.substring(from, i)).html() + insertWithTags;
                        from = i + insert.length;
                    }
                } while (i >= 0)
                result = result + $('<div>').text(original.substring(from)).html();

                $(text).html(result);
            });
        },
        clearMark: function (element) {
            element.find(""[data-original-text]"").each(function (i, text) {
                $(text).text($(text).attr(""data-original-text""));
            });
        },
        updateTableModeSearchContent: function () {
            var self = this;
            this.profileSearchContent = [];

            $(""#profile-table-content"").find(""[data-profile-search-content]"").each(function (i, profileElement) {
                var profile = {
                    element: $(profileElement),
                    searchContent: $(profileElement).attr(""data-profile-search-content""),
                    courses: [],
                    isNeedMark: false,
                    isCoursesNeedMark: false,
                };

                self.profileSearchContent.push(profile);
            });
        },
        changeSearchHandler: function () {
            if (!this.isEnableTableSearch) {
                return;
            }

            var filter = $('#table-search-control').val();

            if (filter === """") {
                //Show all and clean mark
                $(""#profile-table-content"").find(""[data-profile-search-content]"").show();
                $(""#profile-table-content"").find(""[data-course-search-content]"").show();
                this.clearMark($(""#profile-table-content""));
            } else {
                //Finding the data you need to display
                for (var p = 0; p < this.profileSearchContent.length; p++) {

                    var profile = this.profileSearchContent[p];
                    profile.isCoursesNeedMark = false;

                    if (profile.searchContent.toLowerCase().indexOf(filter.toLowerCase()) >= 0) {
                        profile.isNeedMark = true;
                    } else {
                        profile.isNeedMark = false;
                    }
                }

                //Hide unnecessary data and highlight lines
                for (var p = 0; p < this.profileSearchContent.length; p++) {
                    var profile = this.profileSearchContent[p];

                    if (!profile.isNeedMark && !profile.isCoursesNeedMark) {
                        profile.element.hide();
                    } else {

                        if (profile.isNeedMark || profile.isCoursesNeedMark) {
                            profile.element.show();
                            this.markContent(profile.element.find("".calvanex-card-header""), filter);
                        } else {
                            this.clearMark(profile.element.find("".calvanex-card-header""));
                        }
                    }
                }
            }
        },
        initTableModeSearch: function () {
            var $searchControl = $('#table-search-control');
            $searchControl.on('input', this.changeSearchHandler.bind(this));
        }
    }

    var viewMode = {
        None: 'None',
        TreeMode: 'TreeMode',
        TableMode: 'TableMode'
    };

    var viewDataFilter = {
        All: 'All',
        PassToEndMonth: 'PassToEndMonth',
        PassToEndYear: 'PassToEndYear'
    };

    var viewPrepareData = {
        SortColumn: ""ProfileName"",
        SortAsc: true,
        CurrentPage: 1,
        PageSize: 10,
        Filter: viewDataFilter.All
    }

    var EmployeeFullNameForQrCode = """";
    var CompanyForQrCode = """";
    var AppointmentForQrCode = """";
    var CurrentViewMode = viewMode.None;
    var CurrentViewDataFilter = viewDataFilter.All;
    var swichModeModel = null;
    var cabinetModel = null;

    function generateQrCode(employeeId, callback) {
        $.post('");
            // Server-built GetQRCode URL in the Prepare area. On response.error the handler shows
            // it through $.Calvanex.showError. Otherwise it clears #qrcode and replaces a blank
            // company or appointment name with '-'. It then either shows the no-passed-attempts
            // text with the captions hidden, or draws a 350 by 350 QR code from response.qrCode at
            // error-correction level M.
            writer.Write(Url.Action("GetQRCode", new { area = "Prepare", controller = "StHome" }));
            writer.Write(@"', function (response) {
            if (response.error) {
                $.Calvanex.showError(response.error);
            }
            else {
                var qrCode = $('#qrcode');
                qrCode.empty();
                $("".qrCodeCaption"").show();

                if (response.companyName.trim() === '')
                    response.companyName = '-';
                if (response.appointmentName.trim() === '')
                    response.appointmentName = '-';
                $('#company').html(response.companyName);
                $('#appointment').html(response.appointmentName);

                if (response.ThereArentPassedAttempts) {
                    qrCode.append(""<span>");
            // Localized message placed inside a double-quoted script string that wraps a span; it
            // takes the place of the QR image when there are no passed attempts.
            writer.Write(PrepareText.ThereArentPassedAttempts);
            writer.Write(@"</span>"");
                    $("".qrCodeCaption"").hide();
                }
                else {
                    new QRCode(qrCode[0], {
                        text: response.qrCode,
                        width: 350,
                        height: 350,
                        colorDark: ""#0966b9"",
                        colorLight: ""#ffffff"",
                        correctLevel: QRCode.CorrectLevel.M
                    });

                    ");
            // Only with dynamic ID QR enabled does the handler also draw response.dynamicQrCode
            // into #dynamicQr, at the same size and colours; that element exists only under the
            // same flag.
            if (Model.IsEmpDynamicIdQrEnabled)
            {
                writer.Write(@"
                        new QRCode(document.getElementById(""dynamicQr""), {
                            text: response.dynamicQrCode,
                            width: 350,
                            height: 350,
                            colorDark: ""#0966b9"",
                            colorLight: ""#ffffff"",
                            correctLevel: QRCode.CorrectLevel.M
                        });
                    ");
            }
            // The dialog opens only when no error came back. The callback runs after either
            // branch, so the click guard in the ready handler is released for an error response as
            // well.
            writer.Write(@"
                }

                $('#qr-code-dialog').olimpdialog('open');
            }

            if (callback && typeof callback === 'function')
                callback();
        }, 'json');
    }

    function openCourseQRCode(preparationExamTestsAccess) {
        var $dialog = $(""#course-qr-code-dialog"");
        var url = '");
            // openCourseQRCode reads data-material-id from this, so callers must invoke it with
            // .call(element, ...) on the clicked upload button. It turns the access string into a
            // boolean by a case-insensitive comparison with 'true'. It then posts to the Content
            // controller's ShowMobileApp action for a partial view and opens
            // #course-qr-code-dialog once that HTML is inserted.
            writer.Write(Url.Action("ShowMobileApp", new { controller = "Content" }));
            writer.Write(@"';
        var data = {
            employeeId: '");
            // The employee id is fixed when the page is rendered; materialId is read from the
            // element on each click.
            writer.Write(Model.ConcreteEmployeeId);
            writer.Write(@"',
            materialId: $(this).attr(""data-material-id""),
            isReturnPartialView: true,
            preparationExamTestsAccess: preparationExamTestsAccess.toLowerCase() === 'true',
        }
        $.post(url, data, function (response) {
            $dialog.html(response).promise().done(function () {
                $dialog.olimpdialog('open');
            });
        });
    }
");
        }

        /// <summary>
        /// Writes the tree loading, table loading, pagination, card expansion and layout helpers.
        /// In the Paging model, user actions (select, selectSize, leftPage, rightPage) set current
        /// or size and then notify the dummy observable. The view models subscribe to dummy to
        /// refetch a page, so code that sets current or size directly updates the pager without a
        /// request. pagesCount is ceil(rows / size): 23 rows at size 10 give 3 pages, and page 3's
        /// span reads 21 to 23. rowAmounts ends up sorted as 10, 20, 30, 40, 50, 99999.
        /// </summary>
        private void RenderTreeAndTableFunctions(HtmlTextWriter writer)
        {
            // initCoursesTree first checks whether #tree-main-content already has a knockout view
            // model; if so it only hides the spinner. Knockout does not allow bindings to be
            // applied twice to one element, and this check turns every call after the first
            // successful load into a no-op.
            writer.Write(@"
    function initCoursesTree() {
        showSpinner($(""div#tree-content""));
        var element = $('#tree-main-content'), viewModel = null;

        if (ko.dataFor(element.get(0))) {
            hideSpinerForTree();
            return;
        }

        $.post('");
            // GetCourse URL on the current controller. Values not matched by the route template,
            // such as the profile id and the two integration flags, are appended as query-string
            // parameters, and the post itself sends no data object.
            writer.Write(Url.Action("GetCourse", new
            {
                profileId = Model.ProfileId,
                isPreliminaryScormExamPassed = Model.IsPreliminaryScormExamPassed,
                isSharedIntegration = Model.IsSharedIntegration
            }));
            // The response JSON feeds a new MaterialsTree built on #tree-main-content. The view
            // model is stored in the element's data and bound with knockout, which is what the
            // early-return check in initCoursesTree and the ko.dataFor lookups in TreeMode and
            // TableMode find later.
            writer.Write(@"',
            function (json) {

                    viewModel = new MaterialsTree(
                    element,
                    json,
                    {
                        id: 'MaterialsCatalogue',
                        checkboxes: false,
                        materialsLink: '");
            // Route URL with a literal '{id}' suffix, handed to MaterialsTree as materialsLink.
            writer.Write(Url.RouteUrl("Prepare_SelectCourse") + "/{id}");
            writer.Write(@"',
                        passedComparisonField: 'guid',
                        emptyMessage: '");
            writer.Write(PrepareText.NoCoursesInProfile);
            // getElemetName picks #switch-view-m on mobile. When the switch model already sits on
            // index 1 (the table), the new tree's search is disabled, matching what TableMode
            // does. Mobile visibility is then applied and the spinner removed.
            writer.Write(@"',
                        onlyRootExpandedByDefault: true
                    });

                element.data('viewModel', viewModel);
                ko.applyBindings(viewModel, element.get(0));
                var switchElem = $(getElemetName('#switch-view'))[0];
                if (switchElem) {
                  var switchViewModel = ko.dataFor(switchElem);
                  if (switchViewModel && switchViewModel.currentSortFieldIdx == 1)
                    viewModel.disableSearch();
                }

                switchMobile();
                hideSpinerForTree();
        }, 'json');
    }

    function initProfileTable(spinnerContainer, data, callback) {
        $.post('/Prepare/StHome/GetCourseTable', { PeriodPassCourseFilter: getFilterValue(data.Filter) }, function (res) {
            if (!!res && res.rowsCount > 0) {
                $.post('/Prepare/StHome/PartialProfileTable', {
                        SortColumn: data.SortColumn,
                        SortAsc: data.SortAsc,
                        CurrentPage: data.CurrentPage,
                        PageSize: data.PageSize,
                        PeriodPassCourseFilter: getFilterValue(data.Filter)
                    },
                    function (response) {
                        if (!response || response.length === 0) {

                            if (callback)
                                callback(0);

                            $(""#profile-table-content"").html('<span>' + '");
            // initProfileTable loads in two steps. GetCourseTable returns JSON whose rowsCount is
            // the total for the chosen filter, and only when that is above zero is the
            // PartialProfileTable HTML fetched with the current sort, page, size and filter code.
            // The callback receives that total, or 0 when the HTML comes back empty, so the
            // caller's pager starts from the right row count. After any HTML response the headers
            // are rewired, the search cache refreshed, mobile visibility reapplied and the spinner
            // on the passed container hidden.
            writer.Write(PrepareText.NoCoursesInProfile);
            writer.Write(@"' + '</span>');
                        }
                        else {
                            $(""#profile-table-content"").html(response);

                            if (callback)
                                callback(res.rowsCount);
                        }
                        preparePanelProfileTable();
                        tableModeSearch.updateTableModeSearchContent.call(tableModeSearch);
                        switchMobile();
                        hideSpinner(spinnerContainer);
                    }
                );
            }
            else {
                if (callback)
                    callback(0);

                $(""#profile-table-content"").html('<span>' + '");
            // Count branch: with no response or no rows, the table shows the no-courses text, the
            // callback gets 0 and the spinner is hidden without any card wiring.
            writer.Write(PrepareText.NoCoursesInProfile);
            writer.Write(@"' + '</span>');
                hideSpinner(spinnerContainer);
            }
        }, 'json');
    }

    function showEmployeeName() {
        $.Calvanex.HeaderTooltip.ShowEmployeeName('");
            // The name goes through AdminHelpers.ReplaceQuotesAndBackslashes before it lands
            // inside a single-quoted script literal passed to the header tooltip.
            writer.Write(Calvanex.UI.Helpers.AdminHelpers.ReplaceQuotesAndBackslashes(Model.EmployeeFullName));
            // PagesGenerator(1, 3, 1) keeps one first page, three middle pages and one last page,
            // five in all. Five or fewer pages are all listed, with at least page 1 even when
            // there are none. For 10 pages: current 2 gives 1 2 3 4 … 10. Current 5 centres the
            // window at zero-based 3 to 5, giving 1 … 4 5 6 … 10. Current 9 is at or past 10 minus
            // 1, so indices 6 to 8 give 1 … 7 8 9 10. A separator appears only where the gap to
            // the previous listed page exceeds one.
            writer.Write(@"');
    }

    function PaginationModel(model) {
        var self = this;

        function PagesGenerator(leftNumbers, middleNumbers, rightNumbers) {
            $.extend(this, {
                leftNumbers: leftNumbers,
                middleNumbers: middleNumbers,
                rightNumbers: rightNumbers,
                totalNumbers: leftNumbers + middleNumbers + rightNumbers
            });

            this.getNumbers = function (pagesCount, currentPage, createPage, createSeparator) {
                var numbers = [];

                if (pagesCount <= this.totalNumbers) {
                    for (var i = 0; i < Math.max(pagesCount, 1); i++)
                        numbers.push(createPage(i + 1))
                    return numbers;
                }

                for (var i = 0; i < this.leftNumbers; i++)
                    numbers.push(createPage(i + 1));

                var start, end;
                if (currentPage <= this.middleNumbers) {
                    start = 1, end = this.middleNumbers;
                } else if (currentPage >= pagesCount - this.rightNumbers) {
                    start = pagesCount - this.middleNumbers - 1, end = pagesCount - this.rightNumbers - 1;
                } else {
                    var center = (this.middleNumbers - 1) / 2,
                        left = Math.floor(center),
                        right = Math.ceil(center)
                    start = currentPage - left - 1, end = currentPage + right - 1;
                }

                if (start + 1 - numbers[numbers.length - 1].number > 1)
                    numbers.push(createSeparator());

                for (var i = start; i <= end; i++)
                    numbers.push(createPage(i + 1));

                if (pagesCount - this.rightNumbers + 1 - numbers[numbers.length - 1].number > 1)
                    numbers.push(createSeparator());

                for (var i = pagesCount - this.rightNumbers; i < pagesCount; i++)
                    numbers.push(createPage(i + 1));

                return numbers;
            };
        };

        $.extend(this, {
            Paging: function (model) {
                var self = this,
                    _pagingInfo = {};

                $.extend(this, {
                    rowAmounts: [10, 20, 50],
                    size: ko.observable(10),
                    select: function (o) { self.current(o.number); self.dummy.notifySubscribers(); },
                    selectSize: function (o) { self.size(o); self.dummy.notifySubscribers(); },
                    leftPage: function () {
                        var current = self.current();
                        if (current > 1) {
                            self.current(current - 1);
                            self.dummy.notifySubscribers();
                        }
                    },
                    rightPage: function () {
                        var current = self.current();
                        if (current < self.pagesCount()) {
                            self.current(current + 1);
                            self.dummy.notifySubscribers();
                        }
                    }
                });

                this.rowsCount = ko.observable(model.rowsCount);
                this.dummy = ko.observable();
                this.rowAmounts.push(99999);
                this.rowAmounts.push(30, 40);
                this.rowAmounts = this.rowAmounts.sort(function (a, b) {
                    return a - b;
                });
                this.current = ko.observable(1);
                this.pagingInfo = _pagingInfo;

                self.reset = function (elements) {
                    if (navigator.userAgent.indexOf('MSIE') !== -1 || navigator.appVersion.indexOf('Trident/') > -1) {
                        $("".paging-size-select"").val(self.size());
                    }
                };

                self.pagesCount = ko.computed(function () {
                    return Math.ceil(self.rowsCount() / self.size());
                }, model);

                this.rowsSpanAlternative = ko.computed(function () {
                    var size = self.size(),
                        rows = self.rowsCount(),
                        end = self.current() * size,
                        start = end - size + 1;

                    if (start < 0)
                        start = 0;

                    return Math.min(start, rows) + $.i18n.t('to') + Math.min(end, rows);
                }, model);

                this.hasPrevious = ko.computed(function () {
                    return this.current() > 1 ? 'active' : '';
                }, self);
                this.hasNext = ko.computed(function () {
                    if (this.rowsCount() == 0)
                        return '';
                    return this.current() < this.pagesCount() ? 'active' : '';
                }, self);

                this.pages = ko.computed(function () {
                    var count = self.pagesCount(), current = self.current();

                    var pagesGenerator = new PagesGenerator(1, 3, 1);

                    return pagesGenerator.getNumbers(count, current,
                        function (n) { return new this.Page(self, n) },
                        function () { return new this.PagesSeparator() });
                }, model);
            },
            PagesSeparator: function () { this.isSeparator = true; },
            Page: function (paging, number) {
                this.number = number;
                this.isSeparator = false;
                this.selectedClass = ko.computed(function () {
                    return this.current() == number || this.current() == 0 ? 'selected' : '';
                }, paging);
            }
        });

        self.paging = new this.Paging(model);
    }

    function expandPanelProfileTable(expanded) {
        $(""[data-card-profile-id]"").each(function (i) {
            var $card = $(this);
            var $header = $card.find("".calvanex-card-header"");
            var $content = $card.find("".calvanex-card-content"");
            var $coursesCount = $card.find(""#courses-count-label"").text();
            $coursesCount = parseInt($coursesCount.match(/\d+/));

            if (expanded) {
                if ($coursesCount > 0) {
                    if ($.Calvanex.isSpinnerRunning())
                        showSpinner($content);
                }

                $content.collapse(""show"");
                $header.find("".calvanex-card-icon-arrow"").css(""transform"", ""rotate(180deg)"");
                var profileExamType = $card.attr(""exam-type"");
                var data = {
                    isPreliminaryScormExamPassed: '");
            // expandPanelProfileTable(expanded) runs over every card. On expand it opens the
            // content and rotates the arrow at once, showing the content spinner only when the
            // digits in #courses-count-label parse above zero and a spinner is already running. It
            // then loads ProfileCardContent and marks data-open true. A label with no digits
            // parses to NaN, which fails the test. Collapsing rotates the arrow back, sets
            // data-open false and hides the content.
            writer.Write(Model.IsPreliminaryScormExamPassed);
            writer.Write(@"',
                    isSharedIntegration: '");
            // Server flags are written with default .NET bool formatting, so the request carries
            // the strings 'True' or 'False' rather than JSON booleans.
            writer.Write(Model.IsSharedIntegration);
            writer.Write(@"',
                    profileExamType: profileExamType,
                    profileId: $card.attr(""data-card-profile-id""),
                    preparationExamTestsAccess: $card.attr(""data-preparation-exam-access"")
                }

                $.post('");
            // ProfileCardContent on the current controller returns the card's course HTML. After
            // insertion, its upload buttons are wired to openCourseQRCode with this card's access
            // value, and the search cache is rebuilt because new markup arrived.
            writer.Write(Url.Action("ProfileCardContent"));
            writer.Write(@"', data, function (response) {
                    $content.html(response).promise().done(function () {
                        $content.find("".upload-course-mobile-app"").click(function () {
                            openCourseQRCode.call(this, data.preparationExamTestsAccess);
                        });
                        tableModeSearch.updateTableModeSearchContent.call(tableModeSearch);
                    });

                    $card.attr(""data-open"", true);
                    switchMobile();
                    $content.collapse(""show"");
                });
            }
            else {
                $header.find("".calvanex-card-icon-arrow"").css(""transform"", ""rotate(0deg)"");
                $card.attr(""data-open"", false);
                $content.collapse(""hide"");
            }
        });
    }

    function preparePanelProfileTable() {
        $(""[data-card-profile-id]"").each(function (i) {
            var $card = $(this);
            var $header = $card.find("".calvanex-card-header"");
            var $content = $card.find("".calvanex-card-content"");
            var $coursesCount = $card.find(""#courses-count-label"").text();
            $coursesCount = parseInt($coursesCount.match(/\d+/));

            $header.click(function (e) {
                var isOpen = $card.attr(""data-open"") === ""true"";
                if (isOpen) {
                    $header.find("".calvanex-card-icon-arrow"").css(""transform"", ""rotate(0deg)"");
                    $card.attr(""data-open"", false);
                    $content.collapse(""hide"");
                } else {
                    if ($coursesCount > 0) {
                        if ($.Calvanex.isSpinnerRunning())
                            showSpinner($content);
                    }
                    $content.collapse(""show"");
                    $header.find("".calvanex-card-icon-arrow"").css(""transform"", ""rotate(180deg)"");
                    var profileExamType = $card.attr(""exam-type"");
                    var data = {
                        isPreliminaryScormExamPassed: '");
            // preparePanelProfileTable attaches a click handler to every card header present when
            // it runs, so it is called after each table HTML replacement. The handler reads
            // data-open, compared as the string 'true' that jQuery's attr produces from true, to
            // choose between collapsing and the same open-and-load steps as
            // expandPanelProfileTable. Each open refetches ProfileCardContent.
            writer.Write(Model.IsPreliminaryScormExamPassed);
            writer.Write(@"',
                        isSharedIntegration: '");
            writer.Write(Model.IsSharedIntegration);
            writer.Write(@"',
                        profileExamType: profileExamType,
                        profileId: $card.attr(""data-card-profile-id""),
                        preparationExamTestsAccess: $card.attr(""data-preparation-exam-access"")
                    }

                    $.post('");
            writer.Write(Url.Action("ProfileCardContent"));
            // ExpandCoursesProfileTableModel holds the show-all/hide-all state: a subscription
            // keeps the button text and chevron class in step with allExpanded. toggleAllExpand
            // sets the flag and forwards it to the callback, which is expandPanelProfileTable in
            // both view models. switchMobile acts only when a global isMobile function exists,
            // swapping d-none between show-desktop and show-mobile elements. resizeQRDialog works
            // only in landscape: it sets the static QR wrapper width to the body's inner height
            // minus 40px, so a 400px body gives 360px. A result of zero or less leaves the width
            // alone.
            writer.Write(@"', data, function (response) {
                        $content.html(response).promise().done(function () {
                            $content.find("".upload-course-mobile-app"").click(function () {
                                openCourseQRCode.call(this, data.preparationExamTestsAccess);
                            });
                            tableModeSearch.updateTableModeSearchContent.call(tableModeSearch);
                        });
                        $card.attr(""data-open"", true);
                        switchMobile();
                        $content.collapse(""show"");
                    });
                }
            });
        });
    }

    function ExpandCoursesProfileTableModel(callback) {
        var self = this;

        self.allExpanded = ko.observable(false);
        self.allExpandedClass = ko.observable('expand-btn btn btn-chevron-down');
        self.allExpandedText = ko.observable($.i18n.t('showAll'));
        self.allExpanded.subscribe(function (newValue) {
            if (newValue) {
                self.allExpandedText($.i18n.t('hideAll'));
                self.allExpandedClass('expand-btn btn btn-chevron-up');
            }
            else {
                self.allExpandedText($.i18n.t('showAll'));
                self.allExpandedClass('expand-btn btn btn-chevron-down');
            }
        });

        self.toggleAllExpand = function (expanded) {
            self.allExpanded(expanded);
            self.expandAll(expanded);
        };

        self.expandAll = function (expanded) {
            if (callback)
              callback(expanded);
        };
    }

    function switchMobile() {
        if (isMobile && typeof isMobile === 'function') {
            if (isMobile()) {
                $('.show-desktop').addClass('d-none');
                $('.show-mobile').removeClass('d-none');
            } else {
                $('.show-mobile').addClass('d-none');
                $('.show-desktop').removeClass('d-none');
            }
        }
    }

    function resizeQRDialog() {
        if (window.matchMedia(""(orientation: landscape)"").matches) {
            var qrHeight = $('body').innerHeight() - 40,
                qrWrapper = $('#static-qr-wrapper');

            if (!!qrWrapper && qrHeight > 0) {
                $('#static-qr-wrapper').width(qrHeight);
            }
        }
    }
");
        }

        private void RenderDocumentReady(HtmlTextWriter writer)
        {
            // The switch, cabinet and bottom pagination blocks stay hidden until a view model is
            // bound to them. The stopBinding handler returns controlsDescendantBindings, so
            // knockout leaves the descendants of any element using it unbound.
            // qrCodeGeneratingFlag ignores clicks on #digital-card-field while a QR request is
            // pending and is cleared by generateQrCode's callback. The course QR dialog is 604px
            // wide on desktop and auto on mobile. It lets the body scroll while open and sets
            // overflow back to hidden on close.
            writer.Write(@"
    $(function () {
        $('#switch-view').hide();
        $('#cabinet-view').hide();
        $('#pagination-cabinet-view-bottom').hide();
        $(""#qr-code-dialog"").show();
        ko.bindingHandlers.stopBinding = {
            init: function () {
                return { controlsDescendantBindings: true };
            }
        };
        var qrCodeGeneratingFlag = false;
        $('#digital-card-field').on(""click"", function () {
            if (qrCodeGeneratingFlag)
                return;

            qrCodeGeneratingFlag = true;
            generateQrCode('");
            writer.Write(Model.ConcreteEmployeeId);
            writer.Write(@"', function () { qrCodeGeneratingFlag = false; });
        });
        $('#course-qr-code-dialog').olimpdialog({
            alternativeView: true,
            autoOpen: false,
            draggable: false,
            resizable: false,
            modal: true,
            width: isMobile() ? 'auto' : 604,
            title: '");
            writer.Write(PrepareText.UploadCourseMobileAppTitle);
            writer.Write(@"',
            onOpen: function(){
                $('body').css('overflow', 'auto');
                $('#course-qr-code-dialog').parent().css(""top"", ""63px"");
            },
            onClose: function(){
                $('body').css('overflow', 'hidden');
            }
        });

        ");

            // Employee registration, no shared integration and a table display type: this branch
            // sets up either the SCORM tree or the full table mode.
            if (IsEmployeeRegistration && !Model.IsSharedIntegration && IsTableDisplayed)
            {
                // For SCORM the tree takes the table's place even with a table display type;
                // Render wrote only the tree container for this case.
                if (Model.IsScormIntegration)
                {
                    writer.Write(@"
                initCoursesTree();
            ");
                }
                else
                {
                    RenderTableModeInit(writer);
                }
            }

            // The header tooltip call is emitted for every registration and display type.
            writer.Write(@"

        showEmployeeName();

        ");
            // Starts the tree for the Tree display type, for non-employee registrations and for
            // shared-integrated employees; the SCORM branch above and the lazy load in TreeMode
            // also start it. Checked case by case, no combination reaches both initCoursesTree
            // calls in this handler.
            if (Model.CourseDisplayType == PreparationCourseDisplayType.Tree
                || !IsEmployeeRegistration
                || Model.IsSharedIntegration && IsEmployeeRegistration)
            {
                writer.Write(@"
            $('#table-search-control').attr('placeholder', '");
                writer.Write(ExamText.CourseSearchTooltip);
                writer.Write(@"');
            CurrentViewMode = viewMode.TreeMode;
            initCoursesTree();
        ");
            }
            // Assigning window.onresize replaces any earlier handler set through that property;
            // resize is defined in the last script piece.
            writer.Write(@"

        window.onresize = resize;
    });
");
        }

        /// <summary>
        /// Table-mode setup, emitted only for an employee with a table display type and neither
        /// integration. The QR dialog is 100% wide on mobile, and otherwise 800px with the dynamic
        /// QR or 540px without. On mobile it is stretched to full height and resized for
        /// orientation. Closing it empties both QR containers, so the next generateQrCode draws
        /// into empty elements.
        /// </summary>
        private void RenderTableModeInit(HtmlTextWriter writer)
        {
            writer.Write(@"
            $('#qr-code-dialog').olimpdialog({
                autoOpen: false,
                draggable: false,
                resizable: false,
                modal: true,
                width: isMobile() ? '100%' : ");
            writer.Write(Model.IsEmpDynamicIdQrEnabled ? 800 : 540);
            writer.Write(@",
                fixedHeight: isMobile() ? 0 : 0.7,
                title: '");
            writer.Write(PrepareText.DigitalId);
            // On mobile, an orientation change resizes the QR dialog after a 100 ms timeout; the
            // print link then receives the PrintQrCode action URL.
            writer.Write(@"',
                alternativeView: true,
                onOpen: function () {
                    if (isMobile()) {
                        $('#qr-code-dialog').parent().css({ 'top': 0, 'bottom': 0, 'overflow': 'auto' });
                        resizeQRDialog();
                    }
                },
                onClose: function () {
                    $('#qrcode').text('');
                    $('#dynamicQr').text('');
                }
            });

            screen.orientation.addEventListener(""change"", function (e) {
                if (isMobile()) {
                    setTimeout(function () { resizeQRDialog() }, 100);
                }
            });

            var printLink = """);
            writer.Write(Url.Action("PrintQrCode", "StHome", new { area = "Prepare" }));
            writer.Write(@""";
            $('#print-link').attr('href', printLink);

            ");

            // Table and TreeAndTable are separate display values, so at most one of the two models
            // below is written.
            if (Model.CourseDisplayType == PreparationCourseDisplayType.TreeAndTable)
                RenderSwitchViewModel(writer);

            if (Model.CourseDisplayType == PreparationCourseDisplayType.Table)
                RenderCabinetViewModel(writer);
        }

        /// <summary>
        /// Writes the tree/table switch model for TreeAndTable. The table shows first:
        /// CurrentViewMode starts as TableMode and currentSortFieldIdx as 1. The tree is fetched
        /// only on the first switch to tree mode, guarded by NeedGetTreeData.
        /// </summary>
        private void RenderSwitchViewModel(HtmlTextWriter writer)
        {
            writer.Write(@"

            CurrentViewMode = viewMode.TableMode;

            var swichViewModel = function (model) {
                var self = this;
                self.NeedGetTreeData = true;
                self.sortOptions = ['");
            // Label order is Mode's index contract: 0 is the tree, 1 is the table.
            writer.Write(PrepareText.TreeShowMode);
            writer.Write("', '");
            writer.Write(PrepareText.TableShowMode);
            writer.Write(@"'];
                self.currentSortFieldIdx = 1;
                self.currentSortField = ko.observable(self.sortOptions[self.currentSortFieldIdx]);

                self.sortOrderOptions = ['");
            // Index 0 is ascending, because SortOrderDirection sets SortAsc to whether the chosen
            // index is 0.
            writer.Write(PrepareText.ByProfileNameAsc);
            writer.Write("', '");
            writer.Write(PrepareText.ByProfileNameDesc);
            // TreeMode hides the table-only elements, both pagination blocks and the digital card
            // field. It clears the search box and the tree's search pattern, re-enables tree
            // search and turns table search off. The table's DOM and paging state are left
            // untouched, so switching back shows the same page.
            writer.Write(@"'];
                self.currentSortOrderFieldIdx = 0;
                self.currentSortOrderField = ko.observable(self.sortOrderOptions[self.currentSortOrderFieldIdx]);

                CurrentViewMode = viewMode.TableMode;

                self.TreeMode = function () {
                    if (self.NeedGetTreeData) {
                        initCoursesTree();
                        self.NeedGetTreeData = false;
                    }

                    $('#switch-view').show();
                    $('#pagination-cabinet-view-bottom').show();
                    $('#tree-content').show();
                    $('#expand-box').show();
                    $('#table-content').hide();
                    $('#pass-end-month-courses-item').hide();
                    $('#pass-end-year-courses-item').hide();
                    $('#digital-card-field').addClass('d-none');
                    $('#toggle-button-tree').css('font-weight', 'bold');
                    $('#toggle-button-table').css('font-weight', 'normal');
                    $('#table-search-control').val('');
                    $('.bi-search').off(""click"");
                    $('#canchoose-container').removeClass('sorted-by');
                    $('#canchoose-container-common').removeClass('sorted-by');
                    $('#cabinet-switch-view').hide();
                    $('#cabinet-switch-view-m').hide();
                    $('#pagination-cabinet-view-top').hide();
                    $('#pagination-cabinet-view-bottom').hide();

                    CurrentViewMode = viewMode.TreeMode;
                    var viewModel = ko.dataFor($('#tree-main-content')[0]);
                    if (viewModel) {
                        viewModel.searchPattern('');
                        viewModel.enableSearch();
                    }
                    tableModeSearch.offTableModeSearch();
                    $('#table-search-control').attr('placeholder', '");
            writer.Write(ExamText.CourseSearchTooltip);
            // TableMode shows the table elements, but hides both pagination blocks when the row
            // count is zero. onTableModeSearch clears the box and reruns the handler, which with
            // an empty filter shows every card and restores marked text. The tree's own search is
            // then disabled.
            writer.Write(@"')
                }

                self.TableMode = function () {
                    $('#switch-view').show();
                    $('#pagination-cabinet-view-bottom').show();
                    $('#tree-content').hide();
                    $('#expand-box').hide();
                    $('#table-content').show();
                    $('#pass-end-month-courses-item').show();
                    $('#pass-end-year-courses-item').show();
                    $('#digital-card-field').removeClass('d-none');
                    $('#toggle-button-tree').css('font-weight', 'normal');
                    $('#toggle-button-table').css('font-weight', 'bold');
                    $('#canchoose-container').addClass('sorted-by');
                    $('#cabinet-switch-view').show();
                    $('#cabinet-switch-view-m').show();
                    $('#pagination-cabinet-view-top').show();
                    $('#pagination-cabinet-view-bottom').show();

                    if (self.paging.rowsCount() === 0) {
                        $('#pagination-cabinet-view-top').hide();
                        $('#pagination-cabinet-view-bottom').hide();
                    } else {
                        $('#pagination-cabinet-view-top').show();
                        $('#pagination-cabinet-view-bottom').show();
                    }

                    CurrentViewMode = viewMode.TableMode;
                    tableModeSearch.onTableModeSearch();
                    var viewModel = ko.dataFor($('#tree-main-content')[0]);
                    if (viewModel)
                        viewModel.disableSearch();
                    $('#table-search-control').attr('placeholder', '");
            writer.Write(ExamText.ProfileSearchTooltip);
            writer.Write(@"')
                }

                self.GenerateQr = function () {
                    generateQrCode('");
            writer.Write(Model.ConcreteEmployeeId);
            // Mode ignores a repeated index; otherwise it switches view and refreshes the header
            // tooltip. The pagination and expand-all models are merged into this object with
            // $.extend, which is how TableMode reads self.paging. SortOrderDirection writes
            // SortAsc into the shared viewPrepareData. In table mode it also reloads the table and
            // sets allExpanded back to false.
            writer.Write(@"');
                }

                self.Mode = function (idx) {
                    if (self.currentSortFieldIdx == idx)
                        return;
                    self.currentSortFieldIdx = idx;
                    self.currentSortField(self.sortOptions[idx]);
                    if (idx == 0) {
                        self.TreeMode();
                    }
                    else {
                        self.TableMode();
                    }

                    showEmployeeName();
                }

                $.extend(this,
                    new PaginationModel(model)
                );

                $.extend(this,
                    new ExpandCoursesProfileTableModel(expandPanelProfileTable)
                );

                self.SortOrderDirection = function (idx) {
                    if (self.currentSortOrderFieldIdx == idx)
                        return;

                    self.currentSortOrderFieldIdx = idx;
                    self.currentSortOrderField(self.sortOrderOptions[idx]);

                    getCurrentViewPrepareData().SortAsc = (self.currentSortOrderFieldIdx == 0);

                    if (CurrentViewMode == viewMode.TableMode) {
                        showSpinnerForTableAddInitData(function () {
                            self.allExpanded(false);
                        });
                    }
                }
            };

            if (CurrentViewMode === viewMode.TableMode) {
                if (!swichModeModel) {
                    showSpinnerForTableAddInitData(function (total_rows) {
                        setTimeout(function () {
                            swichModeModel = new swichViewModel({ rowsCount: total_rows });
                            $("".pagination-bindable"").each(function () {
                                ko.applyBindings(swichModeModel, $(this).get(0))
                            });

                            swichModeModel.TableMode();

                            swichModeModel.paging.dummy.subscribe(function () {
                                getCurrentViewPrepareData().CurrentPage = swichModeModel.paging.current();
                                getCurrentViewPrepareData().PageSize = swichModeModel.paging.size();
                                var options = getCurrentViewPrepareData();

                                $.post('/Prepare/StHome/PartialProfileTable', {
                                    SortColumn: options.SortColumn,
                                    SortAsc: options.SortAsc,
                                    CurrentPage: options.CurrentPage,
                                    PageSize: options.PageSize,
                                    PeriodPassCourseFilter: getFilterValue(options.Filter)
                                },
                                    function (response) {
                                        if (!response || response.length === 0) {
                                            $(""#profile-table-content"").html('<span>' + '");
            // On the first load, the table is fetched before the model exists; the !swichModeModel
            // check keeps this from running twice. On a 1 ms timer after the callback, the model
            // is created with that total and bound to each .pagination-bindable element
            // separately. It is then switched to table mode and subscribed to paging.dummy. The
            // subscription copies the pager's page and size into viewPrepareData and refetches
            // PartialProfileTable without a new count request.
            writer.Write(PrepareText.NoCoursesInProfile);
            // initTableModeSearch attaches the input listener when this setup runs; the handler
            // stays inert until TableMode enables it inside the timer.
            writer.Write(@"' + '</span>');
                                        }
                                        else {
                                            $(""#profile-table-content"").html(response);
                                        }

                                        preparePanelProfileTable();
                                        tableModeSearch.updateTableModeSearchContent.call(tableModeSearch);
                                        switchMobile();
                                    }
                                );
                            });

                        }, 1);
                    });
                }
            }

            tableModeSearch.initTableModeSearch();

            ");
        }

        /// <summary>
        /// Writes the table-only model for the Table display type. It mirrors the switch model
        /// without the tree: the digital card field is shown at once, sorting always reloads the
        /// table, and the cabinet and bottom pagination blocks appear after the first load. Table
        /// search is enabled before the table HTML arrives, and the cache is filled once
        /// initProfileTable inserts the cards.
        /// </summary>
        private void RenderCabinetViewModel(HtmlTextWriter writer)
        {
            writer.Write(@"
                $('#digital-card-field').removeClass('d-none');
                CurrentViewMode = viewMode.TableMode;

                var cabinetViewModel = function (model) {
                    var self = this;
                    self.sortOrderOptions = ['");
            // Same order as in the switch model: index 0 ascending, 1 descending.
            writer.Write(PrepareText.ByProfileNameAsc);
            writer.Write("', '");
            writer.Write(PrepareText.ByProfileNameDesc);
            writer.Write(@"'];
                    self.currentSortOrderFieldIdx = 0;
                    self.currentSortOrderField = ko.observable(self.sortOrderOptions[self.currentSortOrderFieldIdx]);

                    $.extend(this,
                        new PaginationModel(model)
                    );

                    $.extend(this,
                        new ExpandCoursesProfileTableModel(expandPanelProfileTable)
                    );

                    self.SortOrderDirection = function (idx) {
                        if (self.currentSortOrderFieldIdx == idx)
                            return;
                        self.currentSortOrderFieldIdx = idx;
                        self.currentSortOrderField(self.sortOrderOptions[idx]);
                        getCurrentViewPrepareData().SortAsc = (self.currentSortOrderFieldIdx == 0);
                        showSpinnerForTableAddInitData(function () {
                            self.allExpanded(false);
                        });
                    };
                };

                if (!cabinetModel) {
                    showSpinnerForTableAddInitData(function (total_rows) {
                        setTimeout(function () {
                            cabinetModel = new cabinetViewModel({ rowsCount: total_rows });
                            $("".pagination-bindable"").each(function () {
                                ko.applyBindings(cabinetModel, $(this).get(0))
                            });
                            $('#cabinet-view').show();
                            $('#pagination-cabinet-view-bottom').show();

                            cabinetModel.paging.dummy.subscribe(function () {
                                getCurrentViewPrepareData().CurrentPage = cabinetModel.paging.current();
                                getCurrentViewPrepareData().PageSize = cabinetModel.paging.size();
                                var options = getCurrentViewPrepareData();

                                $.post('/Prepare/StHome/PartialProfileTable', {
                                    SortColumn: options.SortColumn,
                                    SortAsc: options.SortAsc,
                                    CurrentPage: options.CurrentPage,
                                    PageSize: options.PageSize,
                                    PeriodPassCourseFilter: getFilterValue(options.Filter)
                                },
                                    function (response) {
                                        if (!response || response.length === 0) {
                                            $(""#profile-table-content"").html('<span>' + '");
            // Page changes keep the sort and filter already stored in viewPrepareData; only
            // CurrentPage and PageSize are copied from the pager.
            writer.Write(PrepareText.NoCoursesInProfile);
            writer.Write(@"' + '</span>');
                                        }
                                        else {
                                            $(""#profile-table-content"").html(response);
                                        }

                                        preparePanelProfileTable();
                                        tableModeSearch.updateTableModeSearchContent.call(tableModeSearch);
                                        switchMobile();
                                    }
                                );
                            });
                        }, 1);
                    });
                }

                tableModeSearch.onTableModeSearch();
                tableModeSearch.initTableModeSearch();
                $('#table-search-control').attr('placeholder', '");
            // Placeholder text for the profile search that drives tableModeSearch.
            writer.Write(ExamText.ProfileSearchTooltip);
            writer.Write(@"');

            ");
        }

        /// <summary>
        /// Writes the filter-link handler, the filter-code mapping, the pager reset and the layout
        /// helpers, then closes the script element.
        /// </summary>
        private void RenderFilterFunctions(HtmlTextWriter writer)
        {
            // setCourseFilterView maps the three link ids to a filter and ignores any other id. In
            // table mode, prepareDataCourseFilterView resets viewPrepareData to page 1 with 10
            // rows, reloads through initProfileTable and passes the new total to
            // preparePaginationAfterFilter. In tree mode it calls initCoursesTree and no callback
            // runs. getFilterValue sends All as 0, PassToEndMonth as 1, PassToEndYear as 2, and
            // undefined for anything else.
            writer.Write(@"
    function setCourseFilterView(element) {
        if (element === 'all-courses-href') {
            CurrentViewDataFilter = viewDataFilter.All;
            prepareDataCourseFilterView(viewDataFilter.All, function (total_rows) {
                preparePaginationAfterFilter(total_rows);
            });
        } else if (element === 'pass-end-month-courses-href') {
            CurrentViewDataFilter = viewDataFilter.PassToEndMonth;
            prepareDataCourseFilterView(viewDataFilter.PassToEndMonth, function (total_rows) {
                preparePaginationAfterFilter(total_rows);
            });
        } else if (element === 'pass-end-year-courses-href') {
            CurrentViewDataFilter = viewDataFilter.PassToEndYear;
            prepareDataCourseFilterView(viewDataFilter.PassToEndYear, function (total_rows) {
                preparePaginationAfterFilter(total_rows);
            });
        }
    }

    function prepareDataCourseFilterView(viewFilter, callback) {
        if (CurrentViewMode == viewMode.TableMode) {
            showSpinner($('div#table-content'));
            getCurrentViewPrepareData().Filter = viewFilter;
            getCurrentViewPrepareData().CurrentPage = 1;
            getCurrentViewPrepareData().PageSize = 10;
            initProfileTable($('div#table-content'), getCurrentViewPrepareData(), callback);
        } else if (CurrentViewMode == viewMode.TreeMode) {
            initCoursesTree();
        }
    }

    function getFilterValue(viewFilter) {
        if (viewFilter === viewDataFilter.All)
            return 0;
        else if (viewFilter === viewDataFilter.PassToEndMonth)
            return 1;
        else if (viewFilter === viewDataFilter.PassToEndYear)
            return 2;
    }

    function getCurrentViewPrepareData() {
        return viewPrepareData;
    }

    function preparePaginationAfterFilter(total_rows) {
        ");
            // Only the pager reset for the model this display type creates is written, and it
            // returns early if the first load has not created that model yet. rowsCount, size 10
            // and current 1 are set directly without notifying dummy, so the table just reloaded
            // is not fetched again. For example, 23 filtered rows give 3 pages and a span of 1 to
            // 10.
            if (Model.CourseDisplayType == PreparationCourseDisplayType.TreeAndTable)
            {
                writer.Write(@"

        if (!swichModeModel)
            return;

        swichModeModel.paging.rowsCount(total_rows);
        swichModeModel.paging.size(10);
        swichModeModel.paging.current(1);

        ");
            }
            if (Model.CourseDisplayType == PreparationCourseDisplayType.Table)
            {
                writer.Write(@"

        if (!cabinetModel)
            return;

        cabinetModel.paging.rowsCount(total_rows);
        cabinetModel.paging.size(10);
        cabinetModel.paging.current(1);

        ");
            }
            // resize reapplies mobile visibility, then handles each .custom-tooltip: it copies the
            // span text into the div and clamps the div with $clamp, to two lines for
            // two-line-field-text or one line otherwise. The tooltip image is shown only when
            // clamping shortened the text. uploadCourseBtnFromTree is assigned on this at the
            // script's top level, which in a classic browser script is the window, so it is
            // reachable globally. It wires upload buttons inside the given elements to
            // openCourseQRCode with each button's own access attribute.
            writer.Write(@"
    }

    function resize() {
        switchMobile();

        $('.custom-tooltip').each(function (index, value) {
            var div = $(this).children('div');

            div.text($(this).children('span').text());

            var t = $clamp(div.get(0), {
                clamp: div.hasClass('two-line-field-text') ? 2 : 1
            });

            if (t.original.length !== t.clamped.length) {
                $(this).children('img').css(""display"", ""block"");
            } else {
                $(this).children('img').css(""display"", ""none"");
            }
        });
    }

    this.uploadCourseBtnFromTree = function (elements, data) {
        $(elements).find('.upload-course-mobile-app').click(function () {
            var preparationExamTestsAccess = $(this).attr(""data-preparation-exam-access"");
            openCourseQRCode.call(this, preparationExamTestsAccess);
        });
    }
</script>
");
        }
    }
}
