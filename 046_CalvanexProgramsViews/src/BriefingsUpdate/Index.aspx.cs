/*
 * Renders the briefings administration page inside the Programs master page as two content
 * templates. One template adds a script bundle and a client template for the Code column tooltip.
 * The other writes the upload and edit dialogs, a name filter, the briefings table and the page
 * script. The constructor records the master page and this view as file dependencies once per
 * type. FrameworkInitialize then builds the control tree and attaches those dependencies to each
 * instance. The table, dialogs, tree tabs and script refer to each other by element id, so an id
 * renamed in one place must be renamed everywhere it is used.
 */
namespace Calvanex.Programs.Views.BriefingsUpdate {
    using System;
    using System.Dynamic;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using Core.Mvc;
    using Programs.ViewModels;
    using Programs.I18N;
    using UI.LearningCenter.Helpers;
    using UI.Helpers;
    
    
    using System.Web.UI;
    
    /// <summary>
    /// Page bound to GetBriefingsViewModel; implementing IRequiresSessionState gives the request
    /// read and write access to session state.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class IndexPage : Calvanex.Core.Mvc.CalvanexViewPage<Calvanex.Programs.ViewModels.GetBriefingsViewModel>, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Shared by all instances: the first page constructed sets it after building the
        /// dependency list, so later instances skip that work.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Handed to SetStringResourcePointer with offset 0 in FrameworkInitialize; being static,
        /// the same value serves every instance.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Wrapped dependency list for the master page and this view, built once and then added to
        /// every instance so a change to either file is tracked against this page.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// Backing store for AutoHandlers; static, so a value set through any instance is seen by
        /// all of them.
        /// </summary>
        private static int @__autoHandlers;
        
        /// <summary>
        /// Sets the app-relative path on every instance, while the dependency list below is built
        /// only while the static flag is still false.
        /// </summary>
        public IndexPage() {
            this.AppRelativeVirtualPath = "~/Views/BriefingsUpdate/Index.aspx";
            if ((@__initialized == false)) {
                string[] dependencies;
                // Two entries: the master page, given as a root-relative path, and this view,
                // given as an app-relative path.
                dependencies = new string[2];
                dependencies[0] = "/Views/Shared/Programs.master";
                dependencies[1] = "~/Views/BriefingsUpdate/Index.aspx";
                @__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                @__initialized = true;
            }
        }
        
        [System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                return @__autoHandlers;
            }
            set {
                @__autoHandlers = value;
            }
        }
        
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        /// Casts the context profile to DefaultProfile, so a profile of any other type makes this
        /// getter throw InvalidCastException.
        /// </summary>
        protected new System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Sets the master page, runs culture initialization, then registers the two content
        /// templates by placeholder name. Those names must match content placeholders in the master
        /// page. The literal added between them is only whitespace in this page's own control
        /// collection.
        /// </summary>
        private void @__BuildControlTree(IndexPage @__ctrl) {
            this.MasterPageFile = "/Views/Shared/Programs.master";
            this.InitializeCulture();
            this.AddContentTemplate("Calvanex_Programs_Js", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_2)));
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
            this.AddContentTemplate("Calvanex_Programs_Content", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_3)));
        }
        
        /// <summary>
        /// Renders the script content: first the platform's extension scripts for the given path,
        /// then a Knockout text/html template with id show-code-tip-action that the Code column
        /// uses. On mouseover the row's UniqueId is shown in a floating tip at the right edge of
        /// the cell, and an empty or missing id shows '-' instead. For example, a cell at left 100
        /// and 80 wide places the tip at left 180.
        /// </summary>
        private void @__Render__bctrl_2(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
            @__output.Write("\r\n    ");
            Calvanex.UI.Helpers.PlatformExtensions.RenderExtensions(((Calvanex.Core.Mvc.PlatformHelper)(this.Platform)), "/calvanex/programs/info/js");
            @__output.Write(@"<script type=""text/html"" id=""show-code-tip-action"">
        <span class=""""
           data-bind=""text: Code, event: { 
                mouseover: function (data, event) {
                    var content = data.UniqueId();
                    if(!content || content.length === 0) {
                        content = '-';
                    }
                    var domEl = $(event.target);
                    var pos = domEl.offset();
                    pos.left += domEl.width();
                    $.Calvanex.FloatTip.showToolTip(content, pos, false);
                }, 
                mouseout: $.Calvanex.FloatTip.hideToolTip 
            }"">
        </span>
    </script>
");
        }
        
        /// <summary>
        /// Attaches the render method, so the script content is written only when the placeholder
        /// holding it renders.
        /// </summary>
        private void @__BuildControl__bctrl_2(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__bctrl_2));
        }
        
        /// <summary>
        /// Renders the main content in page order: upload dialog, edit dialog with its main tab and
        /// two selection tabs, filter block, header with the CSV link, briefings table, then the
        /// page script. The script text is split around server calls that insert action URLs and
        /// the tree-tab setup into its body.
        /// </summary>
        private void @__Render__bctrl_3(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
            @__output.Write("\r\n    ");
            ((System.Web.Mvc.HtmlHelper)(this.Html)).EnableClientValidation();
            @__output.Write("<div id=\"upload-dialog\">\r\n        ");
            // Upload form placed inside #upload-dialog, which the upload table action below opens
            // by that id; it is given a new, empty model.
            System.Web.Mvc.Html.RenderPartialExtensions.RenderPartial(((System.Web.Mvc.HtmlHelper)(this.Html)), "Upload", ((object)(new Calvanex.Programs.ViewModels.BriefingsUploadViewModel())));
            @__output.Write("</div>\r\n\r\n    <div id=\"edit-dialog\" class=\"without-padding\">\r\n        <div " +
                    "class=\"tabs-navigator\">\r\n            <div class=\"back-container hidden\">\r\n     " +
                    "           <div class=\"back-div icon icon-back icon-back-align\"></div>\r\n          " +
                    "  </div>\r\n            <div class=\"tab-container\">\r\n                <div id=\"m" +
                    "ain-tab\" class=\"tab main-tab\">\r\n                    <div>\r\n                  " +
                    "      ");
            // Edit form rendered with an empty model; the edit row action below loads each row's
            // data through the GetBriefing URL.
            System.Web.Mvc.Html.RenderPartialExtensions.RenderPartial(((System.Web.Mvc.HtmlHelper)(this.Html)), "Edit", ((object)(new Calvanex.Programs.ViewModels.BriefingEditViewModel())));
            @__output.Write("</div>\r\n                </div>\r\n                <div id=\"briefings-tree-tab" +
                    "\" class=\"tab not-main-tab\" style=\"display: none\">\r\n                    <div c" +
                    "lass=\"tab-view\">\r\n                        <div class=\"tab-content\">\r\n           " +
                    "                 <h1>");
            @__output.Write(Calvanex.Programs.I18N.Briefings.SelectBriefings);
            @__output.Write("</h1>\r\n                            ");
            System.Web.Mvc.HtmlHelper<Calvanex.Programs.ViewModels.GetBriefingsViewModel> @__o_5152574 = this.Html;
            // Options for the briefing picker list. The id scrolling-briefings must match
            // ScrollingId in the briefings tab setup further down, and it is the prefix used by
            // the selector in briefingsConfirm. Search and checkboxes are on, and the list is 460
            // high without a fixed height.
            Calvanex.UI.LearningCenter.Helpers.ScrollingOptions @__o_97185637 = new Calvanex.UI.LearningCenter.Helpers.ScrollingOptions();
            @__o_97185637.Id = "scrolling-briefings";
            @__o_97185637.Search = true;
            @__o_97185637.Checkboxes = true;
            @__o_97185637.Height = 460;
            @__o_97185637.FixedHeight = false;
            // Passes the current UI culture name, such as ru-RU, so the list receives the
            // request's culture.
            @__o_97185637.Locale = System.Globalization.CultureInfo.CurrentUICulture.Name;
            Calvanex.UI.LearningCenter.Helpers.ScrollingHelper.VirtualScrolling(@__o_5152574, @__o_97185637);
            @__output.Write("</div>\r\n                        <div class=\"tab-footer\">\r\n             " +
                    "               <div class=\"tab-buttons\">\r\n                                <bu" +
                    "tton type=\"button\" class=\"calvanex-button confirm-button\" role=\"button\" aria-disa" +
                    "bled=\"false\">\r\n                                    <span class=\"calvanex-button-te" +
                    "xt\">");
            @__output.Write(Calvanex.Programs.I18N.Briefings.Select);
            @__output.Write("</span>\r\n                                </button>\r\n                        " +
                    "        <button type=\"button\" class=\"calvanex-button cancel-button\" role=\"button" +
                    "\" aria-disabled=\"false\">\r\n                                    <span class=\"o" +
                    "limp-button-text\">");
            @__output.Write(Calvanex.Programs.I18N.Briefings.Cancel);
            @__output.Write("</span>\r\n                                </button>\r\n                     " +
                    "       </div>\r\n                        </div>\r\n                    </div>\r\n  " +
                    "              </div>\r\n                <div id=\"instructions-tree-tab\" class=" +
                    "\"tab not-main-tab\" style=\"display: none\">\r\n                    <div class=\"t" +
                    "ab-view\">\r\n                        <div class=\"tab-content\">\r\n                " +
                    "            <h1>");
            @__output.Write(Calvanex.Programs.I18N.Briefings.SelectInstructions);
            @__output.Write("</h1>\r\n                            ");
            System.Web.Mvc.HtmlHelper<Calvanex.Programs.ViewModels.GetBriefingsViewModel> @__o_5152580 = this.Html;
            // Same settings as the briefing list but with id scrolling-instructions, which must
            // match the instructions tab setup and the selector in instructionsConfirm.
            Calvanex.UI.LearningCenter.Helpers.ScrollingOptions @__o_97185678 = new Calvanex.UI.LearningCenter.Helpers.ScrollingOptions();
            @__o_97185678.Id = "scrolling-instructions";
            @__o_97185678.Search = true;
            @__o_97185678.Checkboxes = true;
            @__o_97185678.Height = 460;
            @__o_97185678.FixedHeight = false;
            @__o_97185678.Locale = System.Globalization.CultureInfo.CurrentUICulture.Name;
            Calvanex.UI.LearningCenter.Helpers.ScrollingHelper.VirtualScrolling(@__o_5152580, @__o_97185678);
            @__output.Write("</div>\r\n                        <div class=\"tab-footer\">\r\n             " +
                    "               <div class=\"tab-buttons\">\r\n                                <bu" +
                    "tton type=\"button\" class=\"calvanex-button confirm-button\" role=\"button\" aria-disa" +
                    "bled=\"false\">\r\n                                    <span class=\"calvanex-button-te" +
                    "xt\">");
            @__output.Write(Calvanex.Programs.I18N.Briefings.Select);
            @__output.Write("</span>\r\n                                </button>\r\n                        " +
                    "        <button type=\"button\" class=\"calvanex-button cancel-button\" role=\"button" +
                    "\" aria-disabled=\"false\">\r\n                                    <span class=\"o" +
                    "limp-button-text\">");
            @__output.Write(Calvanex.Programs.I18N.Briefings.Cancel);
            @__output.Write("</span>\r\n                                </button>\r\n                     " +
                    "       </div>\r\n                        </div>\r\n                    </div>\r\n  " +
                    "              </div>\r\n            </div>\r\n        </div>\r\n\t</div>\t\r\n\r\n   " +
                    " <div id=\"filter-block\">\r\n        <h1>Фильтр (<a href=\"#\" class=\"link-button\" " +
                    "data-bind=\"text: toggleLinkText, click: toggleCollapse\"></a>)\r\n        </h1>\r\n " +
                    "       <div class=\"block\">\r\n            <table class=\"form-table\" data-bind=" +
                    "\"visible: expanded\">\r\n                <tr>\r\n                    <th>Наименова" +
                    "ние</th>\r\n                    <td>\r\n                        <input type=\"text" +
                    "\" data-bind=\"value: filterData.Name\"/>\r\n                    </td>\r\n              " +
                    "  </tr>\r\n                <tr class=\"last\">\r\n                    <td colspan=\"2" +
                    "\">\r\n                        <button type=\"button\" data-bind=\"click: submitFilte" +
                    "rData\">Показать</button>\r\n                        <button type=\"button\" data-bi" +
                    "nd=\"click: resetFilterData\">Сбросить</button>\r\n                    </td>\r\n        " +
                    "        </tr>\r\n            </table>\r\n        </div>\r\n    </div>\r\n    <div cla" +
                    "ss=\"header-block\">\r\n        <h1>Инструктажи</h1>\r\n        <a href=\"#\" id=\"downlo" +
                    "ad-briefings-csv\">");
            // Text for the #download-briefings-csv link; the page script attaches the download
            // handler to that id.
            @__output.Write(Calvanex.I18N.Briefing.UI.DownloadCSV);
            @__output.Write("</a>\r\n    </div>\r\n    <div class=\"block\">\r\n        ");
            System.Web.Mvc.HtmlHelper<Calvanex.Programs.ViewModels.GetBriefingsViewModel> @__o_5152586 = this.Html;
            // Table configuration. Rows come from the GetBriefings action. ManualLoad keeps the
            // table from fetching until the page script has applied the filter from the URL hash
            // and called load.
            Calvanex.UI.Helpers.TableOptions @__o_5152606 = new Calvanex.UI.Helpers.TableOptions();
            @__o_5152606.SelectUrl = this.Url.Action("GetBriefings");
            Calvanex.UI.Helpers.AddingOptions @__o_3608213 = new Calvanex.UI.Helpers.AddingOptions();
            @__o_3608213.Text = "Добавить";
            @__o_3608213.DialogTitle = "Добавить настраиваемый инструктаж";
            // Defaults for a newly added briefing: Id 0, Type as the string "1", ValidTime 10,
            // FrequencyRepetition 1, IsAllowed true, and every text field empty.
            @__o_3608213.New = new
            {
                Id = 0,
                UniqueId = string.Empty,
                Code = string.Empty,
                Type = "1",
                Name = string.Empty,
                AlternativeName = string.Empty,
                ValidTime = 10,
                FrequencyRepetition = 1,
                ProfessionName = string.Empty,
                ProfessionCode = string.Empty,
                IsAllowed = true,
                AttachedBriefingsName = string.Empty,
                AttachedInstructionsName = string.Empty,
                CreateDate = string.Empty,
            };
            @__o_5152606.Adding = @__o_3608213;
            // Names of the row properties that mark a row as locked and as editable.
            @__o_5152606.RowLocked = "IsLocked";
            @__o_5152606.RowAllowEdit = "IsAllowEdit";
            // Newest first by CreateDate. The script's addSortDataToRequest reads the table's
            // current sort, so the CSV follows whatever sort the user has picked since.
            @__o_5152606.DefaultSortColumn = "CreateDate";
            @__o_5152606.DefaultSortAsc = false;
            @__o_5152606.ManualLoad = true;
            Calvanex.UI.Helpers.ColumnOptions[] @__o_5152596;
            Calvanex.UI.Helpers.ColumnOptions[] @__o_3955630;
            Calvanex.UI.Helpers.ColumnOptions @__o_310015947;
            // Five columns in display order: Code, Name, AlternativeName, IsCustomizable,
            // CreateDate. The first renders through the show-code-tip-action template from the
            // script content instead of as plain text.
            @__o_3955630 = new Calvanex.UI.Helpers.ColumnOptions[5];
            @__o_5152596 = @__o_3955630;
            int @__o_2210262 = 0;
            Calvanex.UI.Helpers.ColumnOptions @__o_4995845 = new Calvanex.UI.Helpers.ColumnOptions("Code", Calvanex.Programs.I18N.MaterialSettings.Code, null, true);
            @__o_4995845.TemplateId = "show-code-tip-action";
            @__o_310015947 = @__o_5152596[@__o_2210262] = @__o_4995845;
            @__o_310015947 = @__o_5152596[1] = new Calvanex.UI.Helpers.ColumnOptions("Name", Calvanex.Programs.I18N.MaterialSettings.Name, null, true);
            @__o_310015947 = @__o_5152596[2] = new Calvanex.UI.Helpers.ColumnOptions("AlternativeName", Calvanex.Programs.I18N.MaterialSettings.AlternativeName, null, true);
            @__o_310015947 = @__o_5152596[3] = new Calvanex.UI.Helpers.ColumnOptions("IsCustomizable", Calvanex.Programs.I18N.MaterialSettings.IsCustomizable, null, true);
            @__o_310015947 = @__o_5152596[4] = new Calvanex.UI.Helpers.ColumnOptions("CreateDate", Calvanex.Programs.I18N.MaterialSettings.CreateDate, null, true);
            @__o_5152606.Columns = @__o_3955630;
            Calvanex.UI.Helpers.TableAction[] @__o_5152599;
            Calvanex.UI.Helpers.TableAction[] @__o_3955633;
            Calvanex.UI.Helpers.TableAction @__o_310015950;
            // One table-level action, which uploads a briefing archive.
            @__o_3955633 = new Calvanex.UI.Helpers.TableAction[1];
            @__o_5152599 = @__o_3955633;
            int @__o_2210265 = 0;
            System.String @__o_1559154 = "upload-dialog";
            System.String @__o_1659136 = "template-zip-fake-frame";
            System.String @__o_1710204 = "Загрузить";
            Calvanex.UI.Helpers.DialogOptions @__o_4995848 = new Calvanex.UI.Helpers.DialogOptions();
            @__o_4995848.Title = "Загрузка инструктажа";
            @__o_4995848.Width = "600px";
            @__o_4995848.DoesNotCloseForm = true;
            // Arguments are the dialog to open (upload-dialog), the iframe name the Upload form
            // posts into, the button text and the 600px dialog options. The iframe name must match
            // the form target in the Upload partial.
            Calvanex.UI.Helpers.FileUploadAction @__o_2786328 = new Calvanex.UI.Helpers.FileUploadAction(@__o_1559154, @__o_1659136, @__o_1710204, @__o_4995848, null);
            // Once the upload finishes, the client calls SaveBriefing, defined by the Upload
            // partial, which waits on the job state and reloads the page.
            @__o_2786328.OnUploaded = "function() { SaveBriefing() }";
            @__o_310015950 = @__o_5152599[@__o_2210265] = @__o_2786328;
            @__o_5152606.TableActions = @__o_3955633;
            Calvanex.UI.Helpers.RowAction[] @__o_5152602;
            Calvanex.UI.Helpers.RowAction[] @__o_3955636;
            Calvanex.UI.Helpers.RowAction @__o_310015953;
            // Two row actions: edit at index 0 and delete at index 1.
            @__o_3955636 = new Calvanex.UI.Helpers.RowAction[2];
            @__o_5152602 = @__o_3955636;
            int @__o_2210268 = 0;
            System.String @__o_1559156 = "edit-dialog";
            // The dialog options variable is reused for a fresh edit dialog, 714px wide and 700
            // high, titled with the localized edit text.
            @__o_4995848 = new Calvanex.UI.Helpers.DialogOptions();
            @__o_4995848.Title = Calvanex.Programs.I18N.Briefings.Edit;
            @__o_4995848.Width = "714px";
            @__o_4995848.Height = "700";
            Calvanex.UI.Helpers.EditAction @__o_5420516 = new Calvanex.UI.Helpers.EditAction(@__o_1559156, @__o_4995848, new
            {
                Title = Calvanex.Programs.I18N.Briefings.Edit,
            });
            // Row data for the dialog comes from GetBriefing. OnEditError and OnSubmit are client
            // functions passed as strings. editErrorFunction in the page script writes the
            // returned message into the validation span of the field named by errorField.
            @__o_5420516.LoadModelUrl = this.Url.Action("GetBriefing");
            @__o_5420516.OnEditError = "function(dialog, itemModel, sourceModel) { editErrorFunction(dialog, itemModel, sourceModel); }";
            @__o_5420516.OnSubmit = "function(ev) { onSubmit(ev); }";
            @__o_310015953 = @__o_5152602[@__o_2210268] = @__o_5420516;
            // Delete posts to the Delete action after the localized confirmation; after a
            // successful delete a fixed success message is shown.
            @__o_310015953 = @__o_5152602[1] = new Calvanex.UI.Helpers.DeleteAction(this.Url.Action("Delete"), Calvanex.Programs.I18N.MaterialSettings.BriefingDeleteConfirm, null, null);
            ((Calvanex.UI.Helpers.DeleteAction)(@__o_310015953)).OnDeleted = "function() { $.Calvanex.showSuccess(\'Инструктаж успешно удален\'); }";
            @__o_5152606.Actions = @__o_3955636;
            // Renders the table with element id briefings. The page script finds its view model
            // through that id, both with data('viewModel') and with ko.dataFor.
            Calvanex.UI.Helpers.TableHelpers.Table(@__o_5152586, @__o_5152606, new
            {
                Id = "briefings",
            });
            // On load, the page script first shows and removes any message that SaveBriefing
            // stored before reloading; it treats the message as a success only when jobSuccess is
            // the string 'true'. The filter keeps its one field in the URL hash. For example,
            // submitting Name abc sets the hash to abc, and on the next load '#abc' is decoded,
            // the '#' is dropped and the first comma-separated part is restored. The filter is
            // submitted before load is called, so the first fetch already carries it.
            @__output.Write(@"</div>

    <script type=""text/javascript"">

        function briefingsConfirm() {
            $('#scrolling-briefings-validation span').text('');
        };

        function instructionsConfirm() {
            $('#scrolling-instructions-validation span').text('');
        };

        function editErrorFunction(dialog, itemModel, sourceModel) {
            if (itemModel.errorField != null && itemModel.errorField != undefined)
                $(""span[data-valmsg-for='"" + itemModel.errorField + ""']"").text(itemModel.errorMessage);
        };

        function addSortDataToRequest(data) {
            var vm = ko.dataFor($(""#briefings"")[0]);
            data.SortColumn = vm.sorting().name;
            data.SortAsc = vm.sorting().asc;
            return data;
        };

        $(function () {
            var afterUpdateMsg = localStorage.getItem('jobMessage');
            if (afterUpdateMsg !== null) {
                var afterUpdateSuccess = localStorage.getItem('jobSuccess');

                if (afterUpdateSuccess === 'true') 
                    $.Calvanex.showSuccess(afterUpdateMsg);
                else
                    $.Calvanex.showError(afterUpdateMsg);

                localStorage.removeItem('jobMessage');
                localStorage.removeItem('jobSuccess');
            }
                    
            var block = $('#filter-block'),
                tableModel = $('#briefings').data('viewModel'),
                viewModel = {
                    filterData: {
                        Name: ko.observable()
                    },
                    serializeFilterData: function() {
                        return [this.filterData.Name()].join(',');
                    },
                    deserializeFilterData: function(hash) {
                        if (!hash) return;

                        var parts = hash.substring(1).split(',');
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

            var editDialog = $('#edit-dialog');

            editDialog.bind('afterApply', function () {
                var rawObject = ko.mapping.toJS(editDialog.data(""itemModel""));
                var showValues = parseInt(rawObject.CustomizableBriefingType, 10) == 2;
                var profession = $(""#profession-name"");
                setType();

                getDataForTrees();

                $('input[type=radio][name=CustomizableBriefingType]').off('change.briefingType').on('change.briefingType', function () {
                    setType();
                });

                profession.combobox({
                    source: function (request, response) {
                        $.post('");
            // Inserts the LookupProfession URL. The profession combobox posts the typed term as
            // filter and hands the reply straight to the widget's response callback.
            @__output.Write(((string)(this.Url.Action("LookupProfession"))));
            @__output.Write(@"',
                        {
                            filter: request.term
                        },
                        response);
                    }
                });
            });

            function setType() {
                var rawObject = ko.mapping.toJS(editDialog.data(""itemModel""));
                var showValues = parseInt(rawObject.CustomizableBriefingType, 10) == 2;

                $(""#scrolling-briefings-view"")[0].showValues = showValues;

                var briefingsItems = Object.assign([], $(""#scrolling-briefings-view"")[0].items);

                $(""#scrolling-briefings-view"")[0].items = briefingsItems;

                $(""#scrolling-instructions-view"")[0].showValues = showValues;

                var instructionsItems = Object.assign([], $(""#scrolling-instructions-view"")[0].items);

                $(""#scrolling-instructions-view"")[0].items = instructionsItems;

            }

            function getDataForTrees() {
                var rawObject = ko.mapping.toJS(editDialog.data(""itemModel""));

                ");
            // Writes the briefings tab wiring into the body of getDataForTrees, so it runs each
            // time the edit dialog raises afterApply. It ties scrolling-briefings-btn to
            // briefings-tree-tab inside edit-dialog, posts to GetAllBriefings for items, uses the
            // list rendered above and calls briefingsConfirm on confirm.
            System.Web.Mvc.HtmlHelper<Calvanex.Programs.ViewModels.GetBriefingsViewModel> @__o_5152608 = this.Html;
            Calvanex.UI.LearningCenter.Helpers.ScrollingTabOptions @__o_5152630 = new Calvanex.UI.LearningCenter.Helpers.ScrollingTabOptions();
            @__o_5152630.ButtonLinkId = "scrolling-briefings-btn";
            @__o_5152630.PostUrl = "/Admin/BriefingsUpdate/GetAllBriefings";
            @__o_5152630.DialogId = "edit-dialog";
            @__o_5152630.TabId = "briefings-tree-tab";
            @__o_5152630.ScrollingId = "scrolling-briefings";
            @__o_5152630.ScrollingViewId = "scrolling-briefings-view";
            @__o_5152630.SelectWhenOpen = true;
            @__o_5152630.OnConfirm = "briefingsConfirm";
            Calvanex.UI.LearningCenter.Helpers.ScrollingHelper.ScrollingTab(@__o_5152608, @__o_5152630);
            // Same wiring for instructions, loading from GetAllInstructions and confirming through
            // instructionsConfirm.
            System.Web.Mvc.HtmlHelper<Calvanex.Programs.ViewModels.GetBriefingsViewModel> @__o_5152612 = this.Html;
            Calvanex.UI.LearningCenter.Helpers.ScrollingTabOptions @__o_5152634 = new Calvanex.UI.LearningCenter.Helpers.ScrollingTabOptions();
            @__o_5152634.ButtonLinkId = "scrolling-instructions-btn";
            @__o_5152634.PostUrl = "/Admin/BriefingsUpdate/GetAllInstructions";
            @__o_5152634.DialogId = "edit-dialog";
            @__o_5152634.TabId = "instructions-tree-tab";
            @__o_5152634.ScrollingId = "scrolling-instructions";
            @__o_5152634.ScrollingViewId = "scrolling-instructions-view";
            @__o_5152634.SelectWhenOpen = true;
            @__o_5152634.OnConfirm = "instructionsConfirm";
            Calvanex.UI.LearningCenter.Helpers.ScrollingHelper.ScrollingTab(@__o_5152612, @__o_5152634);
            // The rest of getDataForTrees sets each view's items from the dialog model's attached
            // lists inside a setTimeout with no delay, so they are set only after the current
            // script finishes. The CSV handler ignores clicks while downloadCsvRun is set and
            // clears that flag in complete, after success and failure alike.
            @__output.Write("\r\n\r\n                setTimeout(function () {\r\n                    var briefingsVie" +
                    "w = $(\"#scrolling-briefings-view\")[0];\r\n                    briefingsView.items =" +
                    " rawObject.AttachedBriefingsList;\r\n\r\n                    var instructionsView = " +
                    "$(\"#scrolling-instructions-view\")[0];\r\n                    instructionsView.items" +
                    " = rawObject.AttachedInstructionsList;\r\n                });\r\n            };\r\n\r\n " +
                    "           var downloadCsvRun = false;\r\n\r\n            $(\"#download-briefings-csv" +
                    "\").off().on(\"click\", function () {\r\n                if (downloadCsvRun)\r\n       " +
                    "             return;\r\n\r\n                downloadCsvRun = true;\r\n               " +
                    " $.Calvanex.showLoader();\r\n                var $self = $(this);\r\n                $sel" +
                    "f.attr(\'disabled\', true);\r\n                var viewModel = ko.dataFor($(\"#filter-" +
                    "block\")[0]);\r\n                $.ajax({\r\n                    type: \'GET\',\r\n       " +
                    "             url: \'");
            // The CSV request URL is DownloadBriefingsCSV plus a query built from the filter
            // fields and the table's current sort column and direction.
            @__output.Write(((string)(this.Url.Action("DownloadBriefingsCSV"))));
            @__output.Write(@"?' + convertToRequestFormData(addSortDataToRequest(ko.toJS(viewModel.filterData))),
                    contentType: ""text/csv; charset=utf-8"",
                    success: function (data) {
                        downloadCSV(data, 'briefings.csv');
                    },
                    complete: function () {
                        $.Calvanex.hideLoader();
                        $self.removeAttr(""disabled"");
                        downloadCsvRun = false;
                    }
                });
            });
        });
    </script>
");
        }
        
        /// <summary>
        /// Attaches the main content's render method to its template container.
        /// </summary>
        private void @__BuildControl__bctrl_3(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__bctrl_3));
        }
        
        /// <summary>
        /// Runs base initialization first, then sets the string resource pointer. It then builds
        /// the control tree, which sets the master page and content templates, and finally adds the
        /// file dependencies recorded in the constructor.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(@__fileDependencies);
        }
        
        /// <summary>
        /// Returns a fixed value for this page type.
        /// </summary>
        public override int GetTypeHashCode() {
            return 1648479814;
        }
    }
}

#pragma warning restore 1591
