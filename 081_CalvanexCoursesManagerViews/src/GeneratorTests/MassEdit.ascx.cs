/*
 * Renders the mass-edit dialog for generator tests. It is a form with three numeric fields, driven
 * by an inline script through a Knockout view model. Callers open it with the global
 * window.massEdit(model), which resets the fields to 10, 5 and 1, fills in the selected count and
 * opens the dialog. Save checks each field in the browser, adds the selected ids and posts the
 * values as form pairs to the MassEdit action. On success it reloads the #tests-table view model
 * and closes the dialog. The script finds its inputs by the ids given to the text boxes below, so
 * those ids and the selectors must change together.
 */
using System.Collections.Generic;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.UI;
using Calvanex.CoursesManager.ViewModels;
using Calvanex.I18N;
using Calvanex.I18N.Domain;

namespace Calvanex.CoursesManager.Views.GeneratorTests
{
    /// <summary>
    /// The view model type supplies the labels, validation messages and initial text box values,
    /// but the posted values are read from the Knockout observables, not from the rendered boxes.
    /// </summary>
    public class MassEditUserControl : ViewUserControl<TestTemplateMassEditViewModel>
    {
        public MassEditUserControl()
        {
            // Sets the control's virtual path to its .ascx view.
            AppRelativeVirtualPath = "~/Views/GeneratorTests/MassEdit.ascx";
        }

        /// <summary>
        /// Writes the whole control in one pass, interleaving markup and script text with localized
        /// strings and helper output in document order, so each writer.Write must stay in sequence
        /// with the string pieces around it.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            // Client validation is switched on before the ValidationMessageFor and TextBoxFor
            // helpers below run, so their output is produced with it enabled.
            Html.EnableClientValidation();
            writer.Write(@"<script type=""text/javascript"">
    $(function () {
        var modelToSend;
        var $dialog = $('#mass-edit-dialog');
        var isReady = true;

        var viewModel = {
            selectedTestsCount: ko.observable(0),
            ticketsAmount: ko.observable(10),
            ticketSize: ko.observable(5),
            maxErrors: ko.observable(1),
            isTicketsDisabled: ko.observable(false),
            reset: function () {
                this.ticketsAmount(10);
                this.ticketSize(5);
                this.maxErrors(1);
                this.isTicketsDisabled(false);
            }
        }

        ko.applyBindings(viewModel, $('#mass-edit-dialog')[0]);

        window.massEdit = function (model) {
            if (model.items.length < 1) {
                $.Calvanex.showWarning('");
            // When model.items is empty, massEdit shows this localized warning and returns without
            // opening the dialog; the text lands inside a single-quoted JavaScript string.
            writer.Write(TestTemplate.NoSelectedElements);
            // After that guard, massEdit clears the old field errors and keeps the model in
            // modelToSend for Save. If every item returns true from GeneratedByTag(), the tickets
            // amount is forced to 1 and its box is disabled. Without selectedIds the count shows
            // '-'.
            writer.Write(@"');
                return;
            }

            viewModel.reset();
            clearValidError($('#TicketsAmountMassEdit'));
            clearValidError($('#QuestionsInTicketMassEdit'));
            clearValidError($('#AllowedMistakesCountMassEdit'));

            modelToSend = model;
            if (modelToSend.items.every(i => i.GeneratedByTag())) {
                viewModel.ticketsAmount(1);
                viewModel.isTicketsDisabled(true);
            }

            viewModel.selectedTestsCount(modelToSend.selectedIds ? modelToSend.selectedIds.length : '-');
            $('#mass-edit-dialog').olimpdialog('open');
        }

        $('#mass-edit-dialog').olimpdialog({
            autoOpen: false,
            title: '");
            // The olimpdialog widget is created closed (autoOpen false) and only massEdit opens
            // it, as a fixed, non-draggable modal 630 pixels wide.
            writer.Write(TestTemplate.MassEditTitle);
            writer.Write(@"',
            resizable: false,
            width: 630,
            modal: true,
            draggable: false,
            buttons: {
                '");
            // Button labels are the keys of the buttons object, so the localized Save and Cancel
            // texts both name the buttons and pick their handlers.
            writer.Write(PlatformShared.Save);
            // isReady blocks a second post while one is pending. A failed check sets it back to
            // true before returning, and the request sets it back when it succeeds or fails.
            writer.Write(@"': function () {
                    if (!isReady)
                        return;

                    isReady = false;

                    var data = [
                        { name: 'TicketsAmount', value: viewModel.ticketsAmount() },
                        { name: 'QuestionsInTicket', value: viewModel.ticketSize() },
                        { name: 'AllowedMistakesCount', value: viewModel.maxErrors() },
                    ];

                    var errors = {}

                    var settings = {
                        'TicketsAmount': {
                            inputElement: $('#TicketsAmountMassEdit'),
                            positionElement: $('#TicketsAmountMassEdit'),
                            fieldName: '");
            // Each settings entry shares its key with a data pair and with a server error key. It
            // gives the input used for error placement, the label that fills {0} in the number
            // message, and the range message.
            writer.Write(TestTemplate.TicketsAmount);
            writer.Write(@"',
                            rangeErrorMsg: '");
            writer.Write(TestTemplate.TiketAmountConstraint);
            writer.Write(@"',
                        },
                        'QuestionsInTicket': {
                            inputElement: $('#QuestionsInTicketMassEdit'),
                            positionElement: $('#QuestionsInTicketMassEdit'),
                            fieldName: '");
            writer.Write(TestTemplate.TicketSize);
            writer.Write(@"',
                            rangeErrorMsg: '");
            writer.Write(TestTemplate.TiketSizeConstraint);
            writer.Write(@"',
                        },
                        'AllowedMistakesCount': {
                            inputElement: $('#AllowedMistakesCountMassEdit'),
                            positionElement: $('#AllowedMistakesCountMassEdit'),
                            fieldName: '");
            writer.Write(TestTemplate.MaxErrors);
            writer.Write(@"',
                            rangeErrorMsg: '");
            writer.Write(TestTemplate.MaxErrorsConstraint);
            writer.Write(@"',
                        }
                    }

                    $.each(data, function (k, o) {
                        if (!o.value) {
                            errors[o.name] = '");
            // Each field is checked in order and stops at the first failing check. Any falsy value
            // gets the required message, so an empty box and a value of 0 both end here rather
            // than in the range check; 'abc' gets the number message and 1001 gets the range
            // message.
            writer.Write(PlatformShared.RequiredInvalid);
            writer.Write(@"';
                        }
                        else if (!isDigitsOnly(o.value)) {
                            errors[o.name] = '");
            writer.Write(PlatformShared.NumberInvalid);
            // The number message comes with &quot; entities, which become plain quotes, and {0} is
            // filled with the field label. The range is 1 to 1000 inclusive. In its message, {0}
            // is blanked, {1} becomes 1 and {2} becomes 1000. Ids are added only after the checks
            // pass, as one 'Ids' pair per id, so ids 3 and 7 post as Ids=3&Ids=7.
            writer.Write(@"'
                                .replace(/&quot;/g, '""')
                                .split('{0}').join(settings[o.name].fieldName);
                        }
                        else if (o.value < 1 || o.value > 1000) {
                            errors[o.name] = settings[o.name].rangeErrorMsg
                                .split('{0}').join('')
                                .split('{1}').join(1)
                                .split('{2}').join(1000);
                        }
                    })

                    if (Object.keys(errors).length > 0) {
                        $.each(errors, function (k, v) {
                            showErrorInSelectWindow(settings[k].inputElement, settings[k].positionElement, settings[k].event, v, '#mass-edit-dialog');
                        });
                        isReady = true;
                        return;
                    }

                    if (modelToSend.selectedIds && modelToSend.selectedIds.length)
                        modelToSend.selectedIds.forEach(function (id) { data.push({ name: 'Ids', value: id }) });

                    $.post('");
            // The reply is read as { successes, errors }. When successes is falsy, each errors key
            // must be one of the settings keys to find its input. When it is truthy, the grid
            // reloads, the dialog closes and a success notice shows. An empty reply only
            // re-enables Save.
            writer.Write(Url.Action("MassEdit", "GeneratorTests"));
            writer.Write(@"', $.param(data), function (response) {
                        isReady = true;

                        if (!response)
                            return;

                        if (!response.successes) {
                            $.each(response.errors, function (k, v) {
                                showErrorInSelectWindow(settings[k].inputElement, settings[k].positionElement, settings[k].event, v, '#mass-edit-dialog');
                            })
                        }
                        else {
                            var table = $('#tests-table').data('viewModel');
                            table.reload();
                            $('#mass-edit-dialog').olimpdialog('close');
                            $.Calvanex.showSuccess('");
            writer.Write(TestTemplate.DataChanged);
            writer.Write(@"');
                        }
                    }).fail(function () {
                        isReady = true;
                    });
                },
                '");
            // Cancel only closes the dialog, and the values stay until massEdit next calls
            // viewModel.reset().
            writer.Write(PlatformShared.Cancel);
            writer.Write(@"': function () {
                    $(this).olimpdialog('close');
                }
            }
        });
    })
</script>

<div id=""mass-edit-dialog"" class=""without-padding hide-elements"">
    <div class=""tabs-navigator"">
        <div class=""back-container d-none"">
            <div class=""back-div icon icon-back icon-back-align""></div>
        </div>
        <div class=""tab-container"">
            <div id=""main-tab"" class=""tab main-tab"">
                <table class=""form-table"">
                    <tr class=""first"">
                        <th>");
            // Shows the bound selectedTestsCount, which is the number of selectedIds or '-' when
            // massEdit received none.
            writer.Write(TestTemplate.SelectedCount);
            writer.Write(@":</th>
                        <td><span data-bind=""text: selectedTestsCount""></span></td>
                    </tr>
                    <tr>
                        <th>");
            writer.Write(Html.LabelFor(m => m.TicketsAmount));
            writer.Write(@"</th>
                        <td>
                            <div class=""validation-message"">");
            writer.Write(Html.ValidationMessageFor(m => m.TicketsAmount));
            writer.Write(@"</div>
                            ");
            // The script clears and places errors through the id TicketsAmountMassEdit. The
            // disable binding lets massEdit lock this box when every item's GeneratedByTag()
            // returns true.
            writer.Write(Html.TextBoxFor(m => m.TicketsAmount, new Dictionary<string, object>
            {
                { "data-bind", "value: ticketsAmount, disable: isTicketsDisabled" },
                { "id", "TicketsAmountMassEdit" }
            }));
            writer.Write(@"
                        </td>
                    </tr>
                    <tr>
                        <th>");
            writer.Write(Html.LabelFor(m => m.QuestionsInTicket));
            writer.Write(@"</th>
                        <td>
                            <div class=""validation-message"">");
            writer.Write(Html.ValidationMessageFor(m => m.QuestionsInTicket));
            writer.Write(@"</div>
                            ");
            // The value binding ties this box to ticketSize, which Save posts under the name
            // QuestionsInTicket.
            writer.Write(Html.TextBoxFor(m => m.QuestionsInTicket, new Dictionary<string, object>
            {
                { "data-bind", "value: ticketSize" },
                { "id", "QuestionsInTicketMassEdit" }
            }));
            writer.Write(@"
                        </td>
                    </tr>
                    <tr class=""last"">
                        <th>");
            writer.Write(Html.LabelFor(m => m.AllowedMistakesCount));
            writer.Write(@"</th>
                        <td>
                            <div class=""validation-message"">");
            writer.Write(Html.ValidationMessageFor(m => m.AllowedMistakesCount));
            writer.Write(@"</div>
                            ");
            // maxErrors is posted as AllowedMistakesCount, and the id AllowedMistakesCountMassEdit
            // must match the script's selectors.
            writer.Write(Html.TextBoxFor(m => m.AllowedMistakesCount, new Dictionary<string, object>
            {
                { "data-bind", "value: maxErrors" },
                { "id", "AllowedMistakesCountMassEdit" }
            }));
            writer.Write(@"
                        </td>
                    </tr>
                </table>
            </div>
        </div>
    </div>
</div>");
        }
    }
}
