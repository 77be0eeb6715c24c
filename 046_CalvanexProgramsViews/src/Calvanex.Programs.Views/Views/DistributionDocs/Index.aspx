<%@ Page Inherits="Calvanex.Core.Mvc.CalvanexViewPage<DistributionDocsEditViewModel>" Language="C#" MasterPageFile="/Views/Shared/Programs.master" %>
<%@ Import Namespace="Calvanex.Programs" %>
<%@ Import Namespace="Calvanex.UI.Helpers" %>
<%@ Import Namespace="Calvanex.I18N.Briefing" %>

<asp:Content ContentPlaceHolderID="Calvanex_Programs_Content" runat="server">

<% Html.EnableClientValidation();%>
<div id="filter-block">	
	<h1>Фильтр (<a href="#" class="link-button" data-bind="text: toggleLinkText, click: toggleCollapse"></a>)</h1>	
	<div  class="block">	
		<table class="form-table"  data-bind="visible: expanded">		
			<tr>
				<th>Наименование</th>
				<td>
					<input type="text" data-bind="value: filterData.Name" /> 
				</td>
			</tr>
			<tr class="last">
				<td colspan="2">
					<button type="button" data-bind="click: submitFilterData">Показать</button>
					<button type="button" data-bind="click: resetFilterData">Сбросить</button>
				</td>
			</tr>
		</table>	
	</div>	
</div>

<div class="header-block">
    <h1>Распорядительные документы</h1>
    <a href="#" id="download-distribution-docs-csv"><%= UI.DownloadCSV %></a>
</div>

<div id="edit-dialog">	
	<% Html.RenderPartial("Edit");%></div>

<div id="upload-dialog">
	<% Html.RenderPartial("Upload"); %></div>	
	
<script type="text/html" id="download-action">
	<a class="icon icon-download action" title="Выгрузить распорядительный документ" data-bind="
		attr: { href: '<%= Url.Action("Download")%>/' + $data.Id() }">
	</a>
</script>

<script id="for-all-workers-template" type="text/html">
    <!-- ko if: $data.ForAllWolkers -->
    Да
    <!-- /ko -->

    <!-- ko ifnot: $data.ForAllWolkers -->
    Нет
    <!-- /ko -->
</script>
    
<script type="text/html" id="subdivisions-list-template">
    <span data-bind="text: function () { return $data.SubdivisionsList().replace(/<%= Model.SubdivisionSeparator %>/g, ', '); }()"></span>
</script>
	
<div class="block">	
	<%= Html.Table(new TableOptions { SelectUrl = Url.Action("GetDistributionDocs"), DefaultSortColumn = "Name", ManualLoad = true,
		Columns = new[]{ 
            new ColumnOptions("Name", "Наименование"),
            new ColumnOptions("PassUntil", "Ознакомиться до"),
            new ColumnOptions("ForAllWolkers", "Ознакомлять новых работников") { TemplateId = "for-all-workers-template" },
            new ColumnOptions("SubdivisionsList", "Подразделения", sortable: false) { TemplateId = "subdivisions-list-template" }
        },
		TableActions = new[]{ 
			new FileUploadAction(
				uploadDialogId: "upload-dialog", progressDialogId: "template-pdf-fake-frame", actionText: "Загрузить",
				dialogOptions: new DialogOptions { Title = "Загрузка распорядительного документа", Width = "710px" }) {
                    OnUploaded = "function(e) { if(e == 'error') {$.Calvanex.showWarning('Распорядительный документ некорректен');} else {$.Calvanex.showSuccess('Документ успешно добавлен');} }"
            }
		}, 
		Actions = new RowAction[]{ 
			new TemplateAction("download-action"),
			new EditAction("edit-dialog", new DialogOptions { Title = "Редактировать", Width = "530px" }), 
            new DeleteAction(Url.Action("Delete"), confirmationText: "Распорядительный документ будет удален. Продолжить?") { OnDeleted = "function() { $.Calvanex.showSuccess('Документ успешно удален') }" }
		},
	}, new { id = "docs" }) %></div>
<script type="text/javascript">
    function addSortDataToRequest(data) {
        var vm = ko.dataFor($("#docs")[0]);
        data.SortColumn = vm.sorting().name;
        data.SortAsc = vm.sorting().asc;
        return data;
    };
    $(function() {
        //Edit
        var editDialog = $('#edit-dialog');

        editDialog.bind('afterSubmit', function(ev, data) {
            !data.isNew && $.Calvanex.showSuccess('Данные документа успешно обновлены');
        });

        editDialog.bind('afterApply', function() {
            var editSubdivisionList = $('#edit-subdivisions-list');

            editSubdivisionList.multiselect({
                url: '<%= Url.Action("LookupDistributionDocs")%>',
                separator: '<%= Model.SubdivisionSeparator %>',
                createOnEnter: false,
                showAddAndRemoveAll: true
            });

            $('#edit-pass-until').datepicker({ changeMonth: true, changeYear: true });
        });

        //Upload
        var uploadSubdivisionsList = $('#upload-subdivisions-list');

        $('#upload-dialog').bind('afterApply', function() {
            uploadSubdivisionsList.data().multiselect.clear();
        });

        $('#upload-pass-until').datepicker({ changeMonth: true, changeYear: true });

        uploadSubdivisionsList.multiselect({
            url: '<%= Url.Action("LookupDistributionDocs")%>',
            separator: '<%= Model.SubdivisionSeparator %>',
            createOnEnter: false,
            showAddAndRemoveAll: true
        });

        //Filter
        var block = $('#filter-block'),
            tableModel = $('#docs').data('viewModel'),
            viewModel = {
                filterData: {
                    Name: ko.observable()
                },
                serializeFilterData: function() {
                    return [this.filterData.Name()].join(',')
                },
                deserializeFilterData: function(hash) {
                    if (!hash) return;

                    var parts = hash.substring(1).split(','),
                        re = /true/i;
                    this.filterData.Name(parts[0]);
                },
                submitFilterData: function() {
                    tableModel.requestData(ko.toJS(this.filterData));

                    window.location.hash = this.serializeFilterData();
                },
                resetFilterData: function() {
                    this.filterData.Name('');
                    this.submitFilterData();
                },
                expanded: ko.observable(false),
                toggleCollapse: function() {
                    this.expanded(!this.expanded());
                    return false;
                }
            };
        viewModel.toggleLinkText = ko.computed(function() {
            return this.expanded() ? 'скрыть' : 'показать';
        }, viewModel);

        viewModel.deserializeFilterData(decodeURIComponent(window.location.hash));

        $('button').olimpbutton();

        ko.applyBindings(viewModel, block[0]);

        viewModel.submitFilterData();
        tableModel.load();

        var dataTransfer = new DataTransfer();
        $('#PdfFile').bind('change', function (e) {
            if (e.target.value == "")
                this.files = dataTransfer.files;
        });
        $('#PdfFile').bind('click', function (e) {
            if (e.target.value != "") {
                dataTransfer.items.clear();
                dataTransfer.items.add(e.target.files[0]);
            }
        });

        var downloadCsvRun = false;

        $("#download-distribution-docs-csv").off().on("click", function () {
            if (downloadCsvRun)
                return;

            downloadCsvRun = true;
            $.Calvanex.showLoader();
            var $self = $(this);
            $self.attr('disabled', true);
            var viewModel = ko.dataFor($("#filter-block")[0]);
            $.ajax({
                type: 'GET',
                url: '<%= Url.Action("DownloadDistributionDocsCSV")%>?' + convertToRequestFormData(addSortDataToRequest(ko.toJS(viewModel.filterData))),
                contentType: "text/csv; charset=utf-8",
                success: function (data) {
                    downloadCSV(data, 'briefing-distribution-docs.csv');
                },
                complete: function () {
                    $.Calvanex.hideLoader();
                    $self.removeAttr("disabled");
                    downloadCsvRun = false;
                }
            });
        });
    });
</script>	
</asp:Content>
