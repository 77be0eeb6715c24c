/*
 * Renders the bulk "finish profiles" dialog for the monitoring view. The output is a script block
 * plus a hidden dialog holding a finish date picker, a protocol file, a protocol number and a
 * result drop-down. Page script calls window.finishProfiles with a selection model, which stores
 * the model, prefills the date text box from the hidden alt field and opens the dialog. Save
 * builds a multipart FormData from the dialog fields and the stored selection, posts it to the
 * BulkPost action of ProfileResult, and on success reloads the '#search-results' view model.
 * Rendering goes through __RenderTree, which FrameworkInitialize attaches as the render delegate.
 */
namespace Calvanex.Monitoring.Views.Monitoring {
    
    
    /// <summary>
    /// Typed view control whose model supplies the Protocol, ProtocolNumber and ResultTypes members
    /// bound in the markup below.
    /// </summary>
    public class EmployeeProfilesFinishUserControl : Calvanex.Core.Mvc.CalvanexViewUserControl<Calvanex.Monitoring.ViewModels.BulkMonitoringFinishProfilesViewModel> {
        
        private static bool __initialized;
        
        private static object __stringResource;
        
        /// <summary>
        /// Static, so the AutoHandlers value is shared by every instance of this control rather
        /// than held per instance.
        /// </summary>
        private static int __autoHandlers;
        
        public EmployeeProfilesFinishUserControl() {
            this.AppRelativeVirtualPath = "~/Views/Monitoring/EmployeeProfilesFinish.ascx";
            if ((EmployeeProfilesFinishUserControl.__initialized == false)) {
                EmployeeProfilesFinishUserControl.__initialized = true;
            }
        }
        
        /// <summary>
        /// AutoHandlers property helper.
        /// </summary>
        [System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                return EmployeeProfilesFinishUserControl.__autoHandlers;
            }
            set {
                EmployeeProfilesFinishUserControl.__autoHandlers = value;
            }
        }
        
        /// <summary>
        /// ApplicationInstance property helper.
        /// </summary>
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        /// Profile property helper.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        ///  Build the control tree.
        /// </summary>
        private void __RenderTree(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            // datetimeVariousProfileErrorShow shows or hides
            // '#profiles-finish-datetime-input-error' and disables or enables the first button in
            // the dialog's button pane. That button is Save, since the buttons object lists Save
            // before Cancel. The Show and Hide wrappers always pass matching flags, so an invalid
            // date both shows the message and blocks saving.
            __output.Write("<script type=\"text/javascript\">\r\n    function datetimeVariousProfileErrorShow" +
                    "(show, disable) {\r\n        var errorInput = $(\"#profiles-finish-datetime-input-e" +
                    "rror\");\r\n        var submitButton = $(\'#profiles-finish-dialog\').data(\'ui-olimpdi" +
                    "alog\').uiDialogButtonPane.children()[0];\r\n\r\n        if (show) {\r\n            errorInp" +
                    "ut.show();\r\n        } else {\r\n            errorInput.hide();\r\n        }\r\n\r\n        if " +
                    "(disable) {\r\n            $(submitButton).attr(\"disabled\", true);\r\n            $(submi" +
                    "tButton).css(\"cursor\", \"default\");\r\n            $(submitButton).addClass(\'calvanex-butto" +
                    "n-disabled\');\r\n        } else {\r\n            $(submitButton).attr(\"disabled\", false)" +
                    ";\r\n            $(submitButton).css(\"cursor\", \"pointer\");\r\n            $(submitButton)." +
                    "removeClass(\'calvanex-button-disabled\');\r\n        }\r\n    }\r\n\r\n    function datetimeProfil" +
                    "esErrorShow() {\r\n        datetimeVariousProfileErrorShow(true, true);\r\n    }\r\n\r\n    f" +
                    "unction datetimeProfilesErrorHide() {\r\n        datetimeVariousProfileErrorShow(false" +
                    ", false);\r\n    }\r\n\r\n    function parseProfileDate(str) {\r\n        var m = str.matc");
            // parseProfileDate accepts two digits, two digits and four digits separated by any
            // single character, because the dot in the regex is unescaped. It builds a Date with
            // the month shifted to zero-based, and non-matching text yields null. The input
            // handler feeds text that matches to the datepicker and compares the datepicker's
            // reformatted date with the typed text. So 31.02 followed by a year, which Date rolls
            // into March, fails the comparison and shows the error.
            __output.Write(@"h(/^(\d{2}).(\d{2}).(\d{4})$/);
        return (m) ? new Date(m[3], m[2] - 1, m[1]) : null;
    }

    $(function () {
        var modelToSend;

        $('#protocol-file').on('change', function () {
            isFileEmpty('#protocol-file', '#file-is-empty-mass-edit');
        });

        $('#clear-file-mass-edit').on('click', function () {
            clearInput('#protocol-file', '#file-is-empty-mass-edit');
        });

        $(""#profiles-finish-datetime"").datepicker(
        {
            altField: '#ProfilesFinishDateTime',
            dateFormat: ""dd.mm.yy"",
            changeMonth: true,
            changeYear: true,
            defaultDate: new Date(),
            onSelect: function (dateText) {
                $('#profiles-finish-datetime-input').val(dateText);
                datetimeProfilesErrorHide();
            }
        });

        $('#profiles-finish-datetime-input').on('input', function () {
            var date = $(this).val();

            if (parseProfileDate(date)) {
                $('#profiles-finish-datetime').datepicker('setDate', date);

                if ($.datepicker.formatDate('dd.mm.yy', $('#profiles-finish-datetime').datepicker('getDate')) === date)
                    datetimeProfilesErrorHide();
                else ");
            // Text that does not match the pattern at all also shows the error. The dialog that
            // follows is modal and fixed at 467 pixels wide, and it stays closed until
            // finishProfiles opens it.
            __output.Write("\r\n                    datetimeProfilesErrorShow();\r\n            } else {\r\n      " +
                    "          datetimeProfilesErrorShow();\r\n            }\r\n        });\r\n\r\n        $(\'" +
                    "#profiles-finish-dialog\').olimpdialog({\r\n            autoOpen: false,\r\n            dr" +
                    "aggable: false,\r\n            resizable: false,\r\n            modal: true,\r\n            w" +
                    "idth: 467,\r\n            title: \'");
            __output.Write(Calvanex.I18N.Calvanex.Monitoring.ChooseFinishDate);
            // Closing the dialog by any path clears the file input and the protocol number, so the
            // next opening starts without the previous protocol; the date field is reset
            // separately by finishProfiles.
            __output.Write(@"',
            onClose: function() {
                $(""#protocol-file"").val('');
                $(""#protocol-number"").val('');
            },
            buttons: {
                '");
            __output.Write(Calvanex.I18N.PlatformShared.Save);
            // Save locks both buttons and hides the title-bar close button before anything else,
            // so the dialog cannot be saved twice or closed while a post is running. With no
            // stored model it closes the dialog and warns instead of posting.
            __output.Write(@"': function () {
                    var dialog = $('#profiles-finish-dialog').data('ui-olimpdialog');
                    var titleBarCloseButton = dialog.uiDialogTitlebar.children()[1];
                    var btnSave = dialog.uiDialogButtonPane.children()[0];
                    var btnClose = dialog.uiDialogButtonPane.children()[1];
                    $(btnSave).addClass('calvanex-button-disabled');
                    $(btnSave).attr(""disabled"", true);
                    $(btnClose).addClass('calvanex-button-disabled');
                    $(btnClose).attr(""disabled"", true);
                    $(titleBarCloseButton).hide();
                    if (!modelToSend) {
                        $('#profiles-finish-dialog').olimpdialog('close');
                        $.Calvanex.showWarning('");
            __output.Write(Calvanex.I18N.Calvanex.Monitoring.Error);
            // The protocol file is appended only when one is chosen, followed by one Profiles[i]
            // group per entry of modelToSend.selectedObj. Each group gets the same finish date
            // from the hidden alt field, plus EmployeeId, ProfileId and ExamTypeNumber read by
            // calling the entry's members as functions. For two entries the keys run Profiles[0].*
            // and Profiles[1].*, which indexed model binding maps to a list. IsPassed is true only
            // when the drop-down value is the string 'true'.
            __output.Write("\');\r\n                        return;\r\n                    }\r\n\r\n           " +
                    "         var request = new FormData();\r\n\r\n                    var protocolFileElement" +
                    " = $(\'#protocol-file\')[0];\r\n                    if (protocolFileElement.files.length" +
                    " > 0) {\r\n                        request.append(\'Protocol\', protocolFileElement.files" +
                    "[0]);\r\n                    }\r\n\r\n                    request.append(\'ProtocolNumber" +
                    "\', $(\'#protocol-number\').val());\r\n\r\n                    $.each(modelToSend.selectedO" +
                    "bj, function(i, e) {\r\n                        request.append(\"Profiles[\" + i + \"]." +
                    "FinishDateTime\", $(\"#ProfilesFinishDateTime\").val());\r\n                        request" +
                    ".append(\"Profiles[\" + i + \"].EmployeeId\", e.EmployeeId());\r\n               " +
                    "         request.append(\"Profiles[\" + i + \"].ProfileId\", e.ProfileId());\r\n         " +
                    "               request.append(\"Profiles[\" + i + \"].ExamTypeNumber\", e.ExamTypeNumber(" +
                    "));\r\n                    });\r\n\r\n                    request.append(\'IsPassed\', $(\'#" +
                    "result-type\').val() === \'true\');\r\n\r\n                    $.ajax({\r\n                        " +
                    "url: \'");
            // URL of the BulkPost action on the ProfileResult controller, written straight into
            // the script string.
            __output.Write(this.Url.Action("BulkPost", "ProfileResult"));
            // contentType and processData are false so jQuery sends the FormData as is and the
            // browser sets the multipart boundary, and global false keeps page-wide ajax handlers
            // from firing. On success the selection is cleared before the reload, the buttons are
            // unlocked and the dialog closes. On failure the buttons are unlocked, the dialog
            // stays open and the response text is shown as the error.
            __output.Write(@"',
                        data: request,
                        type: 'POST',
                        contentType: false,
                        processData: false,
                        global: false,
                        success: function() {
                            $('#search-results').data('viewModel').clearSelected();
                            $('#search-results').data('viewModel').reload();
                            $(btnSave).removeClass('calvanex-button-disabled');
                            $(btnSave).removeClass('calvanex-button-hover');
                            $(btnSave).attr(""disabled"", false);
                            $(btnClose).removeClass('calvanex-button-disabled');
                            $(btnClose).attr(""disabled"", false);
                            $(titleBarCloseButton).show();
                            $('#profiles-finish-dialog').olimpdialog('close');
                            $.Calvanex.showSuccess('");
            __output.Write(Calvanex.I18N.Calvanex.Monitoring.ProfilesFinished);
            __output.Write(@"');
                        }
                    }).fail(function (r) {
                        $(btnSave).removeClass('calvanex-button-disabled');
                        $(btnSave).removeClass('calvanex-button-hover');
                        $(btnSave).attr(""disabled"", false);
                        $(btnClose).removeClass('calvanex-button-disabled');
                        $(btnClose).attr(""disabled"", false);
                        $(titleBarCloseButton).show();
                        $.Calvanex.showError(r.responseText);
                    });
                },
                '");
            __output.Write(Calvanex.I18N.PlatformShared.Cancel);
            // finishProfiles tests model.items for emptiness but Save reads model.selectedObj, so
            // callers must pass a model that has both. Copying the hidden field into the text box
            // keeps the shown date in step with the datepicker's alt value when the dialog is
            // reopened.
            __output.Write(@"': function () {
                    $(this).olimpdialog('close');
                }
            }
        });

        window.finishProfiles = function (model) {
            if (model.items.length > 0) {
                modelToSend = model;
                $('#profiles-finish-datetime-input').val($(""#ProfilesFinishDateTime"").val());
                datetimeProfilesErrorHide();
                $('#profiles-finish-dialog').olimpdialog(""open"");
            } else {
                $.Calvanex.showWarning('");
            __output.Write(Calvanex.I18N.Calvanex.Monitoring.NoProfilesSelected);
            __output.Write(@"');
            }
        };
    });
</script>

<div id=""profiles-finish-dialog"" style=""display: none"">
    <table style=""width: 100%;"">
        <tr>
            <th class=""normal-text left-text form-table-th"">");
            __output.Write(Calvanex.I18N.Calvanex.Monitoring.FinishTime);
            __output.Write(@"</th>
            <td class=""form-table-td"">
                <div id=""profiles-finish-datetime-input-error"" class=""calvanex-validation-error"" hidden=""true"">
                    ");
            __output.Write(Calvanex.I18N.Calvanex.Monitoring.FinishTimeAlert);
            // The text box and the hidden ProfilesFinishDateTime input are linked only through the
            // script: the datepicker writes the hidden field, while typing in the text box drives
            // the datepicker.
            __output.Write(@"
                </div>
                <input id=""profiles-finish-datetime-input"" type=""text"" style=""width: 187px;"" />
                    
                <input id=""ProfilesFinishDateTime"" hidden=""true"" />
                <div id=""profiles-finish-datetime""></div>
            </td>
        </tr>
        <tr>
            <th class=""normal-text left-text form-table-th top-gray-line"">");
            __output.Write(System.Web.Mvc.Html.LabelExtensions.LabelFor(this.Html, ((System.Linq.Expressions.Expression<System.Func<Calvanex.Monitoring.ViewModels.BulkMonitoringFinishProfilesViewModel, System.Web.HttpPostedFileBase>>)(m => m.Protocol))));
            __output.Write("</th>\r\n            <td class=\"form-table-td top-gray-line\">\r\n                <div s" +
                    "tyle=\"display: flex;\">\r\n                    ");
            // The Protocol text box is given type "file" through its attributes, so the browser
            // shows a file picker limited by the accept list. The change handler on
            // '#protocol-file' and the clear button pass the '#file-is-empty-mass-edit' notice to
            // isFileEmpty and clearInput.
            __output.Write(System.Web.Mvc.Html.InputExtensions.TextBoxFor(this.Html, ((System.Linq.Expressions.Expression<System.Func<Calvanex.Monitoring.ViewModels.BulkMonitoringFinishProfilesViewModel, System.Web.HttpPostedFileBase>>)(m => m.Protocol)), ((object)(new
            {
                id = "protocol-file",
                type = "file",
                style = "width: 100%;",
                accept = ".doc,.docx,.xls,.xlsx,.pdf,.gif,.jpg,.jpeg,.png,.txt",
            }))));
            __output.Write(@"
                    <div  id=""clear-file-mass-edit"" class=""cross-vector-clear-icon clear-input-button""></div>
                </div>
                <div id=""file-is-empty-mass-edit"" style=""color: #cc3333; font-size:13px; display: none;"">");
            __output.Write(Calvanex.I18N.Calvanex.Monitoring.EmptyFileWontBeLoaded);
            __output.Write(@"</div>
            </td>
            <td>
            </td>
        </tr>
        <tr>
            <th class=""normal-text left-text form-table-th top-gray-line"">");
            __output.Write(System.Web.Mvc.Html.LabelExtensions.LabelFor(this.Html, ((System.Linq.Expressions.Expression<System.Func<Calvanex.Monitoring.ViewModels.BulkMonitoringFinishProfilesViewModel, string>>)(m => m.ProtocolNumber))));
            __output.Write("</th>\r\n            <td class=\"form-table-td top-gray-line\">\r\n                " +
                    "");
            __output.Write(System.Web.Mvc.Html.InputExtensions.TextBoxFor(this.Html, ((System.Linq.Expressions.Expression<System.Func<Calvanex.Monitoring.ViewModels.BulkMonitoringFinishProfilesViewModel, string>>)(m => m.ProtocolNumber)), ((object)(new
            {
                id = "protocol-number",
                style = "width: 100%;",
            }))));
            __output.Write("\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <th class=\"normal-text" +
                    " left-text form-table-th top-gray-line\">");
            __output.Write(Calvanex.I18N.Calvanex.Report.Result);
            __output.Write("</th>\r\n            <td class=\"form-table-td top-gray-line\">\r\n                " +
                    "");
            // The options come from Model.ResultTypes, and the id 'result-type' is what Save
            // reads, so an option meant as a pass must have the value 'true'.
            __output.Write(System.Web.Mvc.Html.SelectExtensions.DropDownListFor(this.Html, ((System.Linq.Expressions.Expression<System.Func<Calvanex.Monitoring.ViewModels.BulkMonitoringFinishProfilesViewModel, System.Collections.Generic.IEnumerable<System.Web.Mvc.SelectListItem>>>)(m => m.ResultTypes)), this.Model.ResultTypes, ((object)(new
            {
                id = "result-type",
            }))));
            __output.Write("\r\n            </td>\r\n        </tr>\r\n    </table>\r\n</div>");
        }
        
        /// <summary>
        /// Replaces normal child rendering with __RenderTree, so the whole output comes from the
        /// writes above.
        /// </summary>
        private void __BuildControlTree(EmployeeProfilesFinishUserControl __ctrl) {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderTree));
        }
        
        /// <summary>
        /// Base initialization runs first, then the string resource pointer is registered, then the
        /// render delegate is attached so the control renders through __RenderTree.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            SetStringResourcePointer(EmployeeProfilesFinishUserControl.__stringResource, 0);
            this.__BuildControlTree(this);
        }
    }
}
