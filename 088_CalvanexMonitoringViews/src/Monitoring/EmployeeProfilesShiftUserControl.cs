/*
 * Renders the shift-date dialog for the monitoring view. Page script calls
 * window.shiftProfileNextDate or window.shiftProfileNextDateAsUnscheduled with a grid model, which
 * turn the checked ids into an "objects=" query string in a hidden field and open the dialog. Save
 * posts the chosen date together with that string to the MonitoringProfilesShift action and
 * reloads '#search-results' on success. A form supplies the hidden inputs and the validation
 * message, and rendering goes through __RenderTree, attached by FrameworkInitialize.
 */
namespace Calvanex.Monitoring.Views.Monitoring {
    
    
    public class EmployeeProfilesShiftUserControl : Calvanex.Core.Mvc.CalvanexViewUserControl<Calvanex.Monitoring.ViewModels.EmployeeProfileShiftViewModel> {
        
        private static bool __initialized;
        
        private static object __stringResource;
        
        /// <summary>
        /// Static, so the AutoHandlers value is shared by all instances of this control.
        /// </summary>
        private static int __autoHandlers;
        
        public EmployeeProfilesShiftUserControl() {
            this.AppRelativeVirtualPath = "~/Views/Monitoring/EmployeeProfilesShift.ascx";
            if ((EmployeeProfilesShiftUserControl.__initialized == false)) {
                EmployeeProfilesShiftUserControl.__initialized = true;
            }
        }
        
        /// <summary>
        /// AutoHandlers property helper.
        /// </summary>
        [System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                return EmployeeProfilesShiftUserControl.__autoHandlers;
            }
            set {
                EmployeeProfilesShiftUserControl.__autoHandlers = value;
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
            // Each checked id becomes a separate 'objects=<id>' pair joined by '&', so ids a and b
            // give "objects=a&objects=b". When no row is checked, a warning is shown and the
            // dialog is not opened.
            __output.Write("<script type=\"text/javascript\">\r\n    $(function () {\r\n        window.shiftP" +
                    "rofileNextDate = function (model) {\r\n            var checkedItems = model.model.ge" +
                    "tCheckedIds();\r\n            if (checkedItems.length > 0) {\r\n                var ids =" +
                    " $.map(checkedItems, function (r) { return \'objects=\' + r; });\r\n                $(" +
                    "\"#employee-with-profile-ids\").val(ids.join(\'&\'));\r\n                $(\'#profile-shi" +
                    "ft-dialog\').olimpdialog(\"open\");\r\n            } else {\r\n                $.Calvanex.show" +
                    "Warning(\'");
            __output.Write(Calvanex.I18N.Calvanex.Monitoring.NoProfilesChosen);
            // The unscheduled variant splits each id on '_', sets the segment at index 2 to the
            // value 1 and rejoins, so "a_b_c_d" is sent as "a_b_1_d". This expects ids with at
            // least three segments.
            __output.Write(@"');
            }
        };

        window.shiftProfileNextDateAsUnscheduled = function (model) {
            var examTypePositionInId = 2;   // Т.к. Id составной.
            var examType = 1;   // Незапланированная проверка.

            var checkedItems = model.model.getCheckedIds();
            if (checkedItems.length > 0) {
                var ids = $.map(checkedItems, function (r) {
                    var splitedId = r.split(""_"");
                    splitedId[examTypePositionInId] = examType;

                    var resultId = splitedId[0];
                    for (var i = 1; i < splitedId.length; i++)
                        resultId += ""_"" + splitedId[i];

                    return 'objects=' + resultId;
                });
                $(""#employee-with-profile-ids"").val(ids.join('&'));
                $('#profile-shift-dialog').olimpdialog(""open"");
            } else {
                $.Calvanex.showWarning('");
            __output.Write(Calvanex.I18N.Calvanex.Monitoring.NoProfilesChosen);
            // The inline datepicker writes its date into the hidden '#profile-shiftdate' field,
            // which Save reads. The mask allows two digits, two digits and a two- or four-digit
            // year. The dialog is modal, 267 pixels wide, and closed until one of the shift
            // functions opens it.
            __output.Write(@"');
            }
        };

        $(""#datepicker"").datepicker({ altField: ""#profile-shiftdate"", changeMonth: true, changeYear: true }).mask(""99.99.99?99"");

        setStartPositionForDateInputAfterFocus(""#datepicker"");

        $('#profile-shift-dialog').olimpdialog({
            autoOpen: false,
            draggable: false,
            resizable: false,
            modal: true,
            width: 267,
            title: '");
            __output.Write(Calvanex.I18N.Calvanex.Monitoring.ChooseShiftDate);
            __output.Write("\',\r\n            buttons: {\r\n                \'");
            __output.Write(Calvanex.I18N.PlatformShared.Save);
            // Buttons are locked as in the finish dialog, and they are unlocked when the post
            // succeeds or fails. The body is "ShiftDate=<date>&" followed by the prepared objects
            // pairs, so the repeated key binds to the objects collection.
            __output.Write(@"': function () {
                    var dialog = $('#profile-shift-dialog').data('ui-olimpdialog');
                    var titleBarCloseButton = dialog.uiDialogTitlebar.children()[1];
                    var btnSave = dialog.uiDialogButtonPane.children()[0];
                    var btnClose = dialog.uiDialogButtonPane.children()[1];
                    $(btnSave).addClass('calvanex-button-disabled');
                    $(btnSave).attr(""disabled"", true);
                    $(btnClose).addClass('calvanex-button-disabled');
                    $(btnClose).attr(""disabled"", true);
                    $(titleBarCloseButton).hide();
                    $.post('");
            __output.Write(this.Url.Action("MonitoringProfilesShift"));
            __output.Write(@"',
                        ""ShiftDate="" + $(""#profile-shiftdate"").val() + ""&"" + $(""#employee-with-profile-ids"").val(), function () {
                            $(btnSave).removeClass('calvanex-button-disabled');
                            $(btnSave).removeClass('calvanex-button-hover');
                            $(btnSave).attr(""disabled"", false);
                            $(btnClose).removeClass('calvanex-button-disabled');
                            $(btnClose).attr(""disabled"", false);
                            $(titleBarCloseButton).show();
                            $('#search-results').data('viewModel').reload();
                            $('#profile-shift-dialog').olimpdialog('close');
                            $.Calvanex.showSuccess('");
            __output.Write(Calvanex.I18N.Calvanex.Monitoring.DataChanged);
            // On failure only the buttons are unlocked: no message is shown, and the dialog stays
            // open with its date and ids so Save can be pressed again.
            __output.Write(@"');
                        }).fail(function () {
                            $(btnSave).removeClass('calvanex-button-disabled');
                            $(btnSave).attr(""disabled"", false);
                            $(btnClose).removeClass('calvanex-button-disabled');
                            $(btnClose).attr(""disabled"", false);
                            $(titleBarCloseButton).show();
                        });
                },
                '");
            __output.Write(Calvanex.I18N.PlatformShared.Cancel);
            __output.Write("\': function () { $(this).olimpdialog(\'close\'); }\r\n            }\r\n        });\r\n" +
                    "    })\r\n</script>\r\n");
            // Client validation is switched on before the form is written, so the helpers below
            // emit client validation data for the ShiftDate field and its message.
            this.Html.EnableClientValidation();
            __output.Write("<div id=\"profile-shift-dialog\" style=\"display: none\">\r\n    <center>\r\n        ");
            // The form targets MonitoringProfilesShift on the Monitoring controller, but the
            // dialog buttons post through $.post and never submit it. Disposing the using block
            // writes the closing form tag.
            using (System.Web.Mvc.Html.FormExtensions.BeginForm(this.Html, "MonitoringProfilesShift", "Monitoring", System.Web.Mvc.FormMethod.Post, ((object)(new
            {
                autocomplete = "off",
            })))) {
                // The hidden field bound to objects gets the id the shift functions write to, and
                // its value is the whole prepared query string rather than a single id.
                __output.Write(System.Web.Mvc.Html.InputExtensions.HiddenFor(this.Html, ((System.Linq.Expressions.Expression<System.Func<Calvanex.Monitoring.ViewModels.EmployeeProfileShiftViewModel, System.Collections.Generic.ICollection<string>>>)(m => m.objects)), ((object)(new
                {
                    id = "employee-with-profile-ids",
                }))));
                __output.Write("\r\n            <div class=\"calvanex-validation-error\">");
                __output.Write(System.Web.Mvc.Html.ValidationExtensions.ValidationMessageFor(this.Html, ((System.Linq.Expressions.Expression<System.Func<Calvanex.Monitoring.ViewModels.EmployeeProfileShiftViewModel, System.DateTime>>)(m => m.ShiftDate))));
                __output.Write("</div>\r\n            <div id=\"datepicker\"></div>\r\n            ");
                // The ShiftDate hidden field is the datepicker's alt field, so its value is the
                // text the datepicker writes in its date format.
                __output.Write(System.Web.Mvc.Html.InputExtensions.HiddenFor(this.Html, ((System.Linq.Expressions.Expression<System.Func<Calvanex.Monitoring.ViewModels.EmployeeProfileShiftViewModel, System.DateTime>>)(m => m.ShiftDate)), ((object)(new
                {
                    id = "profile-shiftdate",
                }))));
                __output.Write("\r\n        ");
            }
            __output.Write("</center>\r\n</div>");
        }
        
        /// <summary>
        /// Makes __RenderTree the render method, so the writes above are the whole output.
        /// </summary>
        private void __BuildControlTree(EmployeeProfilesShiftUserControl __ctrl) {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderTree));
        }
        
        /// <summary>
        /// Base initialization runs before the string resource pointer is set and the render
        /// delegate is attached.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            SetStringResourcePointer(EmployeeProfilesShiftUserControl.__stringResource, 0);
            this.__BuildControlTree(this);
        }
    }
}
