/*
 * Renders the terminal edit form as HTML written straight to the output, followed by a client
 * script and a style block. Render opens an MVC form that posts to Edit on ManageTerminal, fills
 * it through RenderForm, then writes RenderScript and the styles after the form closes. The fields
 * carry Knockout data-bind attributes, and the script reads the view model bound to #edit-dialog
 * to show rows by terminal type, generate PINs through GeneratePin, and draw QR codes from Splash
 * GetQrCode. The script binds its jQuery handlers as soon as it runs rather than on document
 * ready, so the form markup must be written before it.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Calvanex.UI;
using Calvanex.Briefing.Domain.Entities;
using Calvanex.Core.Mvc;
using Calvanex.ServerManagement.ViewModels;
using Calvanex.Briefing.Domain.NotPersisted;
using ManageTerminalResources = Calvanex.ServerManagement.I18N.ManageTerminal;

namespace Calvanex.ServerManagement.Views.ManageTerminal
{
    /// <summary>
    /// View user control typed to ManageTerminalEditViewModel; all of its output comes from Render
    /// and the two private writers below it.
    /// </summary>
    public class EditUserControl : CalvanexViewUserControl<ManageTerminalEditViewModel>
    {
        /// <summary>
        /// Layout for the PIN and print tables, radio spacing, the compact button class btn-local
        /// and centering of the QR code inside #print-dialog; Render emits it last, after the
        /// script.
        /// </summary>
        private const string Styles = @"<style>
    #pin-edit-table, 
    #print-table {
        width: 100%;
    }

    #pin-edit-table td,
    #print-table td {
        padding-top: 0px
    }

    #print-table td {
        border: none;
    }    
    
    #print-table td input {
        margin-left: 2px;
    }

    td.pin-value-td {
        width: 20%;
    }

    td.pin-btn-td,
    td.print-btn-td {
        width: 80%;
    }

    div.radio {
        text-align: left;
        padding-top: 6px;
        vertical-align: top;
    }
    div.radio:not(:last-child) {
        padding-bottom: 6px;
    }
    div.radio:first-child {
        padding-top: 0px;
    }

    .unselectable {
        -webkit-user-select: none;  /* Chrome all / Safari all */
        -moz-user-select: none;     /* Firefox all */
        -ms-user-select: none;      /* IE 10+ */
        user-select: none;          /* Likely future */
    }

    .cell-vertical-middle {
        vertical-align: middle!important;
    }

    .btn-local {
        color: #fff;
        background-color: #0A67B7;
        border-radius: 3px;
        padding: 4px 8px !important;
        margin-right: 5px;
        cursor: pointer;
        font-size: 11px !important;
        border-color: #0A67B7;
        border-style: none;
        font-stretch: normal;
        font-weight: normal;
        line-height: normal !important;
    }

    #print-dialog .qrcode {
        display: flex;
        justify-content: center;
        align-items: center;
    }

</style>";

        /// <summary>
        /// Fixes the control's virtual path to the Edit.ascx view location, since the class renders
        /// itself instead of being parsed from markup.
        /// </summary>
        public EditUserControl()
        {
            AppRelativeVirtualPath = "~/Views/ManageTerminal/Edit.ascx";
        }

        /// <summary>
        /// The sequence is form first, then script, then styles; moving the script above the form
        /// would leave its selectors matching nothing when it runs.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            // Client validation is switched on before the form opens so the ValidationMessageFor
            // helpers inside it emit client-side rules.
            Html.EnableClientValidation();
            // Disposing the form writes its closing tag, so the script and styles end up outside
            // the form element.
            using (Html.BeginForm("Edit", "ManageTerminal"))
            {
                RenderForm(writer);
            }
            RenderScript(writer);
            writer.Write(Styles);
        }

        /// <summary>
        /// Writes a two-column form table, one row per model property, with literal HTML between
        /// helper calls; Knockout visibility bindings on the rows depend on TerminalType and
        /// IsRemote.
        /// </summary>
        private void RenderForm(HtmlTextWriter writer)
        {
            // The hidden Id carries the terminal identity back on post and into the Knockout
            // model's Id.
            writer.Write(Html.HiddenFor(m => m.Id, new Dictionary<string, object> { { "data-bind", "value: Id" } }));
            writer.Write("\n\n    <table class=\"form-table\">\n        <tr>\n            <th>");
            writer.Write(Html.LabelFor(m => m.Name));
            writer.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
            writer.Write(Html.ValidationMessageFor(m => m.Name));
            writer.Write("</div>\n                ");
            writer.Write(Html.TextBoxFor(m => m.Name, new Dictionary<string, object> { { "data-bind", "value: Name" } }));
            writer.Write("\n            </td>\n        </tr>\n        <tr>\n            <th style=\"vertical-align: middle;\">");
            writer.Write(Html.LabelFor(m => m.Terminal.Subdivisions));
            writer.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
            writer.Write(Html.ValidationMessageFor(m => m.Terminal.Subdivisions));
            writer.Write("</div>\n                ");
            // The validation message is tied to Terminal.Subdivisions while the input edits
            // SubdivisionsList; the fixed id subdivisions-list gives scripts a stable hook.
            writer.Write(Html.TextBoxFor(m => m.SubdivisionsList, new Dictionary<string, object>
            {
                { "id", "subdivisions-list" },
                { "data-bind", "value: SubdivisionsList" }
            }));
            writer.Write("\n            </td>\n        </tr>\n        <tr>\n            <th rowspan=\"2\" style=\"vertical-align: middle;\">");
            writer.Write(Html.LabelFor(m => m.StartingPageMode));
            writer.Write("</th>\n            <td class=\"disable-border-bottom\">\n                <div>");
            // StartingPageMode uses the values 1 and 2 across two rows sharing one header cell
            // (rowspan 2); a model value of 2 checks the PreshiftBriefingPage radio.
            writer.Write(Html.RadioButtonFor(m => m.StartingPageMode, 1, new Dictionary<string, object>
            {
                { "id", "PageMode_MainPage" },
                { "data-bind", "checked: StartingPageMode" },
                { "style", "width: auto" }
            }));
            writer.Write("<span>");
            writer.Write(ManageTerminalResources.MainPage);
            writer.Write("</span></div>\n            </td>\n        </tr>\n        <tr>\n            <td>\n                <div>");
            writer.Write(Html.RadioButtonFor(m => m.StartingPageMode, 2, new Dictionary<string, object>
            {
                { "id", "PageMode_PreshiftBriefingPage" },
                { "data-bind", "checked: StartingPageMode" },
                { "style", "width: auto" }
            }));
            writer.Write("<span>");
            writer.Write(ManageTerminalResources.PreshiftBriefingPage);
            writer.Write("</span></div>\n            </td>\n        </tr>\n        <tr>\n            <th>");
            writer.Write(Html.LabelFor(m => m.DisallowExit));
            writer.Write("</th>\n            <td>\n                ");
            // With a Knockout checked binding the checkbox updates DisallowExit on the client
            // model as soon as it is toggled.
            writer.Write(Html.CheckBoxFor(m => m.DisallowExit, new Dictionary<string, object>
            {
                { "data-bind", "checked: DisallowExit" },
                { "style", "width: auto" }
            }));
            writer.Write("\n            </td>\n        </tr>\n        <tr>\n            <th>");
            writer.Write(Html.LabelFor(m => m.AllowLoginFromMobile));
            writer.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
            writer.Write(Html.ValidationMessageFor(m => m.AllowLoginFromMobile));
            writer.Write("</div>\n                 <table id=\"print-table\">\n                    <tr>\n                        <td>\n                            ");
            // The explicit id AllowLoginFromMobile is what the script's #AllowLoginFromMobile
            // selector relies on; the Show button next to it is visible only while this box is
            // checked and Pin is non-empty, because Knockout treats an empty string as false.
            writer.Write(Html.CheckBoxFor(m => m.AllowLoginFromMobile, new Dictionary<string, object>
            {
                { "id", "AllowLoginFromMobile" },
                { "data-bind", "checked: AllowLoginFromMobile" },
                { "style", "width: auto" }
            }));
            writer.Write("\n                        </td>\n                        <td class=\"print-btn-td\">\n                            <button type=\"button\" id=\"print-qr\" class=\"btn-local\" data-bind=\"visible: AllowLoginFromMobile() && Pin()\">");
            writer.Write(ManageTerminalResources.Show);
            writer.Write("</button>\n                        </td>\n                    </tr>\n                </table>\n            </td>\n        </tr>\n        <tr>\n            <th style=\"vertical-align: middle;\">");
            writer.Write(Html.LabelFor(m => m.TerminalType));
            writer.Write("</th>\n            <td>\n                ");
            // TerminalType drives the rows below: 0 shows ServicePort, the advanced-settings
            // toggle, BindingKey and ClientHostInfo, while 1 shows only the PIN row. The ==
            // comparisons also match string values such as the '1' the script sets.
            writer.Write(Html.RadioButtonListFor(m => m.TerminalType, new Dictionary<string, object>
            {
                { "data-bind", "checked: TerminalType" },
                { "style", "width: auto" }
            }));
            writer.Write("\n            </td>\n        </tr>\n        <tr data-bind=\"visible: TerminalType() == 0\">\n            <th>");
            writer.Write(Html.LabelFor(m => m.ServicePort));
            writer.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
            writer.Write(Html.ValidationMessageFor(m => m.ServicePort));
            writer.Write("</div>\n                ");
            writer.Write(Html.TextBoxFor(m => m.ServicePort, new Dictionary<string, object> { { "data-bind", "value: ServicePort" } }));
            writer.Write("\n            </td>\n        </tr>\n        <tr data-bind=\"css: { last: !IsRemote() }, visible: TerminalType() == 0\">\n            <th class=\"disable-border-bottom\">\n                <label for=\"IsRemote\">\n                    <span id=\"briefing-arrow\" class=\"icon icon-arrow-down action\"></span> Дополнительные настройки\n                </label>\n            </th>\n            <td class=\"disable-border-bottom\">\n                ");
            // The IsRemote checkbox is hidden, so the label with for IsRemote above it works as a
            // clickable header: each click flips IsRemote, which reveals the BindingKey and
            // ClientHostInfo rows and drops the css class last from the header row.
            writer.Write(Html.CheckBoxFor(m => m.IsRemote, new Dictionary<string, object>
            {
                { "data-bind", "checked: IsRemote" },
                { "style", "display: none" }
            }));
            writer.Write("\n            </td>\n        </tr>\n        <tr class=\"last\" data-bind=\"visible: IsRemote() && TerminalType() == 0\">\n            <th class=\"under-arrow-padding\">");
            writer.Write(Html.LabelFor(m => m.BindingKey));
            writer.Write("</th>\n            <td class=\"under-arrow-padding\">\n                <div class=\"calvanex-validation-error\">");
            writer.Write(Html.ValidationMessageFor(m => m.BindingKey));
            writer.Write("</div>\n                ");
            writer.Write(Html.TextBoxFor(m => m.BindingKey, new Dictionary<string, object> { { "data-bind", "value: BindingKey" } }));
            writer.Write("\n            </td>\n        </tr>\n        <tr class=\"last\" data-bind=\"visible: IsRemote() && TerminalType() == 0\">\n            <th class=\"under-arrow-padding\">");
            writer.Write(Html.LabelFor(m => m.ClientHostInfo));
            writer.Write("</th>\n            <td class=\"under-arrow-padding\">\n                <div class=\"calvanex-validation-error\">");
            writer.Write(Html.ValidationMessageFor(m => m.ClientHostInfo));
            writer.Write("</div>\n                ");
            writer.Write(Html.TextBoxFor(m => m.ClientHostInfo, new Dictionary<string, object> { { "data-bind", "value: ClientHostInfo" } }));
            writer.Write("\n            </td>\n        </tr>\n        <tr class=\"last\" data-bind=\"visible: TerminalType() == 1\">\n            <th class=\"cell-vertical-middle\">");
            writer.Write(Html.LabelFor(m => m.Pin));
            writer.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
            writer.Write(Html.ValidationMessageFor(m => m.Pin));
            writer.Write("</div>\n                <table id=\"pin-edit-table\">\n                    <tr>\n                        <td class=\"pin-value-td cell-vertical-middle\">\n                            <div  data-bind=\"text: Pin\"></div>\n                            ");
            // Pin is displayed through the text binding and submitted through this hidden input;
            // its required attribute is present only while TerminalType is 1, because Knockout's
            // attr binding removes an attribute whose value is false.
            writer.Write(Html.HiddenFor(m => m.Pin, new Dictionary<string, object> { { "data-bind", "value: Pin, attr: {required: TerminalType() == 1}" } }));
            // The generate button is type button, so clicking it never submits the form; the
            // script handles it instead.
            writer.Write("\n                        </td>\n                        <td class=\"pin-btn-td\">\n                            <button type=\"button\" id=\"pin-gen\" class=\"btn-local\">Сгенерировать</button>\n                        </td>\n                    </tr>\n                </table>\n            </td>\n        </tr>\n    </table>\n");
        }

        /// <summary>
        /// Emits an inline script whose URLs and messages are resolved on the server and spliced
        /// into the JavaScript text at render time.
        /// </summary>
        private void RenderScript(HtmlTextWriter writer)
        {
            writer.Write(@"<script>
    var generatePin = function () {
        $.post(""");
            // The GeneratePin route is written into the $.post call; the request sends no data and
            // the response becomes the new value of vm.Pin.
            writer.Write(Url.Action("GeneratePin", "ManageTerminal"));
            // setRadioButtonByAllowLoginFromMobile forces TerminalType to '1' and disables the
            // unchecked radios while mobile login is on, and re-enables every radio when it is
            // off. Choosing type 1, or toggling mobile login in either direction, requests a PIN
            // only when #Pin is empty, so an existing PIN is never replaced without the generate
            // button.
            writer.Write(@""", function (data) {
            var vm = ko.dataFor($(""#edit-dialog"")[0])
            vm.Pin(data);
        }); 
    }

    var setRadioButtonByAllowLoginFromMobile = function () {
        var modal = ko.dataFor($('#edit-dialog')[0]);

        if ($(""#AllowLoginFromMobile"")[0].checked == true) {
            modal.TerminalType('1');
            $(""input[name='TerminalType']:not(:checked)"").prop(""disabled"", true);
        } else {
            $(""input[name='TerminalType']"").prop(""disabled"", false);
        }
    }

    $(""input[name='BindingKey']"").on('input', function () {
        $(""span[data-valmsg-for='BindingKey']"").text('');
    });

    $(""input[name='ClientHostInfo']"").on('input', function () {
        $(""span[data-valmsg-for='ClientHostInfo']"").text('');
    });

    $(""input[name='TerminalType']"").on('change', function () {
        if ($(this).val() == 1 && $(""#Pin"").val() == """")
            generatePin();
    });

    $(""#AllowLoginFromMobile"").on('change', function () {
        setRadioButtonByAllowLoginFromMobile();
        if ($(""#Pin"").val() == """")
            generatePin();
    });

    $(""input[name='IsRemote']"").on('change', function () {
        if (!$('#IsRemote').prop('checked')) 
            $('#briefing-arrow').removeClass('icon-arrow-up').addClass('icon-arrow-down');
        else
            $('#briefing-arrow').removeClass('icon-arrow-down').addClass('icon-arrow-up');
    });


    $(""#pin-gen"").click(function (e) {
        e.preventDefault();
        generatePin();
    });

    var printLink = """);
            // printLink is built with Model.Pin as it stood when the page was rendered, so it does
            // not follow a PIN generated later on the client.
            writer.Write(Url.Action("GetQrCode", "Splash", new { area = string.Empty, pinCode = Model.Pin }));
            // The Show handler reads the current #Pin and #Name values. If the name is empty, it
            // turns the Name validation span into an error and stops before any request is made.
            writer.Write(@""";
    $('#print-link').attr('href', printLink);

    $(""#print-qr"").click(function (e) {
        e.preventDefault();

        var pin = $('#Pin').val();
        var terminalName = $('#Name').val();

        if (terminalName == '') {
            $(""span[data-valmsg-for='Name']"")
                .removeClass('field-validation-valid')
                .addClass('field-validation-error')
                .text('");
            // The localized RequiredName text is written verbatim into the single-quoted
            // JavaScript string, so the message shown is the server's resource text.
            writer.Write(ManageTerminalResources.RequiredName);
            writer.Write(@"');

            return;
        }

        $.post('");
            // Posts the current PIN as pinCode. On result.success it empties both QR containers
            // first, so repeated clicks do not stack codes, then draws result.data twice: 250 px
            // in dark blue for the dialog and 600 px in black for the print page, both at
            // error-correction level H.
            writer.Write(Url.Action("GetQrCode", "Splash", new { area = string.Empty }));
            writer.Write(@"', { pinCode: pin }, function (result) {
            if (result.success) { 
                var dialogQrCode = $(""#print-dialog .qrcode"")[0];
                var printQrCode = $(""#print-page .qrcode"")[0];

                $(dialogQrCode).html('');
                $(printQrCode).html('');

                new QRCode(dialogQrCode, {
                    text: result.data,
                    width: 250,
                    height: 250,
                    colorDark: ""#0966b9"",
                    colorLight: ""#ffffff"",
                    correctLevel: QRCode.CorrectLevel.H
                });

                new QRCode(printQrCode, {
                    text: result.data,
                    width: 600,
                    height: 600,
                    colorDark: ""#000000"",
                    colorLight: ""#ffffff"",
                    correctLevel: QRCode.CorrectLevel.H
                });

                if (terminalName) {
                    $(""#print-terminal-name"").text('");
            // The print heading becomes the Terminal resource text, a space and the name; for a
            // name of Gate 3 it reads that text followed by " Gate 3". The dialog opens only after
            // both codes are drawn.
            writer.Write(ManageTerminalResources.Terminal);
            writer.Write(@"' + ' ' + terminalName);
                } else {
                    $(""#print-terminal-name"").html('');
                }

                $(""#print-dialog"").olimpdialog('open');
            }
        });
    });


</script>
");
        }
    }
}
