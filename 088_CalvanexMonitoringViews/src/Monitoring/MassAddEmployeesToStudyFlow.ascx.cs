/*
 * Renders a modal dialog for adding the employees a user picked to one study flow, as inline
 * markup plus script, with action URLs, localized text and the model's data URL written in. The
 * script's global MassAddEmployeesToStudyFlow function is the entry point. It fetches rows for the
 * chosen ids and builds a checkbox table, stores the table's view model on #selected-employees,
 * then opens the dialog. Save reads that stored view model's selection together with the study
 * flow input. Close and dialog close both reset the input and the selection.
 */
using System;
using System.Web.Mvc.Html;
using System.Web.UI;
using Calvanex.Core.Mvc;
using Calvanex.Monitoring.ViewModels;

namespace Calvanex.Monitoring.Views.Monitoring
{
    /// <summary>
    /// Only Url and StudyFlowId of the model are read by this control.
    /// </summary>
    public class MassAddEmployeesToStudyFlowUserControl : CalvanexViewUserControl<MassAddEmployeesToStudyFlowModel>
    {
        /// <summary>
        /// The Write calls emit literal chunks and computed values in output order, so reordering
        /// or dropping one breaks the script's syntax.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write(@"<script type=""text/javascript"">
    $(function() {
        $('#mass-edit-studyflow-ids').combobox({
            autocompleteWithValue: true,
            selectAutofocus: false,
            source: function(request, response) {
                $.post('");
            // The combobox posts the typed text as filter to this action and hands the reply
            // unchanged to its response callback.
            writer.Write(Url.Action("LookupStudyFlows", "Monitoring"));
            writer.Write(@"', { filter: request.term }, response);
            }
        });

        $('#mass-edit-study-flow').olimpdialog({
            autoOpen: false,
            draggable: false,
            resizable: false,
            modal: true,
            width: 530,
            title: '");
            writer.Write(Calvanex.I18N.Calvanex.Monitoring.AddingStudyFlowsOfEmployees);
            writer.Write(@"',
            onClose: function() {
                $('#mass-edit-studyflow-ids').val('');
                $('#mass-edit-studyflow-ids').parent().find('.ui-autocomplete-input').val('');
                if ($(""#selected-employees"").data('viewModel')) {
                    $(""#selected-employees"").data('viewModel').clearSelected();
                }
            },
            buttons: {
                '");
            writer.Write(Calvanex.I18N.Calvanex.Monitoring.Save);
            // Save posts the study flow id and the checked employee ids. traditional: true makes
            // jQuery send the array as repeated keys, e.g. EmployeeIds=3&EmployeeIds=7, rather
            // than EmployeeIds[]. The dialog stays open afterwards. A status of "success" shows a
            // success message, any other status shows an error, and an empty reply shows nothing.
            writer.Write(@"': function(c) {
                    var employeeIds = $(""#selected-employees"").data('viewModel').selectedIds();
                    var studyFlowId = $('#mass-edit-studyflow-ids').val();
                    var data = { StudyFlowId: studyFlowId, EmployeeIds: employeeIds };
                    $.ajax({
                        type: 'POST',
                        url: '");
            writer.Write(Url.Action("MassAddStudyFlowsOfEmployees", "Monitoring"));
            writer.Write(@"',
                        traditional: true,
                        data: data,
                        success: function(response) {
                            if (response) {
                                if (response.status === ""success"") {
                                    $.Calvanex.showSuccess(response.message);
                                } else {
                                    $.Calvanex.showError(response.message);
                                }
                            }
                        }
                    });
                },
                '");
            writer.Write(Calvanex.I18N.Calvanex.Monitoring.Close);
            // Close repeats the onClose reset. It clears both the bound input and the autocomplete
            // input beside it, and clears the table selection only once a view model exists.
            writer.Write(@"': function() {
                    $('#mass-edit-studyflow-ids').val('');

                    $('#mass-edit-studyflow-ids').parent().find('.ui-autocomplete-input').val('');

                    if ($(""#selected-employees"").data('viewModel')) {
                        $(""#selected-employees"").data('viewModel').clearSelected();
                    }

                    $(this).olimpdialog('close');
                }
            }
        });
    });

    function LoadTableData(ids) {
        $.ajax({
            type: ""POST"",
            url: '");
            // Model.Url is the endpoint posted with the ids; its reply must carry a rows
            // collection.
            writer.Write(Model.Url);
            // $.map copies the rows into a plain array, and rowsCount takes response.rows.length.
            writer.Write(@"',
            data: { 'ids': ids },
            traditional: true,
            success: function (response) {
                var tableData = {
                    rows: $.map(response.rows, function (e) {
                        return e;
                    }),
                    rowsCount: response.rows.length
                };

                var table = $('#selected-employees');
                var viewModel = new Table(
                    [{ 'name': 'FullName', 'caption': '");
            writer.Write(Calvanex.I18N.Calvanex.Monitoring.FullName);
            // Checkboxes are what give selectedIds something to return, and manualLoad uses the
            // supplied rows, 10 per page. ko.cleanNode runs first because each opening rebinds the
            // same element, and Knockout refuses to bind a node twice. After load, the dialog is
            // re-centred because the table has changed its height.
            writer.Write(@"', 'enableSorting': 'true' }],
                    {
                        tableData: tableData,
                        manualLoad: true,
                        defaultSortColumn: 'FullName',
                        pagingDefaultSize: 10,
                        useCachedTableData: false,
                        rowHighlighting: true,
                        checkboxes: true,
                        useSeed: false,
                        alternativeView: false,
                        sortingFields: []
                    });

                ko.cleanNode(table[0]);

                table.data('viewModel', viewModel);

                ko.applyBindings(viewModel, table[0]);

                table.data('viewModel').load(function () {
                    $(""#mass-edit-study-flow"").parent("".calvanex-dialog"").position({ my: ""center center"", at: ""center center"", of: window });
                });
            }
        });

    }

    function MassAddEmployeesToStudyFlow(model) {
        $('#mass-edit-studyflow-ids').val('');

        if (model.selectedGroups) {
            var ids = Object.keys(model.selectedGroups)
            if (ids.length > 0) {
                LoadTableData(ids);
                $(""#mass-edit-study-flow"").olimpdialog('open');
                return;
            }
        }
        $.Calvanex.showWarning('");
            // The entry point clears the input, then takes the keys of selectedGroups as ids. For
            // example, {"12": …, "40": …} gives ["12","40"], which loads the table and opens the
            // dialog. A missing or empty object shows this warning instead.
            writer.Write(Calvanex.I18N.Calvanex.Employee.NoEmployeeSelected);
            writer.Write(@"');
    }
</script>
<div id=""mass-edit-study-flow"" style=""display: none"">
    <div class=""tabs-navigator"">
        <div class=""back-container d-none"">
            <div class=""back-div icon icon-back icon-back-align""></div>
        </div>
        <div class=""tab-container"">
            <div class=""tab main-tab"">
                <table class=""form-table"">
                    <tr class=""first"">
                        <th>");
            writer.Write(Html.LabelFor(m => m.StudyFlowId, Calvanex.I18N.Calvanex.Monitoring.Flow));
            writer.Write(@"</th>
                        <td>
                            <div>
                                ");
            // The id is overridden so the script's selectors find the box, while its name still
            // comes from StudyFlowId.
            writer.Write(Html.TextBoxFor(m => m.StudyFlowId, new { id = "mass-edit-studyflow-ids" }));
            writer.Write(@"
                            </div>
                        </td>
                    </tr>
                </table>
                <div class=""last"">
                    <div class=""table"" style=""padding-top: 10px;""
                        data-bind=""template: 'tableTemplate'""
                        id=""selected-employees"">
                    </div>
                </div>
            </div>
            <input id=""employee-with-profile-ids"" name=""EmployeeIds"" type=""hidden"" value="""" />
        </div>
    </div>
</div>");
        }
    }
}
