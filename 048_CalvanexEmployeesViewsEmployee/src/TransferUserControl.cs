/*
 * Renders the dialog used to move selected employees to another group, along with the script that
 * drives it. __RenderTree writes a script block that builds a Knockout view model and a modal
 * dialog, followed by the dialog markup. The markup has a node drop-down and a group picker built
 * from scrolling helpers. Server values such as the serialized node-name map, localized labels and
 * the action URL are written into the script text as it renders. A caller hands its selection to
 * window.employeeTransfer, which opens the dialog. The Transfer button posts NodeId, GroupId and
 * the employee IDs, then removes the transferred IDs from the caller's selection.
 * FrameworkInitialize installs __RenderTree as the only render delegate.
 */
#pragma warning disable 1591

namespace Calvanex.Employees.Views.Employee {
    #line 1 "..\..\Employee\Transfer.ascx"
    
    #line default
    #line hidden
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Web;
    using System.Web.DynamicData;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    
    
    #line 2 "..\..\Employee\Transfer.ascx"
    using Calvanex.Core;
    
    #line default
    #line hidden
    
    
    #line 3 "..\..\Employee\Transfer.ascx"
    
    #line default
    #line hidden
    
    
    #line 4 "..\..\Employee\Transfer.ascx"
    
    #line default
    #line hidden
    
    
    #line 5 "..\..\Employee\Transfer.ascx"
    using Calvanex.Core.Mvc;
    
    #line default
    #line hidden
    
    
    #line 7 "..\..\Employee\Transfer.ascx"
    using Calvanex.Domain.Catalogue;
    
    #line default
    #line hidden
    
    
    #line 8 "..\..\Employee\Transfer.ascx"
    
    #line default
    #line hidden
    
    
    #line 9 "..\..\Employee\Transfer.ascx"
    
    #line default
    #line hidden
    
    
    #line 10 "..\..\Employee\Transfer.ascx"
    
    #line default
    #line hidden
    using JALNOTIX.Core;
    
    
    #line 11 "..\..\Employee\Transfer.ascx"
    using UI = Calvanex.UI;
    
    #line default
    #line hidden
    
    
    #line 12 "..\..\Employee\Transfer.ascx"
    
    #line default
    #line hidden
    
    
    #line 13 "..\..\Employee\Transfer.ascx"
    
    #line default
    #line hidden
    
    
    #line 14 "..\..\Employee\Transfer.ascx"
    
    #line default
    #line hidden
    
    
    #line 15 "..\..\Employee\Transfer.ascx"
    using Core = Calvanex.Core;
    
    #line default
    #line hidden
    using Calvanex.Employees.ViewModels;
    
    
    #line 16 "..\..\Employee\Transfer.ascx"
    using Calvanex.I18N;
    
    #line default
    #line hidden
    
    
    #line 6 "..\..\Employee\Transfer.ascx"
    
    #line default
    #line hidden
    using Calvanex.UI.LearningCenter.Helpers;
    using System.Globalization;
    
    /// <summary>
    /// Typed to EmployeeTransferViewModel. Model.GlobalModel supplies NodeNamesMap for the script
    /// and AllNodes for the node drop-down.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Compilation.PageBuildProvider", "14.0.0.0")]
    public class TransferUserControl : CalvanexViewUserControl<EmployeeTransferViewModel> {
        
        #line hidden
        /// <summary>
        /// Set by the first constructor call; the guarded block does nothing else.
        /// </summary>
        private static bool @__initialized;
        /// <summary>
        /// Passed to SetStringResourcePointer with offset 0 in FrameworkInitialize; no code in this
        /// class assigns it.
        /// </summary>
        private static object @__stringResource;
        /// <summary>
        /// Static backing store for AutoHandlers, so every instance of the control shares one
        /// counter.
        /// </summary>
        private static global::System.Int32 @__autoHandlers;

        /// <summary>
        /// The virtual path is set on every instance.
        /// </summary>
        public TransferUserControl() {
            this.AppRelativeVirtualPath = "~/Views/Employee/Transfer.ascx";
            if ((@__initialized == false)) {
        @__initialized = true;
            }

        }

        #line 14 "..\..\Employee\Transfer.ascx"
        /// <summary>
        /// Reads and writes the shared static counter rather than a per-instance value.
        /// </summary>
        [global::System.ObsoleteAttribute(@"This property is used to track the number of handlers generated so that unique IDs can be generated. " +
            @"Please use the Controls collection instead.")]
        protected override global::System.Int32 AutoHandlers {
            get {
                return @__autoHandlers;
            }
            set {
                @__autoHandlers = value;
            }
        }
        
        /// <summary>
        /// Casts Context.ApplicationInstance to HttpApplication.
        /// </summary>
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return ((global::System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// An explicit cast, so it throws InvalidCastException if Context.Profile is not a
        /// DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        #line 3 "..\..\Employee\Transfer.ascx"
        /// <summary>
        /// Builds all of the control's output in one pass. The two expressions are created first so
        /// the HTML helpers below can read the property names and metadata from them.
        /// </summary>
        private void @__RenderTree(global::System.Web.UI.HtmlTextWriter @__output, global::System.Web.UI.Control parameterContainer) {

    
    #line 33 "..\..\Employee\Transfer.ascx"
    // Shared by LabelFor, ValidationMessageFor and DropDownListFor, so the label, the validation
    // message and the select element all refer to the same NodeId property.
    Expression<Func<EmployeeTransferViewModel, Guid>> nodeIdExpression = m => m.NodeId;
    
    #line default
    #line hidden
    
    #line 34 "..\..\Employee\Transfer.ascx"
    // Used only for the label, because the group itself is chosen through the scrolling picker,
    // not through a form field.
    Expression<Func<EmployeeTransferViewModel, int>> groupIdExpression = m => m.GroupId;
    
    #line default
    #line hidden

            
            #line 37 "..\..\Employee\Transfer.ascx"
            // toggleDialogButtons stores an in-progress flag in the dialog's data and disables or
            // enables its buttons in one step; beforeClose reads that flag. modelToSend holds the
            // object passed to employeeTransfer until the Transfer button uses it.
            @__output.Write("<script type=\"text/javascript\">\n    $(function () {\n        function mapName" +
                    "sToOptionValues(names) {\n            return $.map(names, function (n) { return" +
                    " { value: n, optionValue: n } });\n        }\n\n        function toggleDialogB" +
                    "uttons(dialog, disable) {\n            dialog.data(\'in-progress\', disable).paren" +
                    "t()\n                .find(\'.calvanex-dialog-buttonpane button\').olimpbutton(\'option" +
                    "\', \'disabled\', disable);\n        }\n\n        var modelToSend;\n\n        va" +
                    "r viewModel = {\n            nodeId: ko.observable(\'\'),\n            nodeNamesMa" +
                    "p: ko.observable(JSON.parse(\'");

            #line default
            #line hidden

            
            #line 55 "..\..\Employee\Transfer.ascx"
            // Written raw inside a single-quoted JavaScript string that is passed to JSON.parse.
            // The value must be JSON text with no single quote or line break, or the string
            // literal ends early.
            @__output.Write(Model.GlobalModel.NodeNamesMap);

            #line default
            #line hidden

            
            #line 55 "..\..\Employee\Transfer.ascx"
            // Knockout bindings apply only inside #transfer-dialog. The dialog is created closed,
            // with a fixed 600 by 510 size, and opens only through employeeTransfer.
            @__output.Write("\')),\n            selectedEmployeesCount: ko.observable(0),\n            sent" +
                    ": ko.observable(false),\n            resultStatus: ko.observable(\'\'),\n         " +
                    "   resultMessages: ko.observable(\'\'),\n            inProgress: ko.observable(fa" +
                    "lse)\n        };\n\n        ko.applyBindings(viewModel, $(\'#transfer-dialog\')[0]" +
                    ");\n\n        var dialog = $(\'#transfer-dialog\').olimpdialog({\n            au" +
                    "toOpen: false,\n            width: 600,\n            height: 510,\n            " +
                    "title: \'");

            #line default
            #line hidden

            
            #line 70 "..\..\Employee\Transfer.ascx"
            // Like every localized label written inside quotes in this script, it must not contain
            // a single quote.
            @__output.Write(Calvanex.I18N.Calvanex.Employee.TransferDialogTitle);

            #line default
            #line hidden

            
            #line 70 "..\..\Employee\Transfer.ascx"
            // beforeClose returns false while a request is in progress, which blocks closing.
            // onOpen resets the flags, re-enables the buttons and shows how many IDs are selected,
            // or "-" when the model has no selectedIds. It also clicks the group tab's cancel
            // button so the dialog always opens on the main tab.
            @__output.Write("\',\n            beforeClose: function () {\n                viewModel.resultMess" +
                    "ages(\'\');\n                return dialog.data(\'in-progress\') !== true;\n     " +
                    "       },\n            onOpen: function () {\n                viewModel.sent(fal" +
                    "se);\n                viewModel.inProgress(false);\n                toggleDialogBu" +
                    "ttons(dialog, false);\n                viewModel.selectedEmployeesCount(modelToSen" +
                    "d.selectedIds ? modelToSend.selectedIds.length : \'-\');\n                $(\'#grou" +
                    "p-tree-tab-transfer\').find(\'button.cancel-button\')[0].click();\n            },\n " +
                    "           resizable: false,\n            draggable: false,\n            modal:" +
                    " true,\n            buttons: {\n                \'");

            #line default
            #line hidden

            
            #line 91 "..\..\Employee\Transfer.ascx"
            @__output.Write(Calvanex.I18N.Calvanex.Employee.Transfer);

            #line default
            #line hidden

            
            #line 91 "..\..\Employee\Transfer.ascx"
            // Takes the first selected item of the group list as the target group. With nothing
            // selected, the handler shows a warning and stops before any request is sent.
            @__output.Write("\': function () {\n                    var employeeGroups = $(\"#scrolling-gr" +
                    "oup-transfer\")[0];\n                    var groupselected = employeeGroups.select" +
                    "ed;\n\n                    var groupId = \"\";\n                    if (groupsele" +
                    "cted.length > 0) {\n                        groupId = groupselected[0].id;\n       " +
                    "             }\n\n                    if (!groupId) {\n                        $.Ol" +
                    "imp.showWarning(\'");

            #line default
            #line hidden

            
            #line 101 "..\..\Employee\Transfer.ascx"
            @__output.Write(Calvanex.I18N.Calvanex.Employee.GroupNotSelectedWarning);

            #line default
            #line hidden

            
            #line 101 "..\..\Employee\Transfer.ascx"
            // Buttons are disabled before the post so the dialog cannot close mid-request.
            // Employee IDs are sent as repeated keys. For example, IDs 5 and 7 give
            // "NodeId=n&GroupId=g&EmployeeIds=5&EmployeeIds=7".
            @__output.Write("\');\n                        return;\n                    }\n\n       " +
                    "             toggleDialogButtons(dialog, true);\n\n                    var data " +
                    "= [\n                        \'NodeId=\' + viewModel.nodeId(),\n                     " +
                    "   \'GroupId=\' + groupId,\n                        $.map(modelToSend.selectedId" +
                    "s, function (id) { return \'EmployeeIds=\' + id; }).join(\'&\')\n                   " +
                    " ];\n\n                    $.post(\'");

            #line default
            #line hidden

            
            #line 112 "..\..\Employee\Transfer.ascx"
            // Resolves the TransferEmployeesByUI action on the current controller into the URL
            // used by $.post.
            @__output.Write(Url.Action("TransferEmployeesByUI"));

            #line default
            #line hidden

            
            #line 112 "..\..\Employee\Transfer.ascx"
            // The buttons are re-enabled first in every outcome. If res.success is false, the
            // error is shown and nothing else changes. Otherwise each ID in
            // res.extended.transferred is removed from the caller's selectedIds, and selectedObj
            // is replaced by a new observable array without that ID. The count is then refreshed.
            @__output.Write("\', data.join(\'&\'), function (res) {\n                        toggleDialogBut" +
                    "tons(dialog, false);\n\n                        if (!res.success) {\n           " +
                    "                 $.Calvanex.showError(res.message);\n                            re" +
                    "turn;\n                        }\n\n                        $.each(res.extended." +
                    "transferred, function (i, r) {\n                            modelToSend.model.sele" +
                    "ctedIds.remove(r);\n\n                            var newSelectedObj = modelToSen" +
                    "d.model.selectedObj().filter(function (obj) {\n                                retu" +
                    "rn obj.Id() !== r;\n                            });\n\n                            " +
                    "modelToSend.model.selectedObj = ko.observableArray(newSelectedObj);\n               " +
                    "         });\n\n                        viewModel.selectedEmployeesCount(modelToS" +
                    "end.model.selectedIds().length);\n\n                        if (res.message) {" +
                    "\n                            var messages = JSON.parse(res.message);\n\n          " +
                    "                  var successfullyMessageTitle = \'");

            #line default
            #line hidden

            
            #line 135 "..\..\Employee\Transfer.ascx"
            @__output.Write(Calvanex.I18N.Calvanex.Employee.TransferSuccessfullyCountTitle);

            #line default
            #line hidden

            
            #line 135 "..\..\Employee\Transfer.ascx"
            // res.message is parsed as JSON, and its FailedCount decides whether a failure title
            // is set.
            @__output.Write("\';\n                            var failedMessageTitle;\n\n                  " +
                    "          if (messages.FailedCount > 0)\n                                failedM" +
                    "essageTitle = \'");

            #line default
            #line hidden

            
            #line 138 "..\..\Employee\Transfer.ascx"
            // Assigned only when FailedCount is above zero; otherwise failedMessageTitle stays
            // undefined when passed on.
            @__output.Write(Calvanex.I18N.Calvanex.Employee.TransferFailedCountTitle);

            #line default
            #line hidden

            
            #line 138 "..\..\Employee\Transfer.ascx"
            // showDialogInfo is called only when $.isFunction reports it is a function. The fail
            // handler re-enables the buttons so the dialog does not stay locked after a network
            // error.
            @__output.Write("\';\n\n                            $.isFunction(showDialogInfo) && showDialo" +
                    "gInfo(messages, res.title, successfullyMessageTitle, failedMessageTitle);\n          " +
                    "              }\n                    }).fail(function () {\n                        toggleDialogButtons(dialog, false);\n                    });\n                },\n                \'");

            #line default
            #line hidden

            
            #line 144 "..\..\Employee\Transfer.ascx"
            // The Cancel button closes the dialog and clears the messages; the close still goes
            // through beforeClose.
            @__output.Write(PlatformShared.Cancel);

            #line default
            #line hidden

            
            #line 144 "..\..\Employee\Transfer.ascx"
            // Every .edit-combobox element, including the node drop-down, becomes a combobox.
            // window.employeeTransfer is the global entry point: it warns and returns when
            // model.items is empty, and otherwise stores the model and opens the dialog.
            @__output.Write("\': function () {\n                    $(this).olimpdialog(\'close\');\n      " +
                    "              viewModel.resultMessages(\'\');\n                }\n            }\n" +
                    "        });\n\n        $(\'.edit-combobox\').combobox();\n\n        window.employe" +
                    "eTransfer = function(model) {\n            if (model.items.length < 1) {\n       " +
                    "         $.Calvanex.showWarning(\'");

            #line default
            #line hidden

            
            #line 156 "..\..\Employee\Transfer.ascx"
            @__output.Write(Calvanex.I18N.Calvanex.Employee.NoEmployeeSelected);

            #line default
            #line hidden

            
            #line 156 "..\..\Employee\Transfer.ascx"
            @__output.Write("\');\n                return;\n            }\n\n            modelToSend = " +
                    "model;\n            $(\'#transfer-dialog\').olimpdialog(\'open\');\n        };\n\n" +
                    "       ");

            #line default
            #line hidden

            
            #line 162 "..\..\Employee\Transfer.ascx"
       // Wires the group-picker tab to the button link and to the group list below. Before each
       // request, the node name is looked up from nodeNamesMap using the current nodeId. The
       // BeforeRequest and AfterRequest snippets call functions defined later in this script, and
       // they read viewModel, which is in scope because this call sits inside the $(function)
       // body.
       Html.ScrollingTab(new ScrollingTabOptions(){ButtonLinkId = "scrolling-group-transfer-btn", PostUrlByFunction = "GroupsTreeData/GetAllScrollGroupsByNodeName", DialogId = "transfer-dialog", TabId = "group-tree-tab-transfer", ScrollingId = "scrolling-group-transfer", ScrollingViewId = "scrolling-group-transfer-view", SelectWhenOpen = true, PostParams = "params = { nodeName: viewModel.nodeNamesMap()[viewModel.nodeId()] };", BeforeRequest = "if (nodeNamesMapHasOnlyDefaultNode(viewModel)) { return;}", AfterRequest = "if (thereError(json)) { return;}"}); 

            #line default
            #line hidden

            
            #line 177 "..\..\Employee\Transfer.ascx"
            // clearSelectedTransferGroups empties both group lists when the node changes, so a
            // group chosen for the old node is not posted with the new one.
            // nodeNamesMapHasOnlyDefaultNode returns true, after showing an error, when the map
            // holds exactly one entry, which cancels the group request.
            @__output.Write("\n\n    });\n    function clearSelectedTransferGroups() {\n        $(\'#scroll" +
                    "ing-group-transfer\')[0].items = [];\n        $(\"#scrolling-group-transfer-view\")" +
                    "[0].items = [];\n    }\n\n    function nodeNamesMapHasOnlyDefaultNode(viewModel) " +
                    "{\n        if (Object.values(viewModel.nodeNamesMap()).length == 1) {\n          " +
                    "  $.Calvanex.showError(\'");

            #line default
            #line hidden

            
            #line 187 "..\..\Employee\Transfer.ascx"
            @__output.Write(Calvanex.I18N.Calvanex.Employee.ChooseNode);

            #line default
            #line hidden

            
            #line 187 "..\..\Employee\Transfer.ascx"
            // thereError stops processing of a group-list response that carries ErrorMessage,
            // after showing it. The dialog markup starts with the main tab's form table.
            @__output.Write("\');\n            return true;\n        }\n\n        return false;\n    }" +
                    "\n\n    function thereError(json) {\n        if (json.ErrorMessage) {\n          " +
                    "  $.Calvanex.showError(json.ErrorMessage);\n            return true;\n        }\n" +
                    "\n        return false;\n    }\n</script>\n\n<div id=\"transfer-dialog\" class=\"w" +
                    "ithout-padding hide-elements\">\n    <div class=\"tabs-navigator\">\n        <div " +
                    "class=\"back-container d-none\">\n            <div class=\"back-div icon icon-back" +
                    " icon-back-align\"></div>\n        </div>\n        <div class=\"tab-container\">" +
                    "\n            <div id=\"main-tab\" class=\"tab main-tab\">\n                <tab" +
                    "le class=\"form-table\">\n                    <tr class=\"first\">\n               " +
                    "         <th>");

            #line default
            #line hidden

            
            #line 201 "..\..\Employee\Transfer.ascx"
        @__output.Write(Calvanex.I18N.Calvanex.Employee.SelectedEmployeesCount);

            #line default
            #line hidden

            
            #line 201 "..\..\Employee\Transfer.ascx"
        // The span shows selectedEmployeesCount, which onOpen and the success callback keep up to
        // date.
        @__output.Write("</th>\n                        <td><span data-bind=\"text: selectedEmployeesCoun" +
                "t\"></span></td>\n                    </tr>\n                    <tr>\n              " +
                "          <th>");

            #line default
            #line hidden

            
            #line 204 "..\..\Employee\Transfer.ascx"
        @__output.Write(Html.LabelFor(nodeIdExpression));

            #line default
            #line hidden

            
            #line 204 "..\..\Employee\Transfer.ascx"
        @__output.Write("</th>\n                        <td>\n                            <div class=\"olim" +
                "p-validation-error\">");

            #line default
            #line hidden

            
            #line 206 "..\..\Employee\Transfer.ascx"
         @__output.Write(Html.ValidationMessageFor(nodeIdExpression));

            #line default
            #line hidden

            
            #line 206 "..\..\Employee\Transfer.ascx"
        @__output.Write("</div>\n                            ");

            #line default
            #line hidden

            
            #line 207 "..\..\Employee\Transfer.ascx"
          // Options come from AllNodes. data-bind ties the selected value to viewModel.nodeId,
          // which both the post and the group lookup read. onChange clears any groups already
          // chosen.
          @__output.Write(Html.DropDownListFor(nodeIdExpression, Model.GlobalModel.AllNodes, new Dictionary<string, object> {{"data-bind", "value: nodeId"}, {"class", "edit-combobox"}, {"onChange", "clearSelectedTransferGroups()"}})); 

            #line default
            #line hidden

            
            #line 207 "..\..\Employee\Transfer.ascx"
        @__output.Write("\n                        </td>\n                    </tr>\n                " +
                "    <tr class=\"last\">\n                        <th>");

            #line default
            #line hidden

            
            #line 211 "..\..\Employee\Transfer.ascx"
        @__output.Write(Html.LabelFor(groupIdExpression));

            #line default
            #line hidden

            
            #line 211 "..\..\Employee\Transfer.ascx"
        @__output.Write("</th>\n                        <td>\n                            ");

            #line default
            #line hidden

            
            #line 213 "..\..\Employee\Transfer.ascx"
        // A view-only list that shows the chosen group. Its ButtonLinkId matches the
        // ScrollingTab's, so clicking the link opens the group tab. The locale follows the current
        // UI culture.
        Html.VirtualScrolling(new ScrollingOptions
                                     {
                                         Id = "scrolling-group-transfer-view",
                                         ButtonLinkId = "scrolling-group-transfer-btn",
                                         ButtonLinkTitle = Calvanex.I18N.Calvanex.Employee.GroupSelect,
                                         ViewOnly = true,
                                         Locale = CultureInfo.CurrentUICulture.Name
                                     }
    );

            #line default
            #line hidden

            
            #line 222 "..\..\Employee\Transfer.ascx"
            // The group tab starts hidden; the ScrollingTab wiring shows it.
            @__output.Write("</td>\n                    </tr>\n                </table>\n         " +
                    "   </div>\n            <div id=\"group-tree-tab-transfer\" class=\"tab not-main-t" +
                    "ab\" style=\"display: none\">\n                <div class=\"tab-view\">\n                 " +
                    "   <div class=\"tab-content\">\n                        <h1>");

            #line default
            #line hidden

            
            #line 227 "..\..\Employee\Transfer.ascx"
                       @__output.Write(Calvanex.I18N.Calvanex.Group.SelectGroup);

            #line default
            #line hidden

            
            #line 227 "..\..\Employee\Transfer.ascx"
                      @__output.Write("</h1>\n                        ");

            #line default
            #line hidden

            
            #line 228 "..\..\Employee\Transfer.ascx"
                   // A searchable single-choice list with a fixed height of 270. The Transfer
                   // handler reads its selected property, and ScrollingTab fills it.
                   Html.VirtualScrolling(new ScrollingOptions
                                                 {
                                                     Id = "scrolling-group-transfer", Search = true, Checkboxes = false, FixedHeight = true, Height=270, Locale = CultureInfo.CurrentUICulture.Name
                                                 }
     
    ); 

            #line default
            #line hidden

            
            #line 235 "..\..\Employee\Transfer.ascx"
            // The cancel-button class below is what onOpen clicks to return to the main tab.
            @__output.Write("</div>\n                    <div class=\"tab-footer\">\n                       " +
                    " <div class=\"tab-buttons\">\n                            <button id=\"tree-dialog-" +
                    "transfer-ok-btn\" type=\"button\" class=\"calvanex-button confirm-button\" role=\"button\" a" +
                    "ria-disabled=\"false\">\n                                <span class=\"calvanex-button-t" +
                    "ext\">");

            #line default
            #line hidden

            
            #line 238 "..\..\Employee\Transfer.ascx"
                                                                                                                 @__output.Write(Calvanex.I18N.Domain.Group.Select);

            #line default
            #line hidden

            
            #line 238 "..\..\Employee\Transfer.ascx"
                                                                                                                @__output.Write("</span>\n                            </button>\n                            <button type=\"b" +
                    "utton\" class=\"calvanex-button cancel-button\" role=\"button\" aria-disabled=\"false\">\n       " +
                    "                         <span class=\"calvanex-button-text\">");

            #line default
            #line hidden

            
            #line 241 "..\..\Employee\Transfer.ascx"
                                                               @__output.Write(Calvanex.I18N.Domain.Group.Cancel);

            #line default
            #line hidden

            
            #line 241 "..\..\Employee\Transfer.ascx"
                                                              @__output.Write("</span>\n                            </button>\n                        </div>\n      " +
                    "              </div>\n                </div>\n            </div>\n        </div" +
                    ">\n    </div>\n</div>\n");

            #line default
            #line hidden

            
            #line 3 "..\..\Employee\Transfer.ascx"
        }
        
            #line default
            #line hidden

            #line hidden

            /// <summary>
            /// Sets __RenderTree as the render delegate, so the control adds no child controls of
            /// its own.
            /// </summary>
            private void @__BuildControlTree(TransferUserControl @__ctrl) {

            
            #line 3 "..\..\Employee\Transfer.ascx"
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderTree));

            #line default
            #line hidden

        }

        #line 3 "..\..\Employee\Transfer.ascx"
        /// <summary>
        /// Runs base initialization, then the string resource pointer, then the control tree build,
        /// in that order.
        /// </summary>
        protected override void FrameworkInitialize() {

        
        #line 3 "..\..\Employee\Transfer.ascx"
            base.FrameworkInitialize();

            
            #line default
            #line hidden

            
            #line 3 "..\..\Employee\Transfer.ascx"
     base.SetStringResourcePointer(@__stringResource, 0); 

        #line default
        #line hidden

        #line 3 "..\..\Employee\Transfer.ascx"
            this.@__BuildControlTree(this);

        
        #line default
        #line hidden
        
        #line 239 "..\..\Employee\Transfer.ascx"
        }

        #line default
        #line hidden

    }
}

#pragma warning restore 1591
