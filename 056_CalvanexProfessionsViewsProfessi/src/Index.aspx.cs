/*
 * Renders the profession list page into two content placeholders of a master page. The first
 * placeholder only turns on client validation. The second writes the filter block, the edit dialog
 * with two briefing-selection tabs, the add-subdivisions dialog, the profession table and the page
 * script. The C# side interleaves fixed markup with localized strings, model values and helper
 * calls, so all behaviour after load lives in the emitted JavaScript. There, a Knockout filter
 * model mirrors the filter into the URL hash and feeds the table's requests, and edit-dialog
 * events pack the briefing selections into form fields before posting. Model.ListSeparator and
 * Model.BriefingsSeparator are written into the script, which joins and splits lists with them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.UI;
using System.Web.UI.WebControls;
using Calvanex.UI.Helpers;
using Calvanex.Professions.ViewModels;
using Calvanex.UI.LearningCenter.Helpers;

namespace Calvanex.Professions.Views.Profession
{
    /// <summary>
    /// View page typed on ProfessionEditViewModel; rendering reads SubdivisionId,
    /// SubdivisionSelList, ListSeparator and BriefingsSeparator from Model.
    /// </summary>
    public class IndexPage : Core.Mvc.CalvanexViewPage<ProfessionEditViewModel>
    {
        
        /// <summary>
        /// Builds the page's control tree: picks the master page, then registers one template per
        /// content placeholder, keyed by the placeholder ID in the master.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            
            // The master page has to be known before PreInit completes, and FrameworkInitialize
            // runs earlier than that, so assigning it here is in time.
            this.MasterPageFile = "/Views/Shared/Register.master";
            // Called before any content renders, so whatever culture it sets is already in effect
            // when the localized strings and CultureInfo.CurrentUICulture are read during
            // rendering.
            this.InitializeCulture();
            
            // Each builder only attaches a render delegate to the placeholder's container, so the
            // markup is produced when the master renders that placeholder, not at this point.
            this.AddContentTemplate("Calvanex_Register_Js", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControl__control2)));
            this.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
            this.AddContentTemplate("Calvanex_Register_Content", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControl__control3)));
        }
        
        /// <summary>
        /// Swaps the container's normal child rendering for __Render__control2, so the container's
        /// output is exactly what that method writes.
        /// </summary>
        private void __BuildControl__control2(System.Web.UI.Control __ctrl)
        {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control2));
        }
        
        private void __Render__control2(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer)
        {
__output.Write("\n\t");

    // Writes no markup; it sets the client validation flag on the current view context, which form
    // helpers consult when emitting validation attributes.
    Html.EnableClientValidation();

        }
        
        /// <summary>
        /// Same wiring as for the first placeholder, pointing the body placeholder at
        /// __Render__control3.
        /// </summary>
        private void __BuildControl__control3(System.Web.UI.Control __ctrl)
        {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control3));
        }
        
        /// <summary>
        /// Writes the whole page body in document order, so each helper call's output lands exactly
        /// between the literal chunks around it.
        /// </summary>
        private void __Render__control3(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer)
        {
// Filter inputs bind to filterData on the Knockout model created in the page script, which applies
// its bindings only inside #filter-block.
__output.Write("\n<div id=\"filter-block\">\n\t<h1>Фильтр (<a href=\"#\" class=\"link-button\" data-bind=\"text: toggleLinkText, click: toggleCollapse\"></a>)</h1>\t\n\t<div class=\"block\">\t\n\t\t<table class=\"form-table\" data-bind=\"visible: expanded\">\t\t\n\t\t\t<tr>\n\t\t\t\t<th>Наименование</th>\n\t\t\t\t<td>\n\t\t\t\t\t<input type=\"text\" data-bind=\"value: filterData.Name\" /> \n\t\t\t\t</td>\n\t\t\t</tr>\n            <tr>\n\t\t\t\t<th>Альтернативное наименование</th>\n\t\t\t\t<td>\n\t\t\t\t\t<input type=\"text\" data-bind=\"value: filterData.AlternativeName\" /> \n\t\t\t\t</td>\n\t\t\t</tr>\n            <tr>\n                <th>Подразделение</th>\n                <td>\n                    ");
 // The extra "multiple" attribute turns the drop-down into a multi-select, and the id is
 // overridden because the script finds the list by this exact spelling.
 __output.Write( Html.DropDownListFor(m => m.SubdivisionId, Model.SubdivisionSelList, new Dictionary<string, object>{ {"multiple", "true"}, {"id", "subdivison-filter-list"} }) );
__output.Write("\n                </td>\n            </tr>\n\t\t\t<tr class=\"last\">\n\t\t\t\t<td colspan=\"2\">\n\t\t\t\t\t<button type=\"button\" data-bind=\"click: submitFilterData\">Показать</button>\n\t\t\t\t\t<button type=\"button\" data-bind=\"click: resetFilterData\">Сбросить</button>\n\t\t\t\t</td>\n\t\t\t</tr>\n\t\t</table>\t\t\n\t</div>\n</div>\n<div class=\"header-block\">\n\t<h1>");
 __output.Write( Calvanex.Professions.I18N.Profession.Professions );
// Only the link is written here; its click handler is attached by the script at the end of the
// page.
__output.Write("</h1>\t\t\n    <a href=\"#\" id=\"download-professions-csv\">");
__output.Write( Calvanex.I18N.Briefing.UI.DownloadCSV );
__output.Write("</a>\n</div>\n\n<div id=\"edit-dialog\" class=\"without-padding\">\n    <div class=\"tabs-navigator\">\n        <div class=\"back-container hidden\">\n            <div class=\"back-div icon icon-back icon-back-align\"></div>\n        </div>\n        <div class=\"tab-container\">\n            <div id=\"main-tab\" class=\"tab main-tab\">\n                <div>\n                    ");
 // Fills the edit dialog's main tab with the output of the Edit action; the table's EditAction
 // opens this same #edit-dialog for a row.
 Html.RenderAction("Edit");
__output.Write("</div>\n            </div>\n            <div id=\"briefings-tree-tab\" class=\"tab not-main-tab\" style=\"display: none\">\n                <div class=\"tab-view\">\n                    <div class=\"tab-content\">\n                        <h1>");
__output.Write( Calvanex.Professions.I18N.Profession.SelectBriefings );
__output.Write("</h1>\n                        ");
 // The briefings tree has checkboxes, so several briefings can be chosen; beforeSubmit later reads
 // every selected item from its view.
 Html.VirtualScrolling(new ScrollingOptions() { Id = "scrolling-briefings", Search = true, Checkboxes = true, Height = 460, FixedHeight = false, Locale = CultureInfo.CurrentUICulture.Name });
__output.Write("</div>\n                    <div class=\"tab-footer\">\n                        <div class=\"tab-buttons\">\n                            <button type=\"button\" class=\"calvanex-button confirm-button\" role=\"button\" aria-disabled=\"false\">\n                                <span class=\"calvanex-button-text\">");
 __output.Write( Calvanex.Professions.I18N.Profession.Select );
__output.Write("</span>\n                            </button>\n                            <button type=\"button\" class=\"calvanex-button cancel-button\" role=\"button\" aria-disabled=\"false\">\n                                <span class=\"calvanex-button-text\">");
__output.Write( Calvanex.Professions.I18N.Profession.Cancel );
__output.Write("</span>\n                            </button>\n                        </div>\n                    </div>\n                </div>\n            </div>\n            <div id=\"preshift-briefing-tree-tab\" class=\"tab not-main-tab\" style=\"display: none\">\n                <div class=\"tab-view\">\n                    <div class=\"tab-content\">\n                        <h1>");
 __output.Write( Calvanex.Professions.I18N.Profession.SelectPreshiftBriefings );
__output.Write("</h1>\n                        ");
 // The pre-shift tree has no checkboxes, and the script keeps only the last selected item, so at
 // most one pre-shift briefing is submitted.
 Html.VirtualScrolling(new ScrollingOptions() { Id = "scrolling-preshift-briefing", Search = true, Checkboxes = false, Height = 460, FixedHeight = false, Locale = CultureInfo.CurrentUICulture.Name });
__output.Write("</div>\n                    <div class=\"tab-footer\">\n                        <div class=\"tab-buttons\">\n                            <button type=\"button\" class=\"calvanex-button confirm-button\" role=\"button\" aria-disabled=\"false\">\n                                <span class=\"calvanex-button-text\">");
 __output.Write( Calvanex.Professions.I18N.Profession.Select );
__output.Write("</span>\n                            </button>\n                            <button type=\"button\" class=\"calvanex-button cancel-button\" role=\"button\" aria-disabled=\"false\">\n                                <span class=\"calvanex-button-text\">");
 __output.Write( Calvanex.Professions.I18N.Profession.Cancel );
__output.Write("</span>\n                            </button>\n                        </div>\n                    </div>\n                </div>\n            </div>\n        </div>\n    </div>\n</div>\n\n<div id=\"add-subdivisions-dialog\">\t\n\t");
 // The partial goes into a dialog that the script creates with autoOpen false, so it stays hidden
 // until handleAddSubdivisions opens it.
 Html.RenderPartial("AddSubdivisions");
// briefingsConfirm and preshiftBriefingConfirm are passed by name as OnConfirm to the ScrollingTab
// helpers and clear each tree's validation message. The delete template shows a lock icon with no
// click handler for locked rows and a delete link otherwise.
__output.Write("</div>\n\n<script type=\"text/javascript\">\n    function briefingsConfirm() {\n        $(\'#scrolling-briefings-validation span\').text(\'\');\n    };\n\n    function preshiftBriefingConfirm() {\n        $(\'#scrolling-preshift-briefing-validation span\').text(\'\');\n    };\n</script>\n    \n<script type=\"text/html\"  id=\"custom-delete-action\">\n    <!-- ko if: $data.IsLocked -->\n\t\t<a class=\"icon icon-lock-small-active action\" title=\"");
__output.Write( Calvanex.Professions.I18N.Shared.Locked );
__output.Write("\"></a>\n    <!-- /ko -->\n    \n    <!-- ko ifnot: $data.IsLocked -->\n        <a data-bind=\"click: ProfessionDelete\" href=\"#\" class=\"action icon icon-delete-active\" title=\"");
 __output.Write( Calvanex.Professions.I18N.Shared.Delete );
__output.Write("\"></a>\n    <!-- /ko -->\n</script>\n    \n<script type=\"text/javascript\">\n    function ProfessionDelete(data) {\n        if (confirm(\'");
 __output.Write( Calvanex.Professions.I18N.Profession.ConfirmDelete );
// On confirmation, posts the row id to Delete and then reloads the table through the view model
// stored on #professions.
__output.Write("\')) {\n            $.post(\'");
__output.Write( Url.Action("Delete") );
// The Add Subdivisions dialog opens only when at least one checkbox named Professions is checked;
// that name comes from CheckboxesName in the table options.
__output.Write("\', { id: data.Id() }, function() {\n                $(\'#professions\').data(\'viewModel\').reload();\n            });\n        }\n    }\n\n    function handleAddSubdivisions(o) {\n        if ($(\'#professions-form :checkbox[name=Professions]:checked\').length) {\n            $(\'#add-subdivisions-dialog\').olimpdialog(\'open\');\n        } else {\n            $.Calvanex.showWarning(\'");
__output.Write( Calvanex.Professions.I18N.Profession.NoWorkersSelected );
__output.Write("\');\n        }\n    }\n</script>\n\t\n<script id=\"briefings-string-template\" type=\"text/html\">\n    <span data-bind=\"text: $data.BriefingsString().split(\'");
// Shows BriefingsString with the model separator replaced by a comma and space; with a separator
// of ";", "A;B" is displayed as "A, B".
__output.Write( Model.BriefingsSeparator );
__output.Write("\').join(\', \')\"></span>\n</script>\n\n\t<form id=\"professions-form\" class=\"block\">\n\t");
 // ManualLoad keeps the table from fetching on its own, and the script calls load after the first
 // filter submit. Adding.New holds the default item for a new profession, with Id 0. The
 // checkboxes sit inside #professions-form, so serializing that form yields the checked profession
 // ids.
 Html.Table(new TableOptions
    {
        SelectUrl = Url.Action("GetProfessions"),
        Adding = new AddingOptions
        {
            Text = Calvanex.Professions.I18N.Profession.Add,
            DialogTitle = Calvanex.Professions.I18N.Profession.DialogTitleCreateProfession,
            New = new { Id = 0, AdmissionName = string.Empty, ShortName = string.Empty, HasMinCertification = false, HasMedicalExamination = false, Okso = string.Empty, Pepo = string.Empty, Kopdm = string.Empty, Ring = string.Empty, Activity = 3, Number = 1, IsLocked = false, BriefingsList = string.Empty, PreshiftBriefing = string.Empty},
        },
        DefaultSortColumn = "Name",
        ManualLoad = true,
        Checkboxes = true,
        CheckboxesName = "Professions",
        PagingAllowAll = true,
        Columns = new[]
        {
            new ColumnOptions("Name", Calvanex.Professions.I18N.Profession.Name, null, true),
            new ColumnOptions("AlternativeName", Calvanex.Professions.I18N.Profession.AlternativeName),
            new ColumnOptions("BriefingsString", "Инструктажи") { TemplateId = "briefings-string-template" },
            new ColumnOptions("SubdivisionsString", "Подразделения")
        },
        Actions = new RowAction[]
        {
            new EditAction("edit-dialog", 
                new DialogOptions {
                    Title = Calvanex.Professions.I18N.Profession.Edit, Width = "714px", Height = "700"
                },
                new { titleProvider = Calvanex.Professions.I18N.Profession.Edit}){
                    // The edit dialog loads the full row from GetProfession. OnEditError is
                    // JavaScript source text that calls editErrorFunction, which is defined as a
                    // page-level function in the script after the form.
                    LoadModelUrl = Url.Action("GetProfession"),
                    OnEditError = "function(dialog, itemModel, sourceModel) { editErrorFunction(dialog, itemModel, sourceModel); }"
            },
            new TemplateAction("custom-delete-action")
        },
        TableActions = new TableAction[] {
            new CustomTableAction("handleAddSubdivisions", null, Calvanex.Professions.I18N.Profession.AddSubdivisions, new { padding = "0 2px" })
        }
    }, new { id = "professions" });
// editErrorFunction puts the server's errorMessage into the validation span for errorField.
// addSortDataToRequest copies the table's current sort column and direction into a request object.
// The downloadCsvRun flag makes repeated clicks do nothing until the current download finishes.
__output.Write("</form>\n\t\n\t<script type=\"text/javascript\">\n        function uncheckProfessions() {\n            ko.dataFor($(\"#professions\")[0]).allChecked(false);\n        };\n\n        function resetAddSubdivisionsDialog(dialog) {\n            var forms = dialog.find(\'form\');\n            forms.find(\'.field-validation-error\').empty();\n            forms.find(\'#subdivisions-id\').multiselect(\"clear\");\n        };\n\n        function editErrorFunction(dialog, itemModel, sourceModel) {\n            if (itemModel.errorField != null && itemModel.errorField != undefined)\n                $(\"span[data-valmsg-for=\'\" + itemModel.errorField + \"\']\").text(itemModel.errorMessage);        \n        };\n\n        function addSortDataToRequest(data) {\n            var vm = ko.dataFor($(\"#professions\")[0]);\n            data.SortColumn = vm.sorting().name;\n            data.SortAsc = vm.sorting().asc;\n            return data;\n        };\n\n        $(function () {\n            var downloadCsvRun = false;\n\n            $(\"#download-professions-csv\").off().on(\"click\", function () {\n                if (downloadCsvRun)\n                    return;\n\n                downloadCsvRun = true;\n                $.Calvanex.showLoader();\n                var $self = $(this);\n                $self.attr(\'disabled\', true);\n                var viewModel = ko.dataFor($(\"#filter-block\")[0]);\n                $.ajax({\n                    type: \'GET\',\n                    url: \'");
__output.Write( Url.Action("DownloadProfessionsCSV") );
// The CSV request carries the same filter fields as the table, plus the sort. The complete
// callback runs after both success and failure, so the loader, the disabled link and the flag are
// always restored. The separators are copied into script variables for later use.
__output.Write("?\' + convertToRequestFormData(addSortDataToRequest(ko.toJS(viewModel.filterData))),\n                    contentType: \"text/csv; charset=utf-8\",\n                    success: function (data) {\n                        downloadCSV(data, \'briefing-professions.csv\');\n                    },\n                    complete: function () {\n                        $.Calvanex.hideLoader();\n                        $self.removeAttr(\"disabled\");\n                        downloadCsvRun = false;\n                    }\n                });\n            });\n\n\t        var editDialog = $(\'#edit-dialog\'),\n                separator = \'");
__output.Write( Model.ListSeparator );
__output.Write("\',\n\t            briefingsSeparator = \'");
 __output.Write( Model.BriefingsSeparator );
// afterSubmit calls viewModel, which is declared with var later in this same function; hoisting
// makes the name valid here, and it is assigned before any dialog can be submitted. beforeSubmit
// joins the briefing items as id(value) with "#*-*#" between them and then cuts the five-character
// trailing separator. For example, items 7/2 and 9/6 give "7(2)#*-*#9(6)". Only the last pre-shift
// item is kept.
__output.Write("\';\n\n\t        editDialog.bind(\'afterSubmit\', function (ev, data) {\n                $.Calvanex.showSuccess(data.isNew ? \'Профессия успешно добавлена\' : \'Профессия успешно изменена\');\n                viewModel.submitFilterData();\n            });\n\n            editDialog.bind(\'beforeSubmit\', function () {\n                var briefingsView = $(\"#scrolling-briefings-view\")[0];\n                var briefingsItems = briefingsView.items;\n\n                if (briefingsItems && briefingsItems.length > 0) {\n                    var briefingsList = \"\";\n\n                    for (var i = 0; i < briefingsItems.length; i++)\n                        briefingsList += briefingsItems[i].id + \"(\" + briefingsItems[i].value + \")\" + \"#*-*#\";\n\n                    briefingsList = briefingsList.substring(0, briefingsList.length - 5);\n                    $(\'#BriefingsList\').val(briefingsList);\n                } else {\n                    $(\"#BriefingsList\").val(\'\');\n                }\n\n                var preshiftBriefingView = $(\"#scrolling-preshift-briefing-view\")[0];\n                var preshiftBriefingItems = preshiftBriefingView.items;\n\n                if (preshiftBriefingItems && preshiftBriefingItems.length > 0) {\n                    var selectedItem = preshiftBriefingItems[preshiftBriefingItems.length - 1];\n\n                    $(\"#PreshiftBriefing\").val(selectedItem.id + \"(\" + selectedItem.value + \")\");\n                } else {\n                    $(\"#PreshiftBriefing\").val(\"\");\n                }\n\n            });\n\n            editDialog.bind(\'afterApply\', function () {\n\t            $(\"#selected-subdivisions-id\").multiselect({\n\t                url: \'");
 __output.Write( Url.Action("LookupSubdivision") );
// afterApply runs each time the dialog receives a model, so every handler is removed with off
// before it is bound again; without that, handlers would pile up over repeated edits. On confirm,
// briefing items with value 0 get 6 and the last pre-shift item with value 0 gets 1, and the array
// is written back to the view's items property. getDataForTreesByProfession reads the model stored
// on the dialog as itemModel.
__output.Write("\',\n\t                separator: separator,\n                    createOnEnter: false,\n                    showAddAndRemoveAll: true\n\t            });\n\n                getDataForTreesByProfession();\n\n                $(\"#scrolling-briefings-view\").off(\'treeConfirm\').on(\'treeConfirm\', function () {\n                    var briefingsItems = Object.assign([], $(\"#scrolling-briefings-view\")[0].items);\n\n                    if (briefingsItems && briefingsItems.length > 0) {\n                        for (var i = 0; i < briefingsItems.length; i++) {\n                            if (briefingsItems[i].value == 0)\n                                briefingsItems[i].value = 6;\n                        }\n                    }\n\n                    $(\"#scrolling-briefings-view\")[0].items = briefingsItems;\n                })\n\n                $(\"#scrolling-preshift-briefing-view\").off(\'treeConfirm\').on(\'treeConfirm\', function () {\n                    var preshiftBriefingItems = Object.assign([], $(\"#scrolling-preshift-briefing-view\")[0].items);\n\n                    if (preshiftBriefingItems && preshiftBriefingItems.length > 0 && preshiftBriefingItems[preshiftBriefingItems.length - 1].value == 0)\n                        preshiftBriefingItems[preshiftBriefingItems.length - 1].value = 1;\n\n                    $(\"#scrolling-preshift-briefing-view\")[0].items = preshiftBriefingItems;\n                })\n\t\t\t});\n\n            function getDataForTreesByProfession() {\n                var dialog = $(\"#edit-dialog\");\n                var rawObject = ko.mapping.toJS(dialog.data(\"itemModel\"));\n\n                ");
 // The helper's output is written inside the body of getDataForTreesByProfession, so its tab setup
 // runs each time that function runs, after rawObject has been read.
 Html.ScrollingTab(new ScrollingTabOptions { ButtonLinkId = "scrolling-briefings-btn", PostUrl = "/Admin/Profession/GetAllBriefings", DialogId = "edit-dialog", TabId = "briefings-tree-tab", ScrollingId = "scrolling-briefings", ScrollingViewId = "scrolling-briefings-view", SelectWhenOpen = true, OnConfirm = "briefingsConfirm" });

                Html.ScrollingTab(new ScrollingTabOptions { ButtonLinkId = "scrolling-preshift-briefing-btn", PostUrl = "/Admin/Profession/GetAllBriefingsForPreshift", DialogId = "edit-dialog", TabId = "preshift-briefing-tree-tab", ScrollingId = "scrolling-preshift-briefing", ScrollingViewId = "scrolling-preshift-briefing-view", SelectWhenOpen = true, OnConfirm = "preshiftBriefingConfirm" });

                
// The zero-delay setTimeout puts the selected items into the tree views after the tab setup above
// has finished. serializeFilterData also sets SubdivisionsList from the multi-select, so
// submitFilterData has to serialize before calling requestData for the request to carry the
// current subdivisions. The hash takes the form "#Name,AlternativeName,Subdivisions"; with ";" as
// the separator, "#Weld,,3;5" restores Name Weld and subdivisions 3 and 5. At startup the hash is
// read, bindings are applied, the filter is submitted and then the table loads. selfParent keeps
// both models for the dialog callbacks.
__output.Write("\n\n                setTimeout(function () {\n                    var preshiftBriefingView = $(\"#scrolling-preshift-briefing-view\")[0];\n                    preshiftBriefingView.items = rawObject.PreshiftBriefing;\n\n                    var briefingsView = $(\"#scrolling-briefings-view\")[0];\n                    briefingsView.items = rawObject.BriefingsList;\n                });\n            };\n\n\t        var subdivisonFilterList = $(\'#subdivison-filter-list\');\n\t        \n\t        subdivisonFilterList.multiselect({\n\t            separator: separator,\n                createOnEnter: false,\n                selectWithFilter: true\n\t        });\n\n\t        var subdivisonMultiSelect = subdivisonFilterList.data(\"multiselect\");\n\n\t        var block = $(\'#filter-block\'),\t\n\t            tableModel = $(\'#professions\').data(\'viewModel\'),\n\t            viewModel = {\n\t                filterData: {\t\n\t                    Name: ko.observable(\'\'),\n\t                    AlternativeName: ko.observable(\'\'),\n\t                    SubdivisionsList: \"\"\n\t                },\n\t                serializeFilterData: function() {\n\t                    return [\n\t                        this.filterData.Name(),\n\t                        this.filterData.AlternativeName(),\n\t                        this.filterData.SubdivisionsList = subdivisonFilterList.val() ? subdivisonFilterList.val().join(separator) : \'\'\n\t                    ].join(\',\');\n\t                },\n\t                deserializeFilterData: function(hash) {\n\t                    if (!hash) return;\n\t\t\t\n\t                    var parts = hash.substring(1).split(\',\'),\n\t                        re = /true/i;\n\t                    this.filterData.Name(parts[0]);\n\t                    this.filterData.AlternativeName(parts[1]);\n\t                    this.filterData.SubdivisionsList = decodeURIComponent(parts[2]);\n\n\t                    var subdividionsList = this.filterData.SubdivisionsList.split(separator);\n\t                    subdivisonMultiSelect.refreshSelectWthValuesArray(subdividionsList);\n\t                },\n\t                submitFilterData: function () {\n\t                    var hashDataWithFilterUpdate = this.serializeFilterData();\n\t                    tableModel.requestData(ko.toJS(this.filterData));\n\t                    window.location.hash = hashDataWithFilterUpdate;\n\t                },\n\t                resetFilterData: function () { \n\t                    this.filterData.Name(\'\');\n\t                    this.filterData.AlternativeName(\'\');\n\t                    this.filterData.SubdivisionsList = \'\';\n\t                    subdivisonMultiSelect.refreshSelectWthValuesArray([]);\n\t                    this.submitFilterData();\n\t                },\n\t                expanded: ko.observable(false),\t\n\t                toggleCollapse: function() {\n\t                    this.expanded(!this.expanded());\n\t                    return false;\n\t                }\n\t            };\n\t        viewModel.toggleLinkText = ko.computed(function() {\n\t            return this.expanded() ? \'скрыть\' : \'показать\';\n\t        }, viewModel);\n\t        viewModel.deserializeFilterData(decodeURIComponent(window.location.hash));\n\t\t\t\n\t        $(\'button\').olimpbutton();\n\t\t\t\n\t        ko.applyBindings(viewModel, block[0]);\n\t\t\t\n            var selfParent = {};\n            selfParent.vm = viewModel;\n            selfParent.tm = tableModel;\n\n\t        viewModel.submitFilterData();\n            tableModel.load();\n\n            $(\'#add-subdivisions-dialog\').olimpdialog({\n                title: \'");
__output.Write( Calvanex.Professions.I18N.Profession.AddingSubdivisions );
// The dialog is created closed and modal, and its buttons are defined below.
__output.Write("\',\n                autoOpen: false,\n                modal: true,\n                width: 570,\n                buttons: [\n                    {\n                        text: \'");
__output.Write( Calvanex.Professions.I18N.Profession.AddItem );
// Does nothing when no profession is checked, the form is invalid or a post is already running.
// The in-progress flag is set before posting and cleared on both success and failure. The post
// body is the checked professions followed by the dialog's own form fields. On success the page
// refreshes the filter and the table, resets the dialog, clears the checks and closes it, then
// shows the status messages.
__output.Write("\',\n                        click: function () {\n                            var self = $(this),\n                                form = self.find(\'form:visible\'),\n                                professionsPart = $(\'#professions-form\').serialize();\n                            if (!professionsPart || !form.valid() || form.data(\'isFormPostInProgress\')) return;\n\t        \n                            form.data(\'isFormPostInProgress\', true);\n                            $.post(form.attr(\'action\'), [professionsPart, form.serialize()].join(\'&\'), function (data) {\n                                selfParent.vm.submitFilterData();\n                                selfParent.tm.load();\n                                form.removeData(\'isFormPostInProgress\');\n                                resetAddSubdivisionsDialog(self);\n                                uncheckProfessions();\n                                self.olimpdialog(\'close\');\n                                if (data) {\n                                    if (data.status) {\n                                        if (data.status.successMessage) {\n                                            $.Calvanex.showSuccess(data.status.successMessage);\n                                        }\n                                        if (data.status.warningMessage) {\n                                            $.Calvanex.showWarning(data.status.warningMessage);\n                                        }\n                                    } else {\n                                        $.Calvanex.showSuccess(\'");
__output.Write( Calvanex.Professions.I18N.Profession.WrongAddSubdivisions );
// Clearing the flag on failure lets the user try again; the dialog stays open with its input
// unchanged.
__output.Write("\');\n                                    }\n                                }\n                            }, \'json\'\n                            ).fail(function () {\n                                if (form.data(\'isFormPostInProgress\')) {\n                                    form.removeData(\'isFormPostInProgress\');\n                                }\n\t                        });\n                        }\n                    },\n                    {\n                        text: \'");
 __output.Write( Calvanex.Professions.I18N.Profession.Close );
// Closing also resets the dialog, so its errors and subdivision choices do not carry over to the
// next time it opens.
__output.Write("\',\n                        click: function() {\n                            $(this).olimpdialog(\'close\');\n                            resetAddSubdivisionsDialog($(this));\n                        }\n                    }\n                ]\n            });\n\t    });\n    </script>\n");
 
        }
    }
}
