/*
 * Renders the instructions administration page inside the Programs master layout. It produces a
 * name filter, an instructions table with upload, download, edit and delete actions, three dialogs
 * that each pair a form tab with a profession-picking tab, a question-template upload dialog, and
 * the client script that wires these together. FrameworkInitialize builds the control tree, which
 * registers three content templates; two of them write their markup through render delegates when
 * the page renders. Static fields hold state shared by every instance, and the file dependencies
 * are computed once, by the first instance constructed. The content renderer uses small static
 * factories for scrolling, tab and dialog options, and WriteProfessionTabFooter, which leaves its
 * markup open for the caller to close.
 */
#pragma warning disable 1591

namespace Calvanex.Programs.Views.Instructions {
    
    
    /// <summary>
    ///IndexPage
    ///</summary>
    public class IndexPage : Calvanex.Core.Mvc.CalvanexViewPage<Calvanex.Programs.ViewModels.InstructionsEditViewModel>, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Guards the one-time dependency setup in the constructor; once true, later instances
        /// reuse the stored dependency list.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Static, so one value serves every instance; FrameworkInitialize hands it to
        /// SetStringResourcePointer with offset 0.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Wrapped dependency list for the master page and this view, computed once in the
        /// constructor and added to each instance in FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// Backing store for AutoHandlers; being static, a value set through one instance is seen
        /// by all.
        /// </summary>
        private static int @__autoHandlers;
        
        /// <summary>
        /// Endpoint that every profession tab built by CreateProfessionTab posts to; all three tabs
        /// on the page share it.
        /// </summary>
        private const string ProfessionsPostUrl = "/Admin/Instructions/GetAllProfession";
        
        /// <summary>
        /// Sets the virtual path on each instance. Only the first instance builds the dependency
        /// list, because the static flag is set right after it.
        /// </summary>
        public IndexPage() {
            this.AppRelativeVirtualPath = "~/Views/Instructions/Index.aspx";
            if (!IndexPage.@__initialized) {
                string[] dependencies = new string[] {
                        "/Views/Shared/Programs.master",
                        "~/Views/Instructions/Index.aspx"};
                // The master page comes first and this view second; the wrapped result is stored
                // statically and added to each page in FrameworkInitialize.
                IndexPage.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                IndexPage.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Getter and setter both go through the static field, so this value is per type, not per
        /// instance.
        /// </summary>
        [System.Obsolete]
        protected override int AutoHandlers {
            get {
                return IndexPage.@__autoHandlers;
            }
            set {
                IndexPage.@__autoHandlers = value;
            }
        }
        
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        /// The explicit cast throws InvalidCastException if Context.Profile holds a type other than
        /// DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return (System.Web.Profile.DefaultProfile)this.Context.Profile;
            }
        }
        
        /// <summary>
        /// The master page file is set before any content template is added. Each template name is
        /// matched against a content placeholder of that master page. Only the Css template holds
        /// ready-built literal content; the Js and Content templates register render delegates.
        /// </summary>
        private void @__BuildControlTree(IndexPage @__ctrl) {
            this.MasterPageFile = "/Views/Shared/Programs.master";
            this.InitializeCulture();
            this.AddContentTemplate("Calvanex_Programs_Css", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_17)));
            System.Web.UI.IParserAccessor parser = @__ctrl;
            // Newline literals are added to this page itself, between the content templates, not
            // to any template.
            parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_Programs_Js", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_18)));
            parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_Programs_Content", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_19)));
        }
        
        /// <summary>
        /// Adds the style block as one literal control, giving the questions upload dialog its top
        /// padding.
        /// </summary>
        private void @__BuildControl__bctrl_17(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor parser = @__ctrl;
            parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    <style>\n       #qestions-upload-dialog{\n           padding-top: 10px;\n       }\n    </style>\n"));
        }
        
        /// <summary>
        /// Writes leading whitespace, then has the platform render the extensions registered under
        /// the given path into the Js placeholder.
        /// </summary>
        private void @__Render__bctrl_18(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
            @__output.Write("\n    ");
            Calvanex.UI.Helpers.PlatformExtensions.RenderExtensions(this.Platform, "/calvanex/programs/info/js");
        }
        
        /// <summary>
        /// Uses a render delegate instead of child controls, so the output is produced at render
        /// time, when Platform is available.
        /// </summary>
        private void @__BuildControl__bctrl_18(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__bctrl_18));
        }
        
        /// <summary>
        /// Options for a virtual-scrolling list with search and checkboxes, 330 high and not of
        /// fixed height. The locale is read from the current UI culture at call time, so it follows
        /// the culture of the request. The same id must be passed to CreateProfessionTab for the
        /// list and its tab to match.
        /// </summary>
        private static Calvanex.UI.LearningCenter.Helpers.ScrollingOptions CreateProfessionScrolling(string scrollingId) {
            return new Calvanex.UI.LearningCenter.Helpers.ScrollingOptions {
                Id = scrollingId,
                Search = true,
                Checkboxes = true,
                Height = 330,
                FixedHeight = false,
                Locale = System.Globalization.CultureInfo.CurrentUICulture.Name
            };
        }
        
        /// <summary>
        /// Derives the button and view ids from the scrolling id by suffix; for example,
        /// "scrolling-edit-profession" gives "scrolling-edit-profession-btn" and
        /// "scrolling-edit-profession-view". The page script reads and writes the items of the
        /// "-view" element directly, so these suffixes and the script selectors must change
        /// together.
        /// </summary>
        private static Calvanex.UI.LearningCenter.Helpers.ScrollingTabOptions CreateProfessionTab(string scrollingId, string dialogId, string tabId) {
            return new Calvanex.UI.LearningCenter.Helpers.ScrollingTabOptions {
                ButtonLinkId = scrollingId + "-btn",
                PostUrl = ProfessionsPostUrl,
                DialogId = dialogId,
                TabId = tabId,
                ScrollingId = scrollingId,
                ScrollingViewId = scrollingId + "-view",
                SelectWhenOpen = true
            };
        }
        
        /// <summary>
        /// Returns a new object on each call, so a caller can adjust one dialog, as
        /// CreateInstructionsTable does, without touching the others. Width is given with a unit
        /// and height without one.
        /// </summary>
        private static Calvanex.UI.Helpers.DialogOptions CreateDialogOptions(string title) {
            return new Calvanex.UI.Helpers.DialogOptions {
                Title = title,
                Width = "698px",
                Height = "541"
            };
        }
        
        /// <summary>
        /// Closes the scrolling list's container div and opens a footer with confirm and cancel
        /// buttons under localized labels. It stops inside the cancel button's text span, so every
        /// caller must next write the closing span, button and div tags. The afterApply handlers in
        /// the page script click the cancel-button class programmatically.
        /// </summary>
        private void WriteProfessionTabFooter(System.Web.UI.HtmlTextWriter @__output) {
            @__output.Write("</div>\n                        <div class=\"tab-footer\">\n                            <div class=\"tab-buttons\">\n                                <button type=\"button\" class=\"calvanex-button confirm-button\" role=\"button\" aria-disabled=\"false\">\n                                    <span class=\"calvanex-button-text\">");
            @__output.Write(Calvanex.Programs.I18N.MaterialSettings.Select);
            @__output.Write("</span>\n                                </button>\n                                <button type=\"button\" class=\"calvanex-button cancel-button\" role=\"button\" aria-disabled=\"false\">\n                                    <span class=\"calvanex-button-text\">");
            @__output.Write(Calvanex.Programs.I18N.MaterialSettings.Cancel);
        }
        
        /// <summary>
        /// Table definition for the instructions list. Rows are fetched from GetInstructions, and
        /// the row properties IsLocked and IsAllowEdit decide locking and editability. Rows sort by
        /// Name by default. ProfessionsList is the one column not marked sortable, and it renders
        /// through profession-string-template. The two upload actions name the dialog ids rendered
        /// in the content markup, and the two template actions name the script templates
        /// "download-action" and "upload-action".
        /// </summary>
        private Calvanex.UI.Helpers.TableOptions CreateInstructionsTable() {
            Calvanex.UI.Helpers.DialogOptions eipDialog = CreateDialogOptions("Загрузка инструкции");
            // Only the .eip dialog keeps the form open after submit; when its upload finishes, it
            // calls the client function SaveInstruction.
            eipDialog.DoesNotCloseForm = true;
            
            // ManualLoad stops the table from fetching on its own; the page script calls
            // tableModel.load after the filter from the URL hash has been applied.
            return new Calvanex.UI.Helpers.TableOptions {
                BodyTemplate = "tableInstructionBodyTemplate",
                SelectUrl = this.Url.Action("GetInstructions"),
                RowLocked = "IsLocked",
                RowAllowEdit = "IsAllowEdit",
                DefaultSortColumn = "Name",
                ManualLoad = true,
                Columns = new Calvanex.UI.Helpers.ColumnOptions[] {
                    new Calvanex.UI.Helpers.ColumnOptions("Name", "Наименование", null, true),
                    new Calvanex.UI.Helpers.ColumnOptions("ProfessionsList", "Профессии", null, false) {
                        TemplateId = "profession-string-template"
                    },
                    new Calvanex.UI.Helpers.ColumnOptions("QuestionsCount", "Кол-во вопросов", null, true),
                    new Calvanex.UI.Helpers.ColumnOptions("CreateDate", "Время добавления", null, true)
                },
                TableActions = new Calvanex.UI.Helpers.TableAction[] {
                    new Calvanex.UI.Helpers.FileUploadAction("file-upload-dialog", "template-file-fake-frame", "Загрузить документ", CreateDialogOptions("Загрузка документа"), null) {
                        // Client callback held as a string and emitted into the page; it shows a
                        // success message once a document upload finishes.
                        OnUploaded = "function() { $.Calvanex.showSuccess('Инструкция успешно добавлена') }"
                    },
                    new Calvanex.UI.Helpers.FileUploadAction("eip-upload-dialog", "template-eip-fake-frame", "Загрузить инструкцию (.eip)", eipDialog, null) {
                        OnUploaded = "function() { SaveInstruction() }"
                    }
                },
                Actions = new Calvanex.UI.Helpers.RowAction[] {
                    new Calvanex.UI.Helpers.TemplateAction("download-action"),
                    new Calvanex.UI.Helpers.TemplateAction("upload-action"),
                    new Calvanex.UI.Helpers.EditAction("edit-dialog", CreateDialogOptions("Редактировать"), null),
                    new Calvanex.UI.Helpers.DeleteAction(this.Url.Action("Delete"), Calvanex.Programs.I18N.MaterialSettings.InstructionDeleteConfirm, null, null) {
                        OnDeleted = "function() { $.Calvanex.showSuccess('Инструкция успешно удалена') }"
                    }
                }
            };
        }
        
        /// <summary>
        /// Writes the main content in this order: the table templates partial, the filter block,
        /// the header with the CSV link, the three tabbed dialogs, the questions upload dialog, the
        /// row-action templates, the table, and the page script. Element ids written here are what
        /// the table options and the script look up, so renaming one means renaming it everywhere
        /// it appears.
        /// </summary>
        private void @__Render__bctrl_19(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
            @__output.Write("\n    ");
            System.Web.Mvc.Html.RenderPartialExtensions.RenderPartial(this.Html, "TableInstructionTemplates");
            // Enabled before the partial forms below are rendered, so their form helpers emit
            // client validation metadata, which the question upload script relies on through
            // form.valid().
            this.Html.EnableClientValidation();
            // The filter block is bound by its own ko.applyBindings call on this element, apart
            // from the table's view model; "filter-block" and "download-instructions-csv" are the
            // ids the script uses.
            @__output.Write("<div id=\"filter-block\">\n        <h1>Фильтр (<a href=\"#\" class=\"link-button\" data-bind=\"text: toggleLinkText, click: toggleCollapse\"></a>)\n        </h1>\n        <div class=\"block\">\n            <table class=\"form-table\" data-bind=\"visible: expanded\">\n                <tr>\n                    <th>Наименование</th>\n                    <td>\n                        <input type=\"text\" data-bind=\"value: filterData.Name\"/>\n                    </td>\n                </tr>\n                <tr class=\"last\">\n                    <td colspan=\"2\">\n                        <button type=\"button\" data-bind=\"click: submitFilterData\">Показать</button>\n                        <button type=\"button\" data-bind=\"click: resetFilterData\">Сбросить</button>\n                    </td>\n                </tr>\n            </table>\n        </div>\n    </div>\n    <div class=\"header-block\">\n        <h1>Инструкции</h1>\n        <a href=\"#\" id=\"download-instructions-csv\">");
            @__output.Write(Calvanex.I18N.Briefing.UI.DownloadCSV);
            // "file-upload-dialog" matches the first FileUploadAction, so that table action opens
            // this markup; the hidden second tab holds the profession picker.
            @__output.Write("</a>\n    </div>\n    <div id=\"file-upload-dialog\" class=\"without-padding\">\n        <div class=\"tabs-navigator\">\n            <div class=\"back-container hidden\">\n                <div class=\"back-div icon icon-back icon-back-align\"></div>\n            </div>\n            <div class=\"tab-container\">\n                <div id=\"main-doc-tab\" class=\"tab main-tab\">\n                    <div>\n                        ");
            // Each upload partial gets a fresh, empty view model.
            System.Web.Mvc.Html.RenderPartialExtensions.RenderPartial(this.Html, "FileUpload", new Calvanex.Programs.ViewModels.InstructionsFileUploadViewModel());
            @__output.Write("</div>\n                </div>\n                <div id=\"profession-doc-tree-tab\" class=\"tab not-main-tab\" style=\"display: none\">\n                    <div class=\"tab-view\">\n                        <div class=\"tab-content\">\n                            <h1>");
            @__output.Write(Calvanex.Programs.I18N.MaterialSettings.SelectProfession);
            @__output.Write("</h1>\n                            ");
            // Profession list for the document upload dialog. Its id and the tab id
            // "profession-doc-tree-tab" must match the CreateProfessionTab call that wires this
            // tab in the script.
            Calvanex.UI.LearningCenter.Helpers.ScrollingHelper.VirtualScrolling(this.Html, CreateProfessionScrolling("scrolling-profession-doc"));
            // The footer leaves the cancel button's span open; the literal that follows closes it
            // along with the tab and dialog containers.
            this.WriteProfessionTabFooter(@__output);
            @__output.Write("</span>\n                                </button>\n                            </div>\n                        </div>\n                    </div>\n                </div>\n            </div>\n        </div>\n    </div>\n\n    <div id=\"edit-dialog\" class=\"without-padding\">\n        <div class=\"tabs-navigator\">\n            <div class=\"back-container hidden\">\n                <div class=\"back-div icon icon-back icon-back-align\"></div>\n            </div>\n            <div class=\"tab-container\">\n                <div class=\"tab main-tab\">\n                    <div>\n                        ");
            // The edit form partial is rendered with the page's own model, unlike the upload
            // partials, which receive new models.
            System.Web.Mvc.Html.RenderPartialExtensions.RenderPartial(this.Html, "Edit");
            @__output.Write("</div>\n                </div>\n                <div id=\"profession-tree-edit-tab\" class=\"tab not-main-tab\" style=\"display: none\">\n                    <div class=\"tab-view\">\n                        <div class=\"tab-content\">\n                            <h1>");
            @__output.Write(Calvanex.Programs.I18N.MaterialSettings.SelectProfession);
            @__output.Write("</h1>\n                            ");
            // Profession list for the edit dialog. Its "-view" element is filled by the afterApply
            // handler and read back by beforeSubmit.
            Calvanex.UI.LearningCenter.Helpers.ScrollingHelper.VirtualScrolling(this.Html, CreateProfessionScrolling("scrolling-edit-profession"));
            this.WriteProfessionTabFooter(@__output);
            // "eip-upload-dialog" matches the second FileUploadAction, the one that keeps the form
            // open.
            @__output.Write("</span>\n                                </button>\n                            </div>\n                        </div>\n                    </div>\n                </div>\n            </div>\n        </div>\n    </div>\n\n    <div id=\"eip-upload-dialog\" class=\"without-padding\">\n        <div class=\"tabs-navigator\">\n            <div class=\"back-container hidden\">\n                <div class=\"back-div icon icon-back icon-back-align\"></div>\n            </div>\n            <div class=\"tab-container\">\n                <div id=\"main-tab\" class=\"tab main-tab\">\n                    <div>\n                        ");
            System.Web.Mvc.Html.RenderPartialExtensions.RenderPartial(this.Html, "EipUpload", new Calvanex.Programs.ViewModels.InstructionsEipUploadViewModel());
            @__output.Write("</div>\n                </div>\n                <div id=\"profession-tree-tab\" class=\"tab not-main-tab\" style=\"display: none\">\n                    <div class=\"tab-view\">\n                        <div class=\"tab-content\">\n                            <h1>");
            @__output.Write(Calvanex.Programs.I18N.MaterialSettings.SelectProfession);
            @__output.Write("</h1>\n                            ");
            // Profession list for the .eip dialog. Its view items are cleared in that dialog's
            // afterApply handler.
            Calvanex.UI.LearningCenter.Helpers.ScrollingHelper.VirtualScrolling(this.Html, CreateProfessionScrolling("scrolling-profession"));
            this.WriteProfessionTabFooter(@__output);
            @__output.Write("</span>\n                                </button>\n                            </div>\n                        </div>\n                    </div>\n                </div>\n            </div>\n        </div>\n    </div>\n\n    <div id=\"qestions-upload-dialog\">\n        ");
            // Question template upload form. The script looks up its form id
            // "question-template-file-from" and the iframe "qestion-template-file-fake-frame", so
            // the partial must keep both ids.
            System.Web.Mvc.Html.RenderPartialExtensions.RenderPartial(this.Html, "QuestionTmplateUpload", new Calvanex.Programs.ViewModels.InstructionsTemplateUploadViewModel());
            @__output.Write("</div>\n\n    <script type=\"text/html\" id=\"download-action\">\n        <a class=\"icon icon-info action\" title=\"Выгрузить инструкцию\" \n            data-bind=\"attr: { href: '");
            // The download link is this action's URL followed by "/" and the row's Id, joined on
            // the client when the row is bound.
            @__output.Write(this.Url.Action("Download"));
            // The upload row action opens the questions dialog for the clicked row through
            // showUploadDialog.
            @__output.Write("/' + $data.Id() }\">\n        </a>\n    </script>\n\n    <script type=\"text/html\" id=\"upload-action\">\n        <a class=\"icon icon-download action\" title=\"Загрузить тестовые задания\" href=\"#\"\n            data-bind=\"click: function () { \n                showUploadDialog($data);\n            }\">\n        </a>\n    </script>\n\n    <script id=\"profession-string-template\" type=\"text/html\">\n        <span data-bind=\"text: $data.ProfessionsList().split('");
            // The model's separator is written into the template, which splits ProfessionsList on
            // it and joins the parts with ", ". For example, with separator ";" the value "A;B"
            // shows as "A, B".
            @__output.Write(this.Model.ProfessionsListSeparator);
            @__output.Write("').join(', ')\"></span>\n    </script>\n\n    <div class=\"block\">\n        ");
            // The table gets the id "instructions"; addSortDataToRequest and the ready handler
            // look it up there to reach its sorting state and view model.
            Calvanex.UI.Helpers.TableHelpers.Table(this.Html, this.CreateInstructionsTable(), new { id = "instructions" });
            // showUploadDialog resets the form and error blocks, titles the dialog with the row
            // name, stores the row model on the dialog, and enables Download only when a template
            // exists. The upload button validates, writes the row Id into the hidden field, adds a
            // loader, disables the buttons, and submits the form into the iframe. When the iframe
            // loads, its body text is parsed as JSON. An errorMessage shows a dialog, an
            // errorsList becomes a table with first and last row classes, and otherwise the row's
            // count and template flag are updated. Edit beforeSubmit joins the profession ids with
            // "#-#" and cuts the trailing three characters: ids 5 and 7 give "5#-#7#-#", then
            // "5#-#7".
            @__output.Write("</div>\n    <script type=\"text/javascript\">\n        function addSortDataToRequest(data) {\n            var vm = ko.dataFor($(\"#instructions\")[0]);\n            data.SortColumn = vm.sorting().name;\n            data.SortAsc = vm.sorting().asc;\n            return data;\n        };\n\n        function showUploadDialog(data) {\n            $(\"#question-template-file-from\")[0].reset();\n            var dialogWindow = $(\"#qestions-upload-dialog\").parent();\n            var downloadBtn = dialogWindow.find(\"div.calvanex-dialog-buttonpane button.calvanex-button\").last();\n            $(\"#qestions-upload-dialog div.error-collpsible-block\").empty();\n            dialogWindow.find(\"span.calvanex-dialog-title\").text(data.Name());\n            dialogWindow.find('.calvanex-dialog-buttonpane button')\n                .olimpbutton('option', 'disabled', false);\n            $(\"#qestions-upload-dialog\").data(\"itemModel\", data);\n            $(\"#qestions-upload-dialog div.error-block\").hide();\n\n            if (data.HasQuestionTemplate()) {\n                $(\"#qestions-upload-dialog div.template-block\").show();\n                $(\"#question-count-td\").text(data.QuestionsCount());\n                downloadBtn.olimpbutton('option', 'disabled', false);\n            }\n            else {\n                $(\"#qestions-upload-dialog div.template-block\").hide();\n                downloadBtn.olimpbutton('option', 'disabled', true);\n            }\n\n            $(\"#qestions-upload-dialog\").olimpdialog('open');\n        }\n\n        $(function () {\n            var afterUpdateStatus = localStorage.getItem('jobStatus');\n            if (afterUpdateStatus !== null && afterUpdateStatus) {\n                $.Calvanex.showSuccess('Инструкция успешно загружена либо обновлена');\n                localStorage.removeItem('jobStatus');\n            }\n\n            function EnableDialogButtons(dialog, hasQuestionTemplate) {\n                if (hasQuestionTemplate) {\n                    dialog.parent().find('.calvanex-dialog-buttonpane button')\n                        .olimpbutton('option', 'disabled', false);\n                }\n                else\n                    dialog.parent().find('.calvanex-dialog-buttonpane button').first()\n                        .olimpbutton('option', 'disabled', false);\n            }\n\n            $(\"#qestions-upload-dialog\").olimpdialog({\n                autoOpen: false,\n                draggable: false,\n                resizable: false,\n                modal: true,\n                minHeight: 736,\n                minWidth: 854,\n                height: 736,\n                buttons: {\n                    'Загрузить': function () {\n                        var form = $(\"#question-template-file-from\"),\n                            iframe = $('#qestion-template-file-fake-frame'),\n                            dialog = $('#qestions-upload-dialog'),\n                            wrapper = $(\"#qestions-upload-dialog .form-content-wrapper\");\n\n                        form.find('.field-validation-error').empty();\n                        form.validate().resetForm();\n\n                        if (!form.valid())\n                            return;\n\n                        var model = dialog.data('itemModel');\n                        $(\"#qestions-upload-dialog input[name=Id]\").val(model.Id());\n\n                        var loadWrapper = $('<div></div>').addClass(\"loader-wrapper\");\n                        var loadBlock = $('<div></div>').addClass(\"loader-block loading-icon\");\n                        loadBlock.appendTo(loadWrapper);\n                        loadWrapper.appendTo(wrapper);\t\n                        \n                        iframe.off(\"load\").on(\"load\", function () {\n                            var doc = $.browser.msie\n                                ? document.frames[iframe[0].name].document\n                                : iframe[0].contentDocument;\n                            var text = undefined;\n\n                            if (!!doc && !!doc.body) {\n                                text = doc.body.innerText || doc.body.textContent;\n                                try {\n                                    text = $.parseJSON(text);\n                                } catch (e) {\n                                    text = undefined;\n                                }\n                            }\n\n                            loadWrapper.remove();\n\n                            if (text) {\n                                $(\"#qestions-upload-dialog div.template-block\").show();\n                                var questionCount = text.questionCount || 0;\n                                $(\"#question-count-td\").text(questionCount);\n\n                                var errorCollapsibleBlock = $('#qestions-upload-dialog div.error-collapsible-block');\n                                errorCollapsibleBlock.empty();\n\n                                if (text.errorMessage) {\n                                    $.Calvanex.showDialog(text.errorMessage, \"Ошибка\");\n                                    EnableDialogButtons(dialog, model.HasQuestionTemplate());\n                                }\n                                else if (text.errorsList && text.errorsList.length > 0) {\n                                    var errorTable = $('<table></table>').addClass('form-table');\n\n                                    $.each(text.errorsList, function (i, e) {\n                                        var tr = $('<tr></tr>');\n\n                                        if (i == 0)\n                                            tr.addClass('first');\n\n                                        if (i == text.errorsList.length - 1)\n                                            tr.addClass('last');\n\n                                        var th = $('<th></th>').text(e);\n                                        th.appendTo(tr);\n                                        tr.appendTo(errorTable);\n                                    });\n\n                                    errorTable.appendTo(errorCollapsibleBlock);\n                                    $(\"#qestions-upload-dialog div.error-block\").show();\n                                    EnableDialogButtons(dialog, model.HasQuestionTemplate());\n\n                                }\n                                else {\n                                    $(\"#qestions-upload-dialog div.error-block\").hide();\n\n                                    model.QuestionsCount(questionCount);\n                                    model.HasQuestionTemplate(true);\n                                    EnableDialogButtons(dialog, true);\n                                }\n                            }\n                            else {\n                                $.Calvanex.showDialog(\"Возникла непредвиденная ошибка\", \"Ошибка\");\n                                EnableDialogButtons(dialog, model.HasQuestionTemplate());\n                            }\n                        });\n\n                        dialog.parent().find('.calvanex-dialog-buttonpane button')\n                            .olimpbutton('option', 'disabled', true);\n\n                        form.submit();\n                    },\n                    'Скачать': function () {\n                        var model = $('#qestions-upload-dialog').data('itemModel');\n                        window.location = '/Admin/Instructions/DownloadUploadedTemplate/' + model.Id();\n                    }\n                }\n            });\n\n            $('#edit-dialog').bind('afterSubmit', function(ev, data) {\n                !data.isNew && $.Calvanex.showSuccess('Данные инструкции успешно обновлены');\n            });\n\n            $('#edit-dialog').bind('beforeSubmit', function () {\n                var professionView = $(\"#scrolling-edit-profession-view\")[0];\n                var items = professionView.items;\n                var professionsList = \"\";\n\n                if (items && items.length > 0) {\n                    for (var i = 0; i < items.length; i++)\n                        professionsList += items[i].id + \"#-#\";\n\n                    professionsList = professionsList.substring(0, professionsList.length - 3);\n                }\n\n                $(\"#edit-selected-profesions\").val(professionsList);\n            });\n\n            $('#edit-dialog').bind('afterApply', function () {\n                var params = {\n                    data: ko.dataFor(this).Id()\n                };\n\n                $.post('/Admin/Instructions/GetProfessionsForInstruction', params, function (json) {\n                    var preshiftBriefingView = $(\"#scrolling-edit-profession-view\")[0];\n                    preshiftBriefingView.items = json;\n                });\n\n                ");
            // Called while the script is inside the edit dialog's afterApply handler, so this tab
            // wiring runs each time that handler fires, after the professions request has been
            // sent.
            Calvanex.UI.LearningCenter.Helpers.ScrollingHelper.ScrollingTab(this.Html, CreateProfessionTab("scrolling-edit-profession", "edit-dialog", "profession-tree-edit-tab"));
            @__output.Write("\n            });\n\n            ");
            // Wires the .eip dialog's profession tab at the level of the ready handler, so it runs
            // once on page load.
            Calvanex.UI.LearningCenter.Helpers.ScrollingHelper.ScrollingTab(this.Html, CreateProfessionTab("scrolling-profession", "eip-upload-dialog", "profession-tree-tab"));
            // After apply, the .eip dialog clears its selected professions and clicks the tab's
            // cancel button, which WriteProfessionTabFooter rendered.
            @__output.Write("\n\n            $('#eip-upload-dialog').bind('afterApply', function () {\n                var professionView = $(\"#scrolling-profession-view\")[0];\n                professionView.items = [];\n\n                $('#profession-tree-tab').find('button.cancel-button')[0].click();\n            });\n\n            ");
            // Wires the document upload dialog's profession tab once on page load, using the ids
            // rendered in that dialog.
            Calvanex.UI.LearningCenter.Helpers.ScrollingHelper.ScrollingTab(this.Html, CreateProfessionTab("scrolling-profession-doc", "file-upload-dialog", "profession-doc-tree-tab"));
            // The filter keeps Name in the URL hash. deserializeFilterData drops the leading "#"
            // and takes the first comma-separated part, so "#abc" restores "abc". The hash is
            // applied before the bindings, then submitFilterData passes the filter to the table
            // and rewrites the hash, and only then does tableModel.load run, which matches
            // ManualLoad. The CSV click is ignored while downloadCsvRun is true; the complete
            // callback clears the flag, hides the loader and re-enables the link, whether the
            // request succeeded or failed.
            @__output.Write("\n\n            $('#file-upload-dialog').bind('afterApply', function () {\n                var professionView = $(\"#scrolling-profession-doc-view\")[0];\n                professionView.items = [];\n\n                $('#profession-doc-tree-tab').find('button.cancel-button')[0].click();\n            });\n\n            var block = $('#filter-block'),\n                tableModel = $('#instructions').data('viewModel'),\n                viewModel = {\n                    filterData: {\n                        Name: ko.observable()\n                    },\n                    serializeFilterData: function() {\n                        return [this.filterData.Name()].join(',');\n                    },\n                    deserializeFilterData: function(hash) {\n                        if (!hash) return;\n\n                        var parts = hash.substring(1).split(',');\n                        this.filterData.Name(parts[0]);\n                    },\n                    submitFilterData: function() {\n                        tableModel.requestData(ko.toJS(this.filterData));\n\n                        window.location.hash = this.serializeFilterData();\n                    },\n                    resetFilterData: function() {\n                        this.filterData.Name('');\n                        this.submitFilterData();\n                    },\n                    expanded: ko.observable(false),\n                    toggleCollapse: function() {\n                        this.expanded(!this.expanded());\n                        return false;\n                    }\n                };\n            viewModel.toggleLinkText = ko.computed(function() {\n                return this.expanded() ? 'скрыть' : 'показать';\n            }, viewModel);\n\n            viewModel.deserializeFilterData(decodeURIComponent(window.location.hash));\n\n            $('button').olimpbutton();\n\n            ko.applyBindings(viewModel, block[0]);\n\n            viewModel.submitFilterData();\n            tableModel.load();\n\n            var downloadCsvRun = false;\n\n            $(\"#download-instructions-csv\").off().on(\"click\", function () {\n                if (downloadCsvRun)\n                    return;\n\n                downloadCsvRun = true;\n                $.Calvanex.showLoader();\n                var $self = $(this);\n                $self.attr('disabled', true);\n                var viewModel = ko.dataFor($(\"#filter-block\")[0]);\n                $.ajax({\n                    type: 'GET',\n                    url: '");
            // The CSV request URL is this action, followed by "?" and the current filter plus the
            // table's sort column and direction as query data.
            @__output.Write(this.Url.Action("DownloadInstructionsCSV"));
            @__output.Write("?' + convertToRequestFormData(addSortDataToRequest(ko.toJS(viewModel.filterData))),\n                    contentType: \"text/csv; charset=utf-8\",\n                    success: function (data) {\n                        downloadCSV(data, 'briefing-instructions.csv');\n                    },\n                    complete: function () {\n                        $.Calvanex.hideLoader();\n                        $self.removeAttr(\"disabled\");\n                        downloadCsvRun = false;\n                    }\n                });\n            });\n        });\n    </script>\n");
        }
        
        /// <summary>
        /// Registers the content render delegate; the markup is written only when this placeholder
        /// renders.
        /// </summary>
        private void @__BuildControl__bctrl_19(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__bctrl_19));
        }
        
        /// <summary>
        /// The base initialization runs first, then the string resource pointer is set, then the
        /// control tree with its content templates is built. The file dependencies added last are
        /// the static list the constructor has already computed.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(IndexPage.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(IndexPage.@__fileDependencies);
        }
        
        /// <summary>
        /// Returns a constant, so every instance reports the same type hash.
        /// </summary>
        public override int GetTypeHashCode() {
            return 1349257946;
        }
    }
}

#pragma warning restore 1591
