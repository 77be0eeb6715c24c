/*
 * Produces the data-set management page as a content page of the Normative master.
 * FrameworkInitialize sets the master and culture, then binds three content placeholders to render
 * delegates that run later, when the master renders. RenderCss and RenderJs add platform
 * extensions for the data-set path. RenderJs also passes a set of controller action URLs to
 * $.Calvanex.Normative.DataSet.setup and defines the Knockout templates that RenderContent's
 * markup refers to by name. RenderContent writes the selections catalogue, an empty questions
 * area, the copy dialog and the copy and delete buttons, with labels taken from the Selection
 * resources.
 */
namespace Calvanex.Normative.Views.ManageDataSet {
    using System.Web.SessionState;
    using System.Web.UI;
    using Calvanex.UI.Helpers;
    using Selection = Calvanex.I18N.Calvanex.Selection;

    public class IndexPage : Calvanex.Core.Mvc.CalvanexViewPage, IRequiresSessionState {
        /// <summary>
        /// This runs before PreInit, the last point at which MasterPageFile may be assigned;
        /// ASP.NET throws if the master page is changed after PreInit.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            MasterPageFile = "/Views/Shared/Normative.master";
            InitializeCulture();
            // Each key names a ContentPlaceHolder in the master. The builder only attaches a
            // render delegate, so the placeholder's output comes entirely from that delegate
            // writing to the writer at render time.
            AddContentTemplate("Calvanex_Normative_Css", new CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(RenderCss)));
            AddContentTemplate("Calvanex_Normative_Js", new CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(RenderJs)));
            AddContentTemplate("Calvanex_Normative_Content", new CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(RenderContent)));
            // Turns on request validation for this request, so later reads of the form, query
            // string and cookie collections are checked, and ASP.NET raises an exception on
            // content it treats as dangerous.
            Request.ValidateInput();
        }

        /// <summary>
        /// Writes into the CSS placeholder. The extension call gets the platform and the path but
        /// not the writer. The inline style is added only when the product reports that a
        /// subscription banner is needed.
        /// </summary>
        private void RenderCss(HtmlTextWriter output, Control container) {
            output.Write("\n    ");
            PlatformExtensions.RenderExtensions(Platform, "/calvanex/normative/dataSet/css");
            // When this is true, html, body and .wrapper are forced to full height, and #main is
            // sized to 100% of its parent minus 192px (a 900px parent gives 708px). The catalogue
            // and the questions table are also placed 10px from the top.
            if (ProductInfo.IsNeedSubscriptionBanner()) {
                output.Write("<style>\n        html, body, .wrapper {\n            height: 100% !important;\n            position: relative !important;\n        }\n\n        #main {\n            position: relative;\n            height: calc(100% - 192px);\n        }\n\n        #selections-catalogue-container,#table-with-questions {\n            top: 10px;\n        }\n    </style>\n    ");
            }
        }

        /// <summary>
        /// Writes the script placeholder: platform extensions for the data-set script path, then
        /// the setup call, then four text/html script blocks. The browser does not run these
        /// blocks, and Knockout finds them by id.
        /// </summary>
        private void RenderJs(HtmlTextWriter output, Control container) {
            output.Write("\n\n    ");
            PlatformExtensions.RenderExtensions(Platform, "/calvanex/normative/dataSet/js");
            // Each URL comes from Url.Action with only an action name, so it resolves against the
            // controller of the current request, and it is written inside a single-quoted
            // JavaScript string. The keys do not always match the action names: getSelectionsUrl
            // points to GetSelectionTopics and deleteQuestionsUrl points to Delete.
            output.Write("<script type=\"text/javascript\">\n        $.Calvanex.Normative.DataSet.setup({\n            getTopicQuestionsForDocumentUrl: '");
            output.Write(Url.Action("GetTopicQuestionsForDocument"));
            output.Write("',\n            getTopicQuestionsContentContainerUrl: '");
            output.Write(Url.Action("GetTopicQuestionsContentContainer"));
            output.Write("',\n            getTopicQuestionsTreeUrl: '");
            output.Write(Url.Action("GetTopicQuestionsTree"));
            output.Write("',\n            getSelectionsUrl: '");
            output.Write(Url.Action("GetSelectionTopics"));
            output.Write("',\n            getTopicQuestionsTableUrl: '");
            output.Write(Url.Action("GetTopicQuestionsTable"));
            output.Write("',\n            addTopicUrl: '");
            output.Write(Url.Action("AddTopic"));
            output.Write("',\n            deleteTopicUrl: '");
            output.Write(Url.Action("DeleteTopic"));
            output.Write("',\n            saveSelectionUrl: '");
            output.Write(Url.Action("SaveSelection"));
            output.Write("',\n            saveTopicUrl: '");
            output.Write(Url.Action("SaveTopic"));
            output.Write("',\n            addSelectionUrl: '");
            output.Write(Url.Action("AddSelection"));
            output.Write("',\n            deleteSelectionUrl: '");
            output.Write(Url.Action("DeleteSelection"));
            output.Write("',\n            deleteQuestionsUrl: '");
            output.Write(Url.Action("Delete"));
            output.Write("',\n            copyQuestionsUrl: '");
            output.Write(Url.Action("CopyQuestions"));
            output.Write("',\n            copyTopicsToTopicUrl: '");
            output.Write(Url.Action("CopyTopicsToTopic"));
            output.Write("',\n            copyTopicsToSelectionUrl: '");
            output.Write(Url.Action("CopyTopicsToSelection"));
            output.Write("',\n            copySelectionsUrl: '");
            output.Write(Url.Action("CopySelections"));
            // nodeTemplate draws one selection. Its checkbox adds the selection object itself to
            // $root.chosenSelections. The editing flag switches between the name with an edit icon
            // and a text input with a save icon. The children are rendered with topicTemplate over
            // templateData and are visible only while expanded.
            output.Write("'\n        });\n    </script>\n    \n    <script id=\"nodeTemplate\" type=\"text/html\">\n        <li data-bind=\"attr: { 'class': listItemClass }\">\n            <div class=\"node-caption\">\n                <div data-bind=\"attr: { 'class': expandeeClass }, click: $root.toggleExpand\"></div>\n                <div class=\"gap\">&nbsp;</div>\n                <div class=\"node-name\">\n                    <input type=\"checkbox\" data-bind=\"checkedValue: $data, checked: $root.chosenSelections\" />\n                    <span title=\"");
            output.Write(Selection.AddTopic);
            output.Write("\" class=\"icon catalogue-icon icon-add\" data-bind=\"click: addTopic\"></span>\n                                    \n                    <!-- ko ifnot: editing -->\n                        <span title=\"");
            output.Write(Selection.Edit);
            output.Write("\" class=\"icon catalogue-icon icon-pencil-active\" data-bind=\"click: $root.toggleEditing\"></span>\n                        <span class=\"selection-name\" style=\"cursor: default; float:none;\" data-bind=\"text: name, attr: { 'class': highlight }\"></span>\n                    <!-- /ko -->\n                    <!-- ko if: editing -->\n                        <span title=\"");
            output.Write(Selection.Save);
            // copySelectionTemplate and copyTopicTemplate build the target tree of the copy
            // dialog. Every radio in both shares the name copyQuestionsTarget, so only one target
            // is chosen across all selections and topics; its value is an object with type
            // SELECTIONS or TOPICS and an id. topicTemplate, the topic row of the main tree, puts
            // the topic itself into $root.chosenTopics and opens its questions through
            // $parent.showQuestions.
            output.Write("\" class=\"icon catalogue-icon icon-save\" data-bind=\"click: saveSelection\"></span>\n                        <input class=\"text-input\" data-bind=\"value: name\" />\t\t\n                    <!-- /ko -->\n                </div>\n            </div>\n            <div style=\"clear: both\"></div>\n            <ul data-bind=\"template: { name: 'topicTemplate', foreach: templateData }, attr: { 'class': subListClass }, visible: expanded\"></ul>\n        </li>\n    </script>\n    \n    <script id=\"copySelectionTemplate\" type=\"text/html\">\n        <li data-bind=\"attr: { 'id': 'selection-' + id() + '-li', 'class': listItemClass }\">\n            <div class=\"node-caption\">\n                <div data-bind=\"attr: { 'class': expandeeClass }, click: $root.toggleExpand\"></div>\n                <div class=\"gap\">&nbsp;</div>\n                <div class=\"node-name\">\n                    <input type=\"radio\" name=\"copyQuestionsTarget\" data-bind=\"checkedValue: { type: 'SELECTIONS', id: id() }, checked: $root.chosenTarget\" />\n                    <span class=\"selection-name\" style=\"cursor: default; float:none;\" data-bind=\"text: name, attr: { 'id': 'copy-dialog-tree-selection-' + id(), 'class': highlight }\"></span>\n                </div>\n            </div>\n            <div style=\"clear: both\"></div>\n            <ul data-bind=\"template: { name: 'copyTopicTemplate', foreach: templateData }, attr: { 'class': subListClass }, visible: expanded\"></ul>\n        </li>\n    </script>\n\n    <script id=\"topicTemplate\" type=\"text/html\">\n        <li data-bind=\"attr: { 'class': listItemClass }\">\n            <div class=\"node-caption\">\n                <div class=\"gap\" style=\"width: 18px;\">&nbsp;</div>\n                <div class=\"topic-name\">\n                    <input type=\"checkbox\" data-bind=\"checkedValue: $data, checked: $root.chosenTopics\" />\n                    <!-- ko ifnot: editing -->\n                        <span title=\"");
            output.Write(Selection.Edit);
            // copyTopicTemplate reads id as a plain value, while copySelectionTemplate calls id().
            // The selection data therefore exposes id as a function and the topic data exposes it
            // as a value, so a change to either model needs the matching template change.
            output.Write("\" class=\"icon catalogue-icon icon-pencil-active\" data-bind=\"click: $root.toggleEditing\"></span>\n                        <a href=\"#\" style=\"margin: -3px 0 3px 0; float: none;\" data-bind=\"text: name, click: $parent.showQuestions, attr: { 'class': highlight }\"></a>\n                    <!-- /ko -->\n                    <!-- ko if: editing -->\n                        <span title=\"");
            output.Write(Selection.Save);
            output.Write("\" class=\"icon catalogue-icon icon-save\" data-bind=\"click: saveTopic\"></span>\n                        <input class=\"text-input\" data-bind=\"value: name\" />\n                    <!-- /ko -->\n                </div>\n            </div>\n            <div style=\"clear: both\"></div>\n        </li>\n    </script>\n    \n    <script id=\"copyTopicTemplate\" type=\"text/html\">\n        <li data-bind=\"attr: { 'id': 'topic-' + id + '-li', 'class': listItemClass }\">\n            <div class=\"node-caption\">\n                <div class=\"gap\">&nbsp;</div>\n                <div class=\"topic-name\">\n                    <input type=\"radio\" name=\"copyQuestionsTarget\" data-bind=\"checkedValue: { type: 'TOPICS', id: id }, checked: $root.chosenTarget\" />\n                    <span style=\"margin: -3px 0 3px 0; float: none;\" data-bind=\"text: name, click: $parent.showQuestions, attr: { 'id': 'copy-dialog-tree-topic-' + id, 'class': highlight }\"></span>\n                </div>\n            </div>\n            <div style=\"clear: both\"></div>\n        </li>\n    </script>\n");
        }

        /// <summary>
        /// Writes the body placeholder. The catalogue list and the copy dialog tree both iterate
        /// the same selections collection, but through different templates: nodeTemplate and
        /// copySelectionTemplate. #table-with-questions is left empty here.
        /// </summary>
        private void RenderContent(HtmlTextWriter output, Control container) {
            output.Write("\t\n    <div id=\"selections-catalogue-container\">\n        <h1>");
            output.Write(Selection.WorkingWithSelections);
            output.Write("</h1>\n\n        <div id=\"selections-catalogue\">\n            <a title=\"");
            output.Write(Selection.Add);
            output.Write("\" href=\"#\" class=\"add-selection-link\" data-bind=\"click: addSelection\"><span style=\"display: inline;\" class=\"icon catalogue-icon icon-add\"></span>");
            output.Write(Selection.Add);
            // The source type radios carry SELECTIONS, TOPICS and QUESTIONS; the first two are the
            // same strings the target radios use as types. The close icon of the warning box calls
            // firstNotificationBoxVisible with false, which in Knockout writes that value into the
            // observable and hides the box.
            output.Write("</a>\n\n            <ul class=\"catalogue without-checkboxes\" data-bind=\"template: { name: 'nodeTemplate', foreach: selections }\"></ul>\n         </div>\n    </div>\n    \n    <div id=\"table-with-questions\"></div>\n    \n    <div id=\"copy-dialog\">\n        <div id=\"copy-dialog-content\">\n            \n            <h1>");
            output.Write(Selection.CopySourceType);
            output.Write("</h1>\n            \n            <input type=\"radio\" name=\"sourceType\" value=\"SELECTIONS\" data-bind=\"checked: sourceType\" />");
            output.Write(Selection.Selections);
            output.Write("\n            <input type=\"radio\" name=\"sourceType\" value=\"TOPICS\" data-bind=\"checked: sourceType\" />");
            output.Write(Selection.Topics);
            output.Write("\n            <input type=\"radio\" name=\"sourceType\" value=\"QUESTIONS\" data-bind=\"checked: sourceType\" />");
            output.Write(Selection.Questions);
            output.Write("\n\n            <div class=\"notification-box-warning\" data-bind=\"visible: firstNotificationBoxVisible\">\n                ");
            output.Write(Selection.ChosenItemsCount);
            output.Write(" <span data-bind=\"text: sourceTypeNameGenitive\"></span>: <b><span data-bind=\"text: chosenListCount\"></span></b>.\n                <div style=\"float: right; padding-top: 4px;\"><span data-bind=\"click: firstNotificationBoxVisible.bind($data, false)\" style=\"cursor: pointer\" class=\"icon icon-close\"></span></div>\n            </div>\n        \n            <h1>");
            output.Write(Selection.CopyTarget);
            // The error box shows one of two messages. With no chosen items it shows NotSelected
            // followed by the singular source type name. With items chosen it shows the
            // UnreachableTarget translation only when unreachableTarget is true, and fills in
            // targetTypeName from the view model.
            output.Write("</h1>\n            \n            <div class=\"notification-box-error\" data-bind=\"visible: secondNotificationBoxVisibleComputed\">\n                <!-- ko ifnot: chosenListCount() -->\n                ");
            output.Write(Selection.NotSelected);
            // The search input writes searchingFilter after every keydown, and the icon runs
            // manuallySearchSelectionsAndTopics. The top offset of the dialog tree comes from
            // dialogTreePositionTop. Both buttons are enabled by the same IsCopyOrDeleteAllowed
            // check and get the disabled class when it is false.
            output.Write(" <span data-bind=\"text: sourceTypeNameGenitiveOne\"></span>.\n                <!-- /ko -->\n                \n                <!-- ko if: chosenListCount() -->\n                    <!-- ko if: unreachableTarget -->\n                        <span data-bind=\"text: $.i18n.t('Calvanex.Normative.I18N:UnreachableTarget', { 'targetTypeName': targetTypeName() })\"></span>\n                    <!-- /ko -->\n                <!-- /ko -->\n                <div style=\"float: right; padding-top: 4px;\"><span data-bind=\"click: secondNotificationBoxVisible.bind($data, false)\" style=\"cursor: pointer\" class=\"icon icon-close\"></span></div>\n            </div>\n        \n            <span data-bind=\"text: chosenTarget.id\"></span>\n                \n            <!-- TODO: wrap this as control -->\n            <table class=\"search-box-wrapper\">\n                <tbody>\n                    <tr>\n                        <td>\n                            <input data-bind=\"value: searchingFilter, valueUpdate: 'afterkeydown'\"/>\n                        </td>\n                        <td class=\"search-box-button-wrap\">\n                            <div data-bind=\"click: manuallySearchSelectionsAndTopics\" class=\"icon icon-search search-box-button-icon\"></div>\n                        </td>\n                    </tr>\n                </tbody>\n            </table>\n            <div id=\"copy-dialog-tree\" data-bind=\"style: { top: dialogTreePositionTop() }\">\n                <ul class=\"catalogue without-checkboxes\" data-bind=\"template: { name: 'copySelectionTemplate', foreach: selections }\"></ul>    \n            </div>\n        \n            \n        </div>\n    </div>\n    \n    <div id=\"copy-dialog-open-buttons\" class=\"button-float-container\">\n        <div>\n            <button data-bind=\"enable: IsCopyOrDeleteAllowed, css: { 'calvanex-button-disabled': !IsCopyOrDeleteAllowed() }, click: openDialog\">");
            output.Write(Selection.Copy);
            output.Write("</button>\n            <button data-bind=\"enable: IsCopyOrDeleteAllowed, css: { 'calvanex-button-disabled': !IsCopyOrDeleteAllowed() },  click: removeSelected\">");
            output.Write(Selection.Delete);
            output.Write("</button>\n        </div>\n    </div>\n");
        }

        /// <summary>
        /// Returns a fixed value instead of deriving one from the type.
        /// </summary>
        public override int GetTypeHashCode() {
            return 232280646;
        }
    }
}
