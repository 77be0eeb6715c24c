/*
 * Renders a modal dialog where a user reads employee QR codes with a scanner that types like a
 * keyboard, sees the employee and profile data for each code, and then assigns all read codes to
 * one chosen group. On the server, __RenderTree writes one block of inline script and HTML, with
 * localized strings and generated action URLs spliced in. In the browser, opening the dialog
 * attaches the scanner listener. Each scan posts its code to GetDataByQRcode, and renderTable
 * shows the answer and keeps the code in QrCodeData. The Read button posts QrCodeData with the
 * last selected group id to Assign. Closing the dialog, or any Assign answer, empties QrCodeData
 * and the result area, so each session starts with no codes.
 */
using System;
using System.Web;
using System.Web.Mvc.Html;
using System.Web.Profile;
using System.Web.UI;
using Calvanex.Core.Mvc;
using Calvanex.I18N;
using Calvanex.Monitoring.ViewModels;
using Calvanex.UI.Helpers;
using Calvanex.UI.LearningCenter.Helpers;

#pragma warning disable 1591

namespace Calvanex.Monitoring.Views.Monitoring
{
    /// <summary>
    /// Typed view user control; its LoadByQrCodeViewModel supplies only GroupId here, used for the
    /// label and the hidden field.
    /// </summary>
    public class LoadByQrCodeUserControl : CalvanexViewUserControl<LoadByQrCodeViewModel>
    {
        /// <summary>
        /// Reads and writes the static __autoHandlers field, so the value is shared by every
        /// instance of this control rather than kept per instance.
        /// </summary>
        [Obsolete]
        protected override int AutoHandlers { get => __autoHandlers; set { __autoHandlers = value; } }
        protected new HttpApplication ApplicationInstance => Context.ApplicationInstance;
        /// <summary>
        /// Casts Context.Profile to DefaultProfile, so the cast throws InvalidCastException if the
        /// configured profile is of another type.
        /// </summary>
        protected new DefaultProfile Profile => (DefaultProfile)Context.Profile;

        /// <summary>
        /// Writes the script first and the dialog markup after it; the script only touches dialog
        /// elements inside a jQuery ready handler, so it can run ahead of the markup it refers to.
        /// </summary>
        private void __RenderTree(HtmlTextWriter __output, Control parameterContainer)
        {
            // Sizing example for a 1000px window: MaxHeight = floor(1000 * 0.7) - 87 = 613 and Top
            // = floor((1000 - 700) * 0.5) = 150. QrCodeData holds the raw code of each successful
            // scan until Assign is called. On IE, attachScan raises avgTimeByChar to 5000, so
            // slower key events are still taken as one scan.
            __output.Write("<script type=\"text/javascript\">\n" +
"    const Top = Math.floor(($(window).height() - ($(window).height() * 0.7)) * 0.5);\n" +
"    const MaxHeight = Math.floor($(window).height() * 0.7) - 87;\n" +
"    const VirtualTreeHeaderHeight = 148;\n" +
"    const MinTreeHeght = 50;\n" +
"    var QrCodeData = new Array();\n" +
"    var NumberTestEployee = 1;\n" +
"    function attachScan() {\n" +
"        var options = {\n" +
"            onScan: function (sCode) {\n" +
"                scanQrCodeInfo(sCode);\n" +
"            },\n" +
"            keyCodeMapper: function (oEvent) { // этот маппер нужен только для поддержки старых QR кодов, сформированных без использования UrlEncode()\n" +
"                if (oEvent.which == '187' && oEvent.key == '+') {\n" +
"                    return '+';\n" +
"                }\n" +
"                if (oEvent.which == '191') {\n" +
"                    return '/';\n" +
"                }\n" +
"                if (oEvent.which == '187' && oEvent.key == '=') {\n" +
"                    return '=';\n" +
"                }\n" +
"\n" +
"                return onScan.decodeKeyEvent(oEvent);\n" +
"            }\n" +
"        };\n" +
"\n" +
"        if (isBrowserIE())\n" +
"            options.avgTimeByChar = 5000;\n" +
"\n" +
"        onScan.attachTo(document, options);\n" +
"    }\n" +
"\n" +
"    function detachScan() {\n" +
"        onScan.detachFrom(document);\n" +
"    }\n" +
"\n" +
"    function renderTable(data, qrCodeString) {\n" +
"        if (data.Success === true) {\n" +
"            $('#scan-state').text('"); __output.Write(Calvanex.I18N.Calvanex.Monitoring.IdentityData);
            // On success, the answer's employee object is nested under data.Employee["Employee"].
            // Its name becomes a heading, and company, appointment and the identity-number field
            // go into a three-row form table appended to #result.
            __output.Write("');\n" +
"            var employee = data.Employee[\"Employee\"];\n" +
"            $('<h1 style=\"margin-top:10px\"/>').text(employee.EmployeeFullName).appendTo(\"#result\");\n" +
"            var employeeInfoElement = $('<div class=\"block\" />').appendTo(\"#result\");\n" +
"            var tableInfoElement = $('<table class=\"form-table\" />').appendTo(employeeInfoElement);\n" +
"\n" +
"            var firstRowElement = $('<tr class=\"first\" />').appendTo(tableInfoElement);\n" +
"            $('<th />').text('"); __output.Write(Calvanex.I18N.Calvanex.Monitoring.Company);
            __output.Write("').appendTo(firstRowElement);\n" +
"            $('<td />').text(employee.CompanyName).appendTo(firstRowElement);\n" +
"\n" +
"            var rowElement = $('<tr />').appendTo(tableInfoElement);\n" +
"            $('<th />').text('"); __output.Write(Calvanex.I18N.Calvanex.Monitoring.Appointment);
            __output.Write("').appendTo(rowElement);\n" +
"            $('<td />').text(employee.AppointmentName).appendTo(rowElement);\n" +
"\n" +
"            var lastRowElement = $('<tr class=\"last\" />').appendTo(tableInfoElement);\n" +
"            $('<th />').text('"); __output.Write(Calvanex.I18N.Calvanex.Monitoring.Snils);
            __output.Write("').appendTo(lastRowElement);\n" +
"            $('<td />').text(employee.Snils).appendTo(lastRowElement);\n" +
"\n" +
"            if (employee.MissingProfilesCount > 0) {\n" +
"                $('<div/>').text('"); __output.Write(Calvanex.I18N.Calvanex.Monitoring.ProfilesNotFound);
            // The missing-profile line appears only for a positive count and is the localized
            // label with the count appended, e.g. label + 3.
            __output.Write("' + employee.MissingProfilesCount)\n" +
"                    .css({ 'font-weight': 'bold', 'font-size': '13px'})\n" +
"                    .appendTo(\"#result\");\n" +
"            }\n" +
"\n" +
"            var profileTableElement = $('<div class=\"table\" />').appendTo(\"#result\");\n" +
"            var bodyProfileTableElement = $('<div class=\"body\" />').appendTo(profileTableElement);\n" +
"            var tableProfileElement = $('<table celldadding=\"0\" celspacing=\"0\" />').appendTo(bodyProfileTableElement);\n" +
"            var theadElement = $('<thead />').appendTo(tableProfileElement);\n" +
"            var trElement = $('<tr />').appendTo(theadElement);\n" +
"            var thForProfile = $('<th />').appendTo(trElement);\n" +
"            $('<a />').text('"); __output.Write(Calvanex.I18N.Calvanex.Monitoring.Profile);
            __output.Write("').appendTo(thForProfile);\n" +
"            var thForDate = $('<th />').appendTo(trElement);\n" +
"            $('<a />').text('"); __output.Write(Calvanex.I18N.Calvanex.Monitoring.DatePassed);
            // exceededProfileNames is collected first, so the loop can drop a non-exceeded profile
            // whose name also appears as exceeded. For example, [A exceeded, A not exceeded, B]
            // shows text for A (exceeded) and for B only.
            __output.Write("').appendTo(thForDate);\n" +
"            var tbodyElement = $('<tbody />').appendTo(tableProfileElement);\n" +
"\n" +
"            var exceededProfileNames = employee.EmployeeProfiles\n" +
"                .filter( function (pr) { return pr.IsExceeded; } )\n" +
"                .map( function (pr) { return pr.ProfileName; } );\n" +
"\n" +
"            for (var p = 0; p < employee.EmployeeProfiles.length; p++) {\n" +
"                var trBodylement = $('<tr />').appendTo(tbodyElement);\n" +
"\n" +
"                if (employee.EmployeeProfiles[p].IsExceeded || (!employee.EmployeeProfiles[p].IsExceeded && exceededProfileNames.indexOf(employee.EmployeeProfiles[p].ProfileName) == -1)) {\n" +
"                    var isExceededText = employee.EmployeeProfiles[p].IsExceeded ? '"); __output.Write(Calvanex.I18N.Calvanex.Monitoring.IsExceeded);
            // attemptScoresText relies on JavaScript array-to-string joining, e.g. [70, 85] gives
            // ': 70,85'. It is added only to the proctoring text, never to the exceeded text.
            __output.Write("' : '';\n" +
"\n" +
"                    var attemptScoresText = employee.EmployeeProfiles[p].AttemptsScores && employee.EmployeeProfiles[p].AttemptsScores.length > 0\n" +
"                        ? ': ' + employee.EmployeeProfiles[p].AttemptsScores\n" +
"                        : '';\n" +
"\n" +
"                    var proctoringStatusText = '';\n" +
"\n" +
"                    var hasProctoringResult = employee.EmployeeProfiles[p].HasProctoringResult;\n" +
"\n" +
"                    if (hasProctoringResult && employee.EmployeeProfiles[p].NotApprovedByProctoring)\n" +
"                        proctoringStatusText = '"); __output.Write(Calvanex.I18N.Calvanex.Monitoring.NotApprovedByProctoring);
            // Proctoring text is set only when HasProctoringResult is true.
            // NotApprovedByProctoring then picks which of the two labels is shown.
            __output.Write("' + attemptScoresText;\n" +
"\n" +
"                    if (hasProctoringResult && !employee.EmployeeProfiles[p].NotApprovedByProctoring)\n" +
"                        proctoringStatusText = '"); __output.Write(Calvanex.I18N.Calvanex.Monitoring.ApprovedByProctoring);
            // The cell text is built as name + open + exceeded + separator + proctoring + close. "
            // | " appears only when both parts are non-empty, and the parentheses appear when
            // either part is. For example, "N (E | P: 70,85)", "N (E)", or plain "N". After the
            // loop, the dialog height is clamped to MaxHeight and the tree height is set to dialog
            // height minus 148, with a floor of 50: 613 gives 465, and 180 gives 50. A failed
            // lookup only shows data.Message; the code is not stored and Read stays as it was.
            __output.Write("' + attemptScoresText;\n" +
"\n" +
"                    var seporator = \"\";\n" +
"                    if (isExceededText.length > 0 && proctoringStatusText.length > 0)\n" +
"                        seporator = \" | \";\n" +
"\n" +
"                    var open = \"\";\n" +
"                    var close = \"\";\n" +
"\n" +
"                    if (isExceededText.length > 0 || proctoringStatusText.length > 0) {\n" +
"                        open = \" (\";\n" +
"                        close = \")\";\n" +
"                    }\n" +
"\n" +
"                    $('<td />').text(employee.EmployeeProfiles[p].ProfileName + open + isExceededText + seporator + proctoringStatusText + close).appendTo(trBodylement);\n" +
"                    $('<td />').text(employee.EmployeeProfiles[p].DatePassed).appendTo(trBodylement);\n" +
"\n" +
"                }\n" +
"            }\n" +
"            QrCodeData.push(qrCodeString);\n" +
"\n" +
"            $('#load-by-qrcode-dialog').height(\"auto\");\n" +
"\n" +
"            if ($('#load-by-qrcode-dialog').height() > MaxHeight)\n" +
"                $('#load-by-qrcode-dialog').height(MaxHeight);\n" +
"\n" +
"            var newTreeHegint = Math.round($('#load-by-qrcode-dialog').height()) - VirtualTreeHeaderHeight;\n" +
"            $(\"#scrolling-group-qrcode\")[0].height = Math.max(newTreeHegint, MinTreeHeght);\n" +
"\n" +
"            $('#button-for-load').olimpbutton(\"option\", \"disabled\", false);\n" +
"        } else {\n" +
"            $('#scan-state').text(data.Message);\n" +
"        }\n" +
"    }\n" +
"\n" +
"    function scanQrCodeInfo(qrCodeString) {\n" +
"        if (isCyrillic(qrCodeString)) {\n" +
"            qrCodeString = translitText(qrCodeString, true);\n" +
"        }\n" +
"        var data = {\n" +
"            rawAssignProfiles4Employee: qrCodeString,\n" +
"        };\n" +
"\n" +
"        $.ajax({\n" +
"            type: \"POST\",\n" +
"            url: \""); __output.Write(Url.Action("GetDataByQRcode", "Monitoring"));
            // A code containing Cyrillic letters is passed through translitText in reverse, which
            // maps each Cyrillic letter back to the Latin key at the same keyboard position (e.g.
            // "йц" becomes "qw"). This undoes a scanner typing with a Russian layout active. The
            // possibly converted string is what renderTable stores, and on IE the scanner's
            // accumulated buffer is cleared after each answer.
            __output.Write("\",\n" +
"            traditional: true,\n" +
"            data: data,\n" +
"            success: function (response) {\n" +
"                renderTable(response, qrCodeString);\n" +
"                if (isBrowserIE())\n" +
"                    cleanPreviouslyScannedString();\n" +
"            }\n" +
"        });\n" +
"    }\n" +
"\n" +
"    function isBrowserIE() {\n" +
"        var result = navigator.userAgent.indexOf('MSIE') !== -1 || navigator.appVersion.indexOf('Trident/') > -1;\n" +
"        return result;\n" +
"    }\n" +
"\n" +
"    function cleanPreviouslyScannedString() {\n" +
"        document.scannerDetectionData.vars.accumulatedString = \"\";\n" +
"    }\n" +
"\n" +
"    function translitText(str, reverse) {\n" +
"        replacer = {\n" +
"            \"q\": \"й\", \"w\": \"ц\", \"e\": \"у\", \"r\": \"к\", \"t\": \"е\", \"y\": \"н\", \"u\": \"г\",\n" +
"            \"i\": \"ш\", \"o\": \"щ\", \"p\": \"з\", \"[\": \"х\", \"]\": \"ъ\", \"a\": \"ф\", \"s\": \"ы\",\n" +
"            \"d\": \"в\", \"f\": \"а\", \"g\": \"п\", \"h\": \"р\", \"j\": \"о\", \"k\": \"л\", \"l\": \"д\",\n" +
"            \";\": \"ж\", \"'\": \"э\", \"z\": \"я\", \"x\": \"ч\", \"c\": \"с\", \"v\": \"м\", \"b\": \"и\",\n" +
"            \"n\": \"т\", \"m\": \"ь\", \",\": \"б\", \".\": \"ю\", \"/\": \".\",\n" +
"        };\n" +
"\n" +
"        reverse && Object.keys(replacer).forEach(function(key) {\n" +
"            let v = replacer[key]\n" +
"            delete (replacer[key])\n" +
"            replacer[v] = key\n" +
"        });\n" +
"\n" +
"        for (i = 0; i < str.length; i++) {\n" +
"            if (replacer[str[i].toLowerCase()] != undefined) {\n" +
"\n" +
"                if (str[i] == str[i].toLowerCase()) {\n" +
"                    replace = replacer[str[i].toLowerCase()];\n" +
"                } else if (str[i] == str[i].toUpperCase()) {\n" +
"                    replace = replacer[str[i].toLowerCase()].toUpperCase();\n" +
"                }\n" +
"\n" +
"                str = str.replace(str[i], replace);\n" +
"            }\n" +
"        }\n" +
"\n" +
"        return str;\n" +
"    }\n" +
"\n" +
"    function isCyrillic(text) {\n" +
"        return /[а-я]/i.test(text);\n" +
"    }\n" +
"\n" +
"    function hideTestScanButton() {\n" +
"        ");
            // The test-mode setting is read at render time. When it is false, hideTestScanButton
            // is emitted with a call that hides #test-scan-button. Otherwise its body is empty and
            // the test Scan button stays visible.
            if (!JALNOTIX.Core.Properties.Settings.Default.IsQrCodeScanTestMode)
            {
            __output.Write("\n" +
"        $('#test-scan-button').hide();\n" +
"            ");
            }
            // With traditional: true, jQuery sends the code array as repeated
            // rawAssignProfiles4Employees fields rather than bracketed names. The group id goes
            // under the key groudIdForLoad, spelled as written, which is the name the Assign
            // action receives.
            __output.Write("\n" +
"    }\n" +
"\n" +
"    function load(qrCodeData, groupId) {\n" +
"        var data = {\n" +
"            rawAssignProfiles4Employees: qrCodeData,\n" +
"            groudIdForLoad: groupId\n" +
"        };\n" +
"\n" +
"        $.ajax({\n" +
"            type: \"POST\",\n" +
"            url: \""); __output.Write(Url.Action("Assign", "Monitoring"));
            __output.Write("\",\n" +
"            traditional: true,\n" +
"            data: data,\n" +
"            success: function (response) {\n" +
"                if (response.success === true) {\n" +
"                    $('#search-results').data('viewModel').reload();\n" +
"                    $('#scan-state').text('"); __output.Write(Calvanex.I18N.Calvanex.Monitoring.ScanDigitalId);
            // Both outcomes reset the status text, #result and QrCodeData. After a failed
            // assignment the codes must therefore be scanned again. On success, the search results
            // reload, and a message, if present, is parsed as JSON by showDialogInfo and shown in
            // the accordion modal.
            __output.Write("');\n" +
"                    $('#result').text('');\n" +
"                    QrCodeData = [];\n" +
"\n" +
"                    if (response.message) \n" +
"                        $.isFunction(showDialogInfo) && showDialogInfo(response.message, response.title);\n" +
"\n" +
"                } else {\n" +
"                    $('#scan-state').text('"); __output.Write(Calvanex.I18N.Calvanex.Monitoring.ScanDigitalId);
            __output.Write("');\n" +
"                    $('#result').text('');\n" +
"                    QrCodeData = [];\n" +
"                    $.Calvanex.showError(response.message);\n" +
"                }\n" +
"            }\n" +
"        });\n" +
"    }\n" +
"\n" +
"    function generateTestQrCodeString() {\n" +
"        var createguid = function () {\n" +
"            function s4() {\n" +
"                return Math.floor((1 + Math.random()) * 0x10000).toString(16).substring(1);\n" +
"            }\n" +
"\n" +
"            return s4() + s4() + '-' + s4() + '-' + s4() + '-' + s4() + '-' + s4() + s4() + s4();\n" +
"        };\n" +
"\n" +
"        var TestQrCodeString = \"\";\n" +
"\n" +
"        $.ajax({\n" +
"            type: \"POST\",\n" +
"            async: false,\n" +
"            url: \""); __output.Write(Url.Action("GetTestQRCode", new { area = "Prepare", controller = "StHome" }));
            // The request is synchronous (async: false), so the function can return the code that
            // the success callback stores. s4 yields four hex digits: (1 + r) * 0x10000 lies in
            // 0x10000 to 0x1FFFF, and substring(1) drops the leading 1. NumberTestEployee advances
            // only on success; on failure an empty string is returned and still goes through
            // scanQrCodeInfo.
            __output.Write("\",\n" +
"            traditional: true,\n" +
"            data: {\n" +
"                employeeId: createguid(),\n" +
"                numberEmpoyee: NumberTestEployee\n" +
"            },\n" +
"            success: function (response) {\n" +
"                TestQrCodeString = response.qrCode;\n" +
"                NumberTestEployee++;\n" +
"            }\n" +
"        });\n" +
"\n" +
"        return TestQrCodeString;\n" +
"    }\n" +
"\n" +
"    function showDialogInfo(msg, dialogTitle) {\n" +
"\n" +
"        var accordionMessages = convertMessagesForAccordionModal(JSON.parse(msg));\n" +
"\n" +
"        $('#modalAccordion .oks-modal-title').text(dialogTitle);\n" +
"\n" +
"        window.calvanexModalService.openWithAccordion(\"modalAccordionWrapper\", accordionMessages);\n" +
"    }\n" +
"\n" +
"    $(function() {\n" +
"        window.loadByQrCode = function() {\n" +
"            $('#load-by-qrcode-dialog').olimpdialog(\"open\");\n" +
"        };\n" +
"\n" +
"        $('#load-by-qrcode-dialog').olimpdialog({\n" +
"            autoOpen: false,\n" +
"            draggable: false,\n" +
"            resizable: false,\n" +
"            modal: true,\n" +
"            width: 860,\n" +
"            height: 700,\n" +
"            position: [\"center\", \"center\"],\n" +
"            title: '"); __output.Write(Calvanex.I18N.Calvanex.Monitoring.ReadDigitalId);
            // window.loadByQrCode is the entry point other page code uses to open the dialog.
            // onClose detaches the scanner and empties the results and QrCodeData.
            __output.Write("',\n" +
"            onClose: function() {\n" +
"                detachScan();\n" +
"                $('#result').text('');\n" +
"                QrCodeData = [];\n" +
"            },\n" +
"            onOpen: function() {\n" +
"                attachScan();\n" +
"                $('#scan-state').text('");
            __output.Write(Calvanex.I18N.Calvanex.Monitoring.ScanDigitalId);
            // onOpen disables Read until the first successful scan. It also applies the
            // test-button rule and triggers the cancel button inside the group tree tab.
            __output.Write("');\n" +
"                $('#button-for-load').olimpbutton(\"option\", \"disabled\", true);\n" +
"                hideTestScanButton();\n" +
"                $('#group-tree-tab').find('button.cancel-button')[0].click();\n" +
"            },\n" +
"            buttons: {\n" +
"                '"); __output.Write(Calvanex.I18N.Calvanex.Monitoring.Scan);
            // The test Scan button sends a generated code through the same scanQrCodeInfo path as
            // a physical scan.
            __output.Write("': {\n" +
"                    click: function() {\n" +
"                        var sCode = generateTestQrCodeString();\n" +
"                        scanQrCodeInfo(sCode);\n" +
"                    },\n" +
"                    text: '"); __output.Write(Calvanex.I18N.Calvanex.Monitoring.Scan);
            __output.Write("',\n" +
"                    id: 'test-scan-button'\n" +
"                },\n" +
"                '"); __output.Write(Calvanex.I18N.Calvanex.Monitoring.Read);
            // The target group is the last item of the view-only group list; with no items, an
            // error is shown and nothing is posted. load is asynchronous, so the status reset,
            // resize and disabling of Read that follow it run before the server answers.
            __output.Write("': {\n" +
"                    click: function() {\n" +
"                        var groupView = $(\"#scrolling-group-qrcode-view\")[0];\n" +
"                        var items = groupView.items;\n" +
"\n" +
"                        var selectedGroupId;\n" +
"                        if (items && items.length > 0) {\n" +
"                            selectedGroupId = items[items.length - 1].id;\n" +
"                        }\n" +
"\n" +
"                        if (typeof selectedGroupId == \"undefined\") {\n" +
"                            $.Calvanex.showError('"); __output.Write(Calvanex.I18N.Calvanex.Monitoring.GroupNotSelected);
            __output.Write("');\n" +
"                            return;\n" +
"                        }\n" +
"\n" +
"                        load(QrCodeData, selectedGroupId);\n" +
"                        $('#scan-state').text('"); __output.Write(Calvanex.I18N.Calvanex.Monitoring.ScanDigitalId);
            __output.Write("');\n" +
"                        $('#load-by-qrcode-dialog').height(\"auto\");\n" +
"\n" +
"                        var newTreeHegint = Math.round($('#load-by-qrcode-dialog').height()) - VirtualTreeHeaderHeight;\n" +
"                        $(\"#scrolling-group-qrcode\")[0].height = Math.max(newTreeHegint, MinTreeHeght);\n" +
"\n" +
"                        $('#button-for-load').olimpbutton(\"option\", \"disabled\", true);\n" +
"                    },\n" +
"                    text: '"); __output.Write(Calvanex.I18N.Calvanex.Monitoring.Read);
            __output.Write("',\n" +
"                    id: 'button-for-load'\n" +
"                },\n" +
"                '"); __output.Write(Calvanex.I18N.PlatformShared.Close);
            __output.Write("': function () {\n" +
"                    $(this).olimpdialog('close');\n" +
"                }\n" +
"            }\n" +
"        });\n" +
"\n" +
"        ");
            // Links the group tree tab to the dialog by element ids written further down. The tab
            // loads groups from PostUrl, and SelectWhenOpen is passed through unchanged. It is
            // called while the ready handler's script is still open.
            ScrollingHelper.ScrollingTab(Html, new ScrollingTabOptions
            {
                ButtonLinkId = "scrolling-group-qrcode-btn",
                PostUrl = "/Admin/GroupsTreeData/GetScrollGroupsAssignedToCurrentSystemUser",
                DialogId = "load-by-qrcode-dialog",
                TabId = "group-tree-tab",
                ScrollingId = "scrolling-group-qrcode",
                ScrollingViewId = "scrolling-group-qrcode-view",
                SelectWhenOpen = true
            });
            __output.Write("\n" +
"    });\n" +
"</script>\n" +
"\n");
            // The web component extensions and the message-format partial are rendered before the
            // calvanex-modal-accordion element that showDialogInfo opens through the id
            // modalAccordionWrapper.
            Platform.RenderExtensions("/valritia-webcomponents");
              Html.RenderPartial("~/Calvanex.Employees/Views/Employee/AccordionMessageFormat.ascx"); 
            __output.Write("<calvanex-modal-accordion \r\n    id=\"modalAccordionWrapper\"\r\n    modal-id=\"modalAccordion\">\n" +
"</calvanex-modal-accordion>\n" +
"\n" +
"<div id=\"load-by-qrcode-dialog\" class=\"without-padding\" style=\"display: none\">\n" +
"    <div class=\"tabs-navigator\">\n" +
"        <div class=\"back-container d-none\">\n" +
"            <div class=\"back-div icon icon-back icon-back-align\"></div>\n" +
"        </div>\n" +
"        <div class=\"tab-container\">\n" +
"            <div id=\"main-tab\" class=\"tab main-tab\">\n" +
"                <div>\n" +
"                    <table class=\"form-table\">\n" +
"                        <tr class=\"first\">\n" +
"                            <th>");
            __output.Write(Html.LabelFor(m => m.GroupId, Calvanex.I18N.Calvanex.Monitoring.ChooseGroupForLoad));
            __output.Write("</th>\n" +
"                            <td>\n" +
"                                ");
            // GroupId is bound through a hidden field with the class select-group-by-qrcode; the
            // script above reads the group from the scrolling view, not from this field.
            __output.Write(Html.HiddenFor(m => m.GroupId, new{ @class = "select-group-by-qrcode" }));
            __output.Write("\n" +
"                                \n" +
"                                ");
            // View-only list showing the chosen group; the Read handler takes its items. Its
            // ButtonLinkId matches the one given to ScrollingTab, which joins this list to the
            // group tree tab.
            ScrollingHelper.VirtualScrolling(Html, new ScrollingOptions
            {
                Id = "scrolling-group-qrcode-view",
                ButtonLinkId = "scrolling-group-qrcode-btn",
                ButtonLinkTitle = Calvanex.I18N.Domain.Group.ChooseGroupBtn,
                ViewOnly = true,
                Locale = System.Globalization.CultureInfo.CurrentUICulture.Name
            });
            __output.Write("</td>\n" +
"                        </tr>\n" +
"                    </table>\n" +
"                    \n" +
"                    <div class=\"tip\">");
            __output.Write(Calvanex.I18N.Calvanex.Monitoring.Attention);
            // #scan-state receives status and error text, and #result receives the employee blocks
            // from renderTable; both are emptied on close and after Assign.
            __output.Write("</div>\n" +
"                    <div id=\"scan-state\"></div>\n" +
"                    <div id=\"result\"></div>\n" +
"                </div>\n" +
"            </div>\n" +
"            \n" +
"            <div id=\"group-tree-tab\" class=\"tab not-main-tab\" style=\"display: none\">\n" +
"                <div class=\"tab-view\">\n" +
"                    <div class=\"tab-content\">\n" +
"                        <h1>");
            __output.Write(Calvanex.I18N.Calvanex.Monitoring.ChooseGroup);
            __output.Write("</h1>\n" +
"                        ");
            // The searchable tree starts at a fixed 463px. renderTable and the Read handler later
            // overwrite its height from the dialog height.
            ScrollingHelper.VirtualScrolling(Html, new ScrollingOptions
            {
                Id = "scrolling-group-qrcode",
                Search = true,
                Checkboxes = false,
                Height = 463,
                FixedHeight = true,
                Locale = System.Globalization.CultureInfo.CurrentUICulture.Name
            });
            // The confirm and cancel buttons are found by class; onOpen clicks the first
            // .cancel-button inside #group-tree-tab.
            __output.Write("</div>\n" +
"                    <div class=\"tab-footer\">\n" +
"                        <div style=\"margin-top: 10px;padding-top: 5px; border-top: 1px solid #ccc;\">\n" +
"                            <button type=\"button\" class=\"calvanex-button confirm-button\" role=\"button\" aria-disabled=\"false\">\n" +
"                                <span class=\"calvanex-button-text\">");
            __output.Write(Calvanex.I18N.Calvanex.Monitoring.SelectBtn);
            __output.Write("</span>\n" +
"                            </button>\n" +
"                            <button type=\"button\" class=\"calvanex-button cancel-button\" role=\"button\" aria-disabled=\"false\">\n" +
"                                <span class=\"calvanex-button-text\">");
            __output.Write(Calvanex.I18N.Calvanex.Monitoring.Cancel);
            __output.Write("</span>\n" +
"                            </button>\n" +
"                       </div>\n" +
"                    </div>\n" +
"                </div>\n" +
"            </div>\n" +
"        </div>\n" +
"    </div>\n" +
"</div>\n");
        }
        #region Control building
        private void __BuildControlTree(Calvanex.Monitoring.Views.Monitoring.LoadByQrCodeUserControl __ctrl)
        {
            // Registers __RenderTree as this control's render method, so the markup above is
            // written when the control renders.
            __ctrl.SetRenderMethodDelegate(new RenderMethod(this.__RenderTree));
        }
        /// <summary>
        /// The base initialization runs first. The string resource pointer and the render delegate
        /// are then set before any rendering takes place.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            // __stringResource is static, so every instance passes the same resource object at
            // offset 0.
            base.SetStringResourcePointer(__stringResource, 0);
            __BuildControlTree(this);
        }
        #endregion
        static LoadByQrCodeUserControl()
        {
        }
        /// <summary>
        /// Sets the control's app-relative virtual path on each new instance.
        /// </summary>
        public LoadByQrCodeUserControl()
        {
            base.AppRelativeVirtualPath = "~/Views/Monitoring/LoadByQrCode.ascx";
            // __initialized is static, so this branch runs only for the first instance in the
            // application domain.
            if ((__initialized == false))
            {
                __initialized = true;
            }
        }
        private static bool __initialized;
        private static object __stringResource;
        /// <summary>
        /// Backing store for AutoHandlers, shared by every instance of this control.
        /// </summary>
        private static int __autoHandlers;
    }
}
