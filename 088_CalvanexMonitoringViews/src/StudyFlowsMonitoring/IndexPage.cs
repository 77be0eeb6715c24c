/*
 * Renders the study-flow monitoring page inside the Monitoring master page, along with the client
 * script that drives it. The constructor records the page's file dependencies, and
 * FrameworkInitialize builds a control tree of three content templates: a small stylesheet, a
 * script block and the main body. The script block and the body are written straight to the output
 * by render delegates. The script creates knockout view models for switching flows, generating a
 * report and generating a training request, and it defines global functions that the employee
 * table's actions call by name. The body renders the flow selector, then either the two generation
 * forms wrapping the employee table or the table alone, and finally wires a filter panel to that
 * table.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Caching;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
namespace Calvanex.Monitoring.Views.StudyFlowsMonitoring {
    using Calvanex.Monitoring.ViewModels;
    using Calvanex.UI.Helpers;
    using System.Web.Mvc;
    using System.Linq.Expressions;
    using System.Web.Mvc.Html;
    using Calvanex.Core.Mvc;
    using Calvanex.I18N;
    
    #line 4 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
    
    #line default
    #line hidden
    
    
    /// <summary>
    /// Page handler typed to StudyFlowsMonitoringViewModel. Implementing IRequiresSessionState
    /// makes ASP.NET load session state before the page runs. Its per-type state lives in static
    /// fields, so all instances share it.
    /// </summary>
    public class IndexPage : CalvanexViewPage<StudyFlowsMonitoringViewModel>, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Set by the first constructor call after the dependency list is stored, so later
        /// constructions skip building it.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Passed to SetStringResourcePointer in FrameworkInitialize with an offset of 0.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Wrapped dependency list covering the master page and this view. The constructor builds
        /// it and FrameworkInitialize adds it to each page instance.
        /// </summary>
        private static object @__fileDependencies;

        /// <summary>
        /// Backing value for the AutoHandlers override. Because it is static, a value set through
        /// one page instance is what every other instance reads.
        /// </summary>
        private static int @__autoHandlers;

        /// <summary>
        /// Every instance gets its app-relative path set. Only while the static flag is still false
        /// does it build the dependency array and cache its wrapped form.
        /// </summary>
        public IndexPage() {
            this.AppRelativeVirtualPath = "~/Views/StudyFlowsMonitoring/Index.aspx";
            if ((IndexPage.@__initialized == false)) {
                // ASP.NET watches these files for this page. The list names the master page that
                // __BuildControlTree assigns and this view's own path, matching
                // AppRelativeVirtualPath above.
                string[] dependencies = new string[2];
                dependencies[0] = "/Views/Shared/Monitoring.master";
                dependencies[1] = "~/Views/StudyFlowsMonitoring/Index.aspx";
                IndexPage.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // The flag turns true only after the list is stored. Constructions that see it
                // true leave the cached list as it is.
                IndexPage.@__initialized = true;
            }
        }
        
        #line default
        #line hidden

        /// <summary>
        /// Obsolete override that reads and writes the shared static value rather than per-instance
        /// state.
        /// </summary>
        [Obsolete]
        protected override int AutoHandlers {
            get {
                return IndexPage.@__autoHandlers;
            }
            set {
                IndexPage.@__autoHandlers = value;
            }
        }
        
        /// <summary>
        /// Exposes the current context's application object, typed as HttpApplication, under the
        /// usual page property name.
        /// </summary>
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return ((global::System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Casts the context profile to DefaultProfile. If the configured profile is of another
        /// type, the cast throws InvalidCastException.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Picks the master page, gives culture setup its turn, then maps three content placeholder
        /// IDs of the master to builder methods. The literals added between them hold only line
        /// breaks from the markup.
        /// </summary>
        private void @__BuildControlTree(IndexPage @__ctrl) {
            
            #line 2 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
            // A master page has to be chosen no later than PreInit. Setting it here, during
            // FrameworkInitialize, meets that rule.
            this.MasterPageFile = "/Views/Shared/Monitoring.master";
            
            #line default
            #line hidden
            // Runs before any content template is registered, so culture choices are in place
            // ahead of the builders and renderers below.
            this.InitializeCulture();
            // The name must match a ContentPlaceHolder ID in Monitoring.master. The builder
            // delegate runs when the master instantiates the template, not here.
            this.AddContentTemplate("Calvanex_Monitoring_Css", new System.Web.UI.CompiledTemplateBuilder(@__BuildControl__bctrl_29));
            // Children are added to the page itself. With a master page, only whitespace literals
            // like these may sit outside the content templates.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            // Script content fills the Js placeholder through a render delegate rather than child
            // controls; see __BuildControl__bctrl_30.
            this.AddContentTemplate("Calvanex_Monitoring_Js", new System.Web.UI.CompiledTemplateBuilder(@__BuildControl__bctrl_30));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            // The main body placeholder uses the same delegate pattern, rendered by
            // __Render__bctrl_31.
            this.AddContentTemplate("Calvanex_Monitoring_Content", new System.Web.UI.CompiledTemplateBuilder(@__BuildControl__bctrl_31));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
        }
        
        /// <summary>
        /// Fills the Css placeholder with a single static literal.
        /// </summary>
        private void @__BuildControl__bctrl_29(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // Defines hide-elements, the class carried by both #search-form panels in the body.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    <style>\n        .hide-elements {\n            display: none;\n        }\n    </style>\n"));
        }
        
        /// <summary>
        /// Writes the whole Js placeholder as one script block, assembled from literal fragments
        /// with server values in between. The functions it declares are globals that buttons and
        /// table actions in the body reference by name. Its ready handler wires up the flow
        /// selector, the report and training-request panels, the protocol numerator lookup, and the
        /// contract fields remembered in localStorage.
        /// </summary>
        private void @__Render__bctrl_30(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
            @__output.Write("\n    ");
            
            #line 30 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
            // Called only for its effects. Nothing it returns is written to __output, and it runs
            // before any script text below is emitted.
            Platform.RenderExtensions("/valritia-webcomponents");
            
            #line default
            #line hidden
            // window.viewModel holds the selected flow for the selector form. Both observables
            // start from model values written into the string literals that follow.
            @__output.Write("<script type=\"text/javascript\">\n        var defaultStudyFlow = { Id: '', Name: '' },\n            viewModel = window.viewModel = {\n                currentStudyFlowId: ko.observable('");
            
            #line 37 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
            // Seeds currentStudyFlowId. The hidden StudyFlowId field in the body mirrors it
            // through its attr binding.
            @__output.Write(Model.StudyFlowId);
            
            #line default
            #line hidden
            @__output.Write("'),\n                currentStudyFlowName: ko.observable('");
            
            #line 38 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
            @__output.Write(HttpUtility.JavaScriptStringEncode(Model.StudyFlowName));
            
            #line default
            #line hidden
            // synchronizeProfiles takes a model exposing selectedIds and joins them with '#', so
            // [12, 40] is sent as "12#40". With no selection it shows a warning and returns before
            // any request is made. It shares its name with a table action registered for the
            // employee table below.
            @__output.Write("')\n            };\n\n        function synchronizeProfiles(model) {\n            if (model.selectedIds.length > 0) {\n                var employeeIds = $.map(model.selectedIds, function (e) { return e; }).join('#')\n            } else {\n                $.Calvanex.showWarning('");
            
            #line 45 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
            // Localized warning text goes directly into the single-quoted showWarning call.
            @__output.Write(Calvanex.I18N.Calvanex.Monitoring.NoEmployeeSelected);
            
            #line default
            #line hidden
            @__output.Write("');\n                return;\n            }\n\n            $.ajax({\n                type: \"POST\",\n                url: \"");
            
            #line 52 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
            // Url.Action with only an action name resolves against the current controller, so the
            // POST reaches this controller's SynchronizeProfiles.
            @__output.Write(Url.Action("SynchronizeProfiles"));
            
            #line default
            #line hidden
            // Posts the joined ids and the flow id read from #StudyFlowId, which is the hidden
            // input HiddenFor emits in the selector form. A reply carrying errorMessage shows that
            // message and stops. Any other reply shows the success text and reloads the employee
            // table through the viewModel kept in its jQuery data.
            @__output.Write("\",\n                data: {\n                    EmployeeIdsString: employeeIds,\n                    StudyFlowIdString: $(\"#StudyFlowId\").val()\n                },\n                success: function (state) {\n                    if (state.errorMessage) {\n                        $.Calvanex.showError(state.errorMessage);\n                        return;\n                    }\n\n                    $.Calvanex.showSuccess('");
            
            #line 62 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.StudyFlow.ProfilesSynchronized);
            
            #line default
            #line hidden
            // checkStudyflowStatus repeats the selection check, '#' joining and request shape of
            // synchronizeProfiles. Only the target action and the success message differ.
            @__output.Write("');\n                    $('#employee-table').data('viewModel').reload();\n                }\n            });\n        };\n\n        function checkStudyflowStatus(model) {\n            if (model.selectedIds.length > 0) {\n                var employeeIds = $.map(model.selectedIds, function (e) { return e; }).join('#')\n            } else {\n                $.Calvanex.showWarning('");
            
            #line 73 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Monitoring.NoEmployeeSelected);
            
            #line default
            #line hidden
            @__output.Write("');\n                return;\n            }\n\n            $.ajax({\n                type: \"POST\",\n                url: \"");
            
            #line 80 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
            // Resolved against the current controller as well.
            @__output.Write(Url.Action("CheckStudyflowStatus"));
            
            #line default
            #line hidden
            @__output.Write("\",\n                data: {\n                    EmployeeIdsString: employeeIds,\n                    StudyFlowIdString: $(\"#StudyFlowId\").val()\n                },\n                success: function (state) {\n                    if (state.errorMessage) {\n                        $.Calvanex.showError(state.errorMessage);\n                        return;\n                    }\n\n                    $.Calvanex.showSuccess('");
            
            #line 90 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.StudyFlow.StudyflowStatusChecked);
            
            #line default
            #line hidden
            // The training-request Generate button calls submitForm. It proceeds when #AllEntities
            // is unchecked or both range inputs validate; on a page without #AllEntities, prop
            // returns undefined and the check passes. It then copies the table's sort direction
            // into #sort-asc, saves contract number and date to localStorage for the next visit,
            // and submits natively. The ready handler that follows registers stopBinding: by
            // returning controlsDescendantBindings, it stops any outer applyBindings at an element
            // that uses it.
            @__output.Write("');\n                    $('#employee-table').data('viewModel').reload();\n                }\n            });\n        }\n\n        function submitForm(form) {\n            if (!$('#AllEntities').prop('checked') || ($('#RangeBegin').valid() && $('#RangeEnd').valid())) {\n\n                var table = $('#employee-table').data('viewModel');\n                $(\"#sort-asc\").val(table.sorting().asc);\n\n                window.localStorage.setItem($.Calvanex.localStorageKeys.contractNumber, $('#contract-number').val());\n                window.localStorage.setItem($.Calvanex.localStorageKeys.contractDate, $('#contract-date').val());\n\n                form.submit();\n            }\n        }\n\n        $(function () {\n            ko.bindingHandlers.stopBinding = {\n                init: function () {\n                    return { controlsDescendantBindings: true };\n                }\n            };\n\n            $('#prot-num').combobox({\n                source: function (request, response) {\n                    $." +
                    "post('");
            
            #line 124 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
            // Suggestions for #prot-num come from the ProtocolNumerators controller. Each typed
            // term is posted as filter, and the reply is handed straight to the combobox's
            // response callback.
            @__output.Write(Url.Action("LookupProtocolNumerator", "ProtocolNumerators"));
            
            #line default
            #line hidden
            @__output.Write("', { filter: request.term }, response);\n                },\n                placeholder: '");
            
            #line 126 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
            // Placeholder text for the numerator combobox. When AllowProtocolNumerator is false,
            // #prot-num is not rendered and this combobox call matches no element.
            @__output.Write(Calvanex.I18N.Calvanex.Report.ProtocolNumeratorPlaceholder);
            
            #line default
            #line hidden
            // Binds window.viewModel to #study-flows-block. A change of name then copies the
            // combobox's underlying value into currentStudyFlowId and submits the GET selector
            // form, reloading the page for that flow. The subscription refers to combo, which is
            // declared further down with var. Hoisting makes the name valid here, and it is
            // assigned later in this same handler, before any user input can trigger the
            // subscription.
            @__output.Write("',\n                autocompleteWithValue: true\n            });\n\n            ko.applyBindings(viewModel, $('#study-flows-block')[0]);\n            $('#generate-report-button').olimpbutton();\n            $('#generate-training-request-button').olimpbutton();\n\n            viewModel.currentStudyFlowName.subscribe(function () {\n                viewModel.currentStudyFlowId(combo.element.val());\n                $('#switch-study-flows-form').submit();\n            });\n\n            $('#study-flow-id').combobox({\n                source: function (request, response) {\n                    $.post('");
            
            #line 141 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
            // Flow suggestions come from this controller's GetStudyFlows, with the typed term sent
            // as filter.
            @__output.Write(Url.Action("GetStudyFlows"));
            
            #line default
            #line hidden
            // Once the combobox wraps #study-flow-id, its visible textBox is filled with the
            // current flow name. topicOfStudy for the report form takes the input's value at this
            // moment. reportExpanded starts false, and toggleScheduleCollapse flips it; the report
            // table's visible binding follows that value.
            @__output.Write("',\n                        { filter: request.term },\n                        response\n                    );\n                },\n                autocompleteWithValue: true\n            });\n\n            var combo = $('#study-flow-id').data('ui-combobox');\n            combo.textBox.val(viewModel.currentStudyFlowName());\n\n            var currentStudyFlowName = $('#study-flow-id').val();\n\n            var reportViewModel = {\n                reportExpanded: ko.observable(false),\n                toggleScheduleCollapse: function () {\n                    this.reportExpanded(!this.reportExpanded());\n                    return false;\n                },\n                topicOfStudy: ko.observable(currentStudyFlowName)\n            };\n\n            reportViewModel.toggleScheduleLinkText = ko.computed(function () {\n                return this.reportExpanded() ? '");
            
            #line 166 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Monitoring.Hide);
            
            #line default
            #line hidden
            // The computed link text reads Hide while the panel is expanded and Show while it is
            // collapsed. It is evaluated with reportViewModel as this.
            @__output.Write("' : '");
            
            #line 166 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Monitoring.Show);
            
            #line default
            #line hidden
            // #generate-report exists only when AllowGenerateReport is true, hence the length
            // check before binding. requestViewModel starts collapsed, with a range of 1 to 1000
            // and no numerator chosen.
            @__output.Write("';\n            }, reportViewModel);\n\n            if ($('#generate-report').length > 0)\n                ko.applyBindings(reportViewModel, $('#generate-report')[0]);\n\n            var requestViewModel = {\n                requestExpanded: ko.observable(false),\n                AllResults: ko.observable(false),\n                RangeBegin: ko.observable(1),\n                RangeEnd: ko.observable(1000),\n                protocolNumerators: ko.observable(),\n                contractDate: '");
            
            #line 176 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
            // A null contract date becomes an empty string. Otherwise ToShortDateString formats it
            // using the server thread's current culture.
            @__output.Write(!Model.ContractDate.HasValue ? string.Empty : Model.ContractDate.Value.ToShortDateString());
            
            #line default
            #line hidden
            // toggleRequestCollapse and its computed link text mirror the report panel's pair,
            // working on requestExpanded.
            @__output.Write("',\n                toggleRequestCollapse: function () {\n                    this.requestExpanded(!this.requestExpanded());\n                    return false;\n                },\n            };\n\n            requestViewModel.toggleRequestLinkText = ko.computed(function () {\n                return this.requestExpanded() ? '");
            
            #line 184 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Monitoring.Hide);
            
            #line default
            #line hidden
            @__output.Write("' : '");
            
            #line 184 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.Monitoring.Show);
            
            #line default
            #line hidden
            // A change of the chosen numerator clears #prot-num-input, so a number generated for
            // an earlier choice is dropped. The apply link posts the selected numerator id, writes
            // the returned protocolName into that box and revalidates the form. The contract date
            // gets a date picker and a mask of dd.mm.yy with two optional extra year digits. Saved
            // contract values then replace the rendered ones whenever localStorage holds them.
            @__output.Write("';\n            }, requestViewModel);\n\n            requestViewModel.protocolNumerators.subscribe(function () {\n                $('#prot-num-input').val(\"\");\n            });\n\n            if ($('#generate-training-request').length > 0)\n                ko.applyBindings(requestViewModel, $('#generate-training-request')[0]);\n\n            $('#apply-prot-num').click(function () {\n                var protNumComboboxData = $('#prot-num').data('ui-combobox');\n                var selectedItemValue = protNumComboboxData.element.val();\n\n                var protNumInputField = $('#prot-num-input');\n\n                $.post('/Admin/ProtocolNumerators/GenerateProtocolName', { protNumId: selectedItemValue }, function (resultJson) {\n                    protNumInputField.val(resultJson.protocolName);\n                    $('#generate-training-request').valid();\n                });\n            });\n\n            $('#contract-date').datepicker({ changeMonth: true, changeYear: true }).mask(\"99.99.99?99\");\n\n            var previousContractNumber = window.localStorage.getItem($.Calvanex.loc" +
                    "alStorageKeys.contractNumber);\n\n            if (previousContractNumber) {\n                $('#contract-number').val(previousContractNumber);\n            }\n\n            var previousContractDate = window.localStorage.getItem($.Calvanex.localStorageKeys.contractDate);\n\n            if (previousContractDate) {\n                $('#contract-date').val(previousContractDate);\n            }\n\n\n            setStartPositionForDateInputAfterFocus('#contract-date');\n        });\n    </script>\n");
        }
        
        /// <summary>
        /// Attaches the render delegate, so the Js placeholder's control writes through
        /// __Render__bctrl_30 instead of rendering children.
        /// </summary>
        private void @__BuildControl__bctrl_30(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(@__Render__bctrl_30));
        }
        
        /// <summary>
        /// Writes the main body in order: the row template and tooltip script, two partials, the
        /// flow selector, and the employee section. When AllowGenerateReport is true, the employee
        /// section is wrapped by the report and training-request forms; otherwise the table appears
        /// alone. The body ends with the filter script that both branches share.
        /// </summary>
        private void @__Render__bctrl_31(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
            // Knockout row template given to Html.Table as BodyTemplate. It reads the table's root
            // model ($root.actions, rowHighlighting, checkboxes, rowLockedTemplate) and each row's
            // _className, _isLocked and _checked. Plain actions render as links. Confirm actions
            // render enabled, disabled or hidden according to the row's DisableDeleteAction and
            // DoNotShowDeleteAction. Template actions render their named template with the row as
            // data. Locked rows show rowLockedTemplate in place of the actions.
            @__output.Write("\n    <script id=\"employee-table-template-with-tool-tip\" type=\"text/html\">\n        <!-- ko foreach: rows -->\n        <tr data-bind=\"attr: { 'class': _className }, click: $root._rowHighlight.bind($data)\">\n            <!-- ko if: $root.rowHighlighting -->\n            <td class=\"highlight\"></td>\n            <!-- /ko -->\n            <!-- ko if: $root.actions().length -->\n            <!-- ko ifnot: _isLocked -->\n            <td class=\"actions\" data-bind=\"foreach: $root.actions\">\n                <!-- ko ifnot: $data.templateId -->\n                <!-- ko ifnot: $data.confirm -->\n                <a data-bind=\"attr: attrs, click: $root._rowAction.bind($data, $parent)\"></a>\n                <!-- /ko -->\n                <!-- ko if: $data.confirm -->\n                <!-- ko ifnot: $parent.DoNotShowDeleteAction -->\n                <!-- ko ifnot: $parent.DisableDeleteAction -->\n                <a data-bind=\"attr: attrs, click: $root._rowAction.bind($data, $parent)\"></a>\n                <!-- /ko -->\n                <!-- ko if: $parent.DisableDeleteAction -->\n                <a data-bind=\"attr: attrs, click: $root._rowAction.bind($data, $parent)\" disabled></a>\n                <!-- /ko -->\n                <!-- /ko -->\n                <!-- ko if: $parent.DoNotShowDeleteAction -->\n                <a style=\"visibility: hidden\" data-bind=\"attr: attrs, click: $root._rowAction.bind($data, $parent)\"></a>\n                <!-- /ko -->\n                <!-- /ko -->\n                <!-- /ko -->\n\n                <!-- ko if: $data.templateId -->\n                <!-- ko template: { name: templateId, data: $parent } -->\n                <!-- /ko -->\n                <!-- /ko -->\n            </td>\n            <!-- /ko -->\n\n            <!-- ko if: _isLocked -->\n            <td class=\"actions\" data-bind=\"template: { name: $root.rowLockedTemplate, data: $data}\"></td>\n            <!-- /ko -->\n            <!-- /ko -->\n\n            ");
            
            #line 217 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
            // Hovering the name shows a tooltip built by makeContentForUserInfo, placed just to
            // the right of the span by adding its outer width to its offset. The other cells use
            // html bindings, and their field names match the ColumnOptions keys given to
            // Html.Table. makeContentForUserInfo is assigned without var, making it a global the
            // inline handler can reach once the i18n namespace has loaded. Labels are set through
            // innerHTML while values use textContent, and GroupName, CompanyName and
            // AppointmentName are called as functions.
            @__output.Write("<!-- ko if: $root.checkboxes -->\n            <td class=\"checkbox\">\n                <input type=\"checkbox\" data-bind=\"checked: _checked, enable: !_isLocked()\" />\n            </td>\n            <!-- /ko  -->\n            \n            <td>\n                <span style=\"cursor: pointer;\" data-bind=\"text: $data['FullName'], \n                    event: {mouseover: function (data, event) {\n                        var content = makeContentForUserInfo(data);\n                        var domEl = $(event.target);\n                        var pos = domEl.offset();\n                        pos.left += domEl.outerWidth(true);\n                        $.Calvanex.FloatTip.showToolTip(content, pos);\n                    },\n                    mouseout: $.Calvanex.FloatTip.hideToolTip}\"></span>\n            </td>\n\n            <td data-bind=\"html: $data['Indicator']\"></td>\n            <td data-bind=\"html: $data['TimeStatus']\"></td>\n            <td data-bind=\"html: $data['StudyingTime']\"></td>\n            <td data-bind=\"html: $data['ProfileStatus']\"></td>\n            <td data-bind=\"html: $data['PassedProfilesCount']\"></td>\n            \n        </tr>\n        <!-- /ko -->\n    </script>\n\n    <script type=\"text/javascript\">\n        $(function () {\n            $.i18n.loadNamespace(\"Calvanex.Monitoring.I18N\", function () {\n                var getAttributeNode = function (name, content) {\n                    var result = document.createElement(\"div\");\n                    var nameNode = document.createElement(\"span\");\n                    nameNode.innerHTML = name + \": \";\n                    nameNode.style.fontWeight = \"bold\";\n\n                    var contentNode = document.createElement(\"span\");\n                    contentNode.textContent = content;\n\n                    result.appendChild(nameNode);\n                    result.appendChild(contentNode);\n\n                    return result;\n                }\n\n                makeContentForUserInfo = function (data) {\n                    var content = document.createElement(\"div\");\n\n                    var groupName = getAttributeNode($.i18n.t(\"Calvanex.Monitoring.I18N:Group\"), data.GroupName());\n                    var companyName = getAttributeNode($.i18n.t(\"Calvanex.Monitoring.I18N:Organization\"), data.CompanyName());\n                    var appointmentName = getAttributeNode($.i18n.t(\"Calvanex.Monitoring.I18N:Appointment\"), data.AppointmentName());\n\n                    content.appendChild(groupName);\n                    content.appendChild(companyName);\n                    content.appendChild(appointmentName);\n\n                    return content;\n                }\n            });\n        });\n    </script>\n\n    ");
            
            #line 269 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
             // The timesheet partial receives a new, empty TimesheetEditViewModel rather than
             // anything taken from this page's model.
             Html.RenderPartial("TimesheetEdit", new TimesheetEditViewModel()); 
            
            #line default
            #line hidden
            
            #line 270 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
             // With no model argument, the partial receives this page's model.
             Html.RenderPartial("EmployeeStudyFlow");
            
            #line default
            #line hidden
            @__output.Write("<h1>");

            #line 272 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
             @__output.Write(Calvanex.I18N.Calvanex.StudyFlow.StudyFlows); 
            
            #line default
            #line hidden
            @__output.Write("</h1>\n\n    <div id=\"study-flows-block\">\n        ");

            #line 275 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
       // The selector form submits by GET to StudyFlowsMonitoring/Index. The using block writes
       // the closing form tag when it is disposed after its content.
       using (Html.BeginForm("Index", "StudyFlowsMonitoring", FormMethod.Get, new { id = "switch-study-flows-form", @class = "block", style = "off"})) 
      {

            #line 277 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
              // The hidden input's value is bound to currentStudyFlowId, so a submit after picking
              // a flow sends the new id as the StudyFlowId query parameter. Script reads this
              // input by its id, StudyFlowId.
              @__output.Write(Html.HiddenFor(m => m.StudyFlowId, new { data_bind = "attr: { 'value': currentStudyFlowId }"}));
            
            #line default
            #line hidden
            @__output.Write("\n\n        <table class=\"form-table\">\n            <tr class=\"first last\">\n                <th>\n                    <label>");
            
            #line 280 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
                     @__output.Write(Calvanex.I18N.Calvanex.StudyFlow.SelectStudyFlow);
            
            #line default
            #line hidden
            // #study-flow-id is bound to currentStudyFlowName. The combobox set up in the Js
            // section turns it into the flow picker whose changes submit this form.
            @__output.Write(":</label></th>\n                <td>\n                    <input id=\"study-flow-id\" data-bind=\"value: currentStudyFlowName\" />\n                </td>\n            </tr>\n        </table>\n        ");
            
            #line 284 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
        }

            #line default
            #line hidden
            @__output.Write("</div>\n    ");
            
            #line 285 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
     // Everything up to the matching else renders only when the model allows report generation:
     // the report form, then the training-request form with the employee section inside it.
     if(Model.AllowGenerateReport) {
        // Posts to ReportGenerator/Generate. Its inputs carry the StudyFlowReportModel prefix, so
        // their values post under that name.
        using (Html.BeginForm("Generate", "ReportGenerator", FormMethod.Post, new { id = "generate-form" , @class = "off" })) 
      {

            #line default
            #line hidden
            @__output.Write("<div id=\"generate-report\">\n        <h1>");

            #line 287 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
         @__output.Write(Calvanex.I18N.Calvanex.StudyFlow.GenerateStudyReport); 
            
            #line default
            #line hidden
            // The toggle link's text and click handler come from reportViewModel. The table starts
            // as display:none until reportExpanded turns true.
            @__output.Write(" (<a href=\"#\" class=\"link-button\" data-bind=\"text:toggleScheduleLinkText, click: toggleScheduleCollapse\"></a>)</h1>\n            <div class=\"block\" >\n                <table class=\"form-table\" data-bind=\"visible: reportExpanded\" style=\"display: none\">\n                    <tr class=\"first\">\n                        <th>");

            #line 290 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
                       @__output.Write(Calvanex.I18N.Calvanex.StudyFlow.TemplateOfReport);
            
            #line default
            #line hidden
            @__output.Write("</th>\n                        <td>\n                            ");

            #line 291 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
                       // The template chooser comes from a child action on StudyFlowReportManager,
                       // rendered in place inside this cell.
                       Html.RenderAction("InPlace", "StudyFlowReportManager"); 
            
            #line default
            #line hidden
            @__output.Write("</td>\n                    </tr>\n                    <tr>\t\t\n\t\t\t\t        <th><label>");

            #line 293 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
                          @__output.Write(Calvanex.I18N.Calvanex.StudyFlow.TopicOfStudy);
            
            #line default
            #line hidden
            // The topic is prefilled by script from the flow selector. The Generate button is
            // type=button and calls form.submit() directly, which does not raise the submit event.
            @__output.Write(":</label></th>\n\t\t\t\t        <td>\n                            <input type=\"text\" style=\"width:100%\" id=\"topic-of-study\" data-bind=\"value: topicOfStudy\" name=\"StudyFlowReportModel.TopicOfStudy\"/>\n                        </td>\n\t\t\t        </tr>\n                    <tr class=\"last\">\n                        <td colspan=\"2\">\n                            <button id=\"generate-report-button\" type=\"button\" onclick =\"this.form.submit();\">");

            #line 299 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
                                                                                                 @__output.Write(Calvanex.I18N.Calvanex.StudyFlow.Generate);
            
            #line default
            #line hidden
            @__output.Write("</button>\n                        </td>\n                    </tr>\n                     <tr style=\"display:none\">\n                         <td>\n                            <input value=\"");

            #line 302 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
                                  // Sends the current flow id as
                                  // StudyFlowReportModel.StudyFlowIds.
                                  @__output.Write(Model.StudyFlowId);
            
            #line default
            #line hidden
            @__output.Write("\" name=\"StudyFlowReportModel.StudyFlowIds\"/>\n                        </td>\n\t\t\t        </tr>\n                </table>\n            </div>\n        </div>\n    ");

            #line 307 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
        }

            #line default
            #line hidden
            
            #line 307 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
         // Posts to the same Generate action, with fields prefixed StudyFlowRequestModel. The
         // script binds requestViewModel to the element found by this id and revalidates it after
         // a protocol number is applied. The using block stays open past the employee table, so
         // the table's checkboxes are part of this form.
         using (Html.BeginForm("Generate", "ReportGenerator", FormMethod.Post, new { id = "generate-training-request" , @class = "off" })) 
      {

            #line default
            #line hidden
            @__output.Write("<div id=\"generate-training-request\">\n        <h1>");

            #line 309 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
         @__output.Write(Calvanex.I18N.Calvanex.StudyFlow.GenerateTrainingRequest); 
            
            #line default
            #line hidden
            // #sort-asc stays empty until submitForm copies the table's sort direction into it
            // just before submitting.
            @__output.Write(" (<a href=\"#\" class=\"link-button\" data-bind=\"text: toggleRequestLinkText, click: toggleRequestCollapse\"></a>)</h1>\n            <div class=\"block\" >\n                <input type=\"hidden\" name=\"StudyFlowRequestModel.SortAsc\" id=\"sort-asc\"/>\n                <table class=\"form-table\" data-bind=\"visible: requestExpanded\" style=\"display: none\">\n                    <tr class=\"first\">\n                        <th>");

            #line 313 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
                       @__output.Write(Calvanex.I18N.Calvanex.StudyFlow.ContractDate);
            
            #line default
            #line hidden
            @__output.Write("</th>\n                        <td>\n                            <div>\n                                ");

            #line 316 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
                                   // Starts from the model's contract date and is bound to
                                   // requestViewModel.contractDate. On load it is overwritten by
                                   // any date saved in localStorage.
                                   @__output.Write(Html.TextBoxFor(m => m.ContractDate, new { id = "contract-date", @data_bind = "value: contractDate", Name = "StudyFlowRequestModel.ContractDate" })); 
            
            #line default
            #line hidden
            @__output.Write("\n                            </div>\n                        </td>\n                    </tr>\n                    <tr>\n                        <th>");

            #line 320 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
                       @__output.Write(Calvanex.I18N.Calvanex.StudyFlow.ContractNumber);
            
            #line default
            #line hidden
            @__output.Write("</th>\n                        <td>\n                            <div>\n                                ");

            #line 323 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
                                   // Replaced on load by a saved contract number when localStorage
                                   // holds one.
                                   @__output.Write(Html.TextBoxFor(m => m.ContractNumber, new { id = "contract-number", Name = "StudyFlowRequestModel.ContractNumber", style = "width: 40%;" })); 
            
            #line default
            #line hidden
            @__output.Write("\n                            </div>\n                        </td>\n                    </tr>\n                    <tr>\n                        <th>");

            #line 327 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
                       @__output.Write(Calvanex.I18N.Calvanex.Report.ProtocolNumber);
            
            #line default
            #line hidden
            @__output.Write("</th>\n                        <td class=\"prot-num-wrap-td\">\n                            <div>\n                                <table>\n                                    <tr>\n                                        ");

            #line 331 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
                                   // The numerator picker and its apply link render only when
                                   // AllowProtocolNumerator is true. The request number box after
                                   // them always renders.
                                   if (Model.AllowProtocolNumerator) { 
            
            #line default
            #line hidden
            @__output.Write("<td class=\"prot-num-wrap\">\n                                            <input id=\"prot-num\" type=\"text\" data-bind=\"value: protocolNumerators\" />\n                                        </td>\n                                        <td class=\"apply-prot-num-wrap\" style=\"width: 32px\">\n                                            <a id=\"apply-prot-num\" href=\"#\" title=\"");

            #line 334 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
                                                                                              @__output.Write(Calvanex.I18N.Calvanex.Report.ApplyProtocolNumerator);
            
            #line default
            #line hidden
            @__output.Write("\">\n                                                <img src=\"");

            #line 335 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
                                                      // The image URL is resolved from the application
                                                      // root and HTML-encoded for use inside the
                                                      // attribute.
                                                      @__output.Write(HttpUtility.HtmlEncode(Url.Content("~/Content/Images/add_document.svg")));
            
            #line default
            #line hidden
            @__output.Write("\" alt=\"Apply numerator\" />\n                                            </a>\n                                        </td>\n                                        ");

            #line 338 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
                                   } 
            
            #line default
            #line hidden
            @__output.Write("<td class=\"prot-num-input-wrap\">\n                                            <div class=\"calvanex-validation-error\">");

            #line 340 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
                                           // The validation message for RequestNumber sits above
                                           // its box. The apply link's handler calls valid() on
                                           // the form after filling the box, which refreshes this
                                           // message.
                                           @__output.Write(Html.ValidationMessageFor(m => m.RequestNumber));
            
            #line default
            #line hidden
            @__output.Write("</div>\n                                            <div>\n                                                ");

            #line 341 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
                                           // #prot-num-input receives generated protocol names and
                                           // is cleared whenever the chosen numerator changes.
                                           @__output.Write(Html.TextBoxFor(m => m.RequestNumber, new { id = "prot-num-input", Name = "StudyFlowRequestModel.RequestNumber", style = "width: 100%;" })); 
            
            #line default
            #line hidden
            @__output.Write("\n                                            </div>\n                                        </td>\n                                    </tr>\n                                </table>\n                            </div>\n                        </td>\n                    </tr>\n                    <tr>\n                        <th>");

            #line 347 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
                       @__output.Write(Calvanex.I18N.Calvanex.StudyFlow.FullNameContact);
            
            #line default
            #line hidden
            @__output.Write("</th>\n                        <td>\n                            <div>\n                                ");

            #line 350 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
                                   @__output.Write(Html.TextBoxFor(m => m.FullNameContact, new { Name = "StudyFlowRequestModel.FullNameContact", style = "width: 100%;" })); 
            
            #line default
            #line hidden
            @__output.Write("\n                            </div>\n                        </td>\n                    </tr>\n                    <tr>\n                        <th>");

            #line 354 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
                       @__output.Write(Calvanex.I18N.Calvanex.StudyFlow.AppointmentContact);
            
            #line default
            #line hidden
            @__output.Write("</th>\n                        <td>\n                            <div>\n                                ");

            #line 357 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
                                   @__output.Write(Html.TextBoxFor(m => m.AppointmentContact, new { Name = "StudyFlowRequestModel.AppointmentContact", style = "width: 100%;" })); 
            
            #line default
            #line hidden
            @__output.Write("\n                            </div>\n                        </td>\n                    </tr>\n                    <tr>\n                        <th>");

            #line 361 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
                       @__output.Write(Calvanex.I18N.Calvanex.StudyFlow.EmailContact);
            
            #line default
            #line hidden
            @__output.Write("</th>\n                        <td>\n                            <div>\n                                ");

            #line 364 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
                                   @__output.Write(Html.TextBoxFor(m => m.EmailContact, new { Name = "StudyFlowRequestModel.EmailContact", style = "width: 100%;" })); 
            
            #line default
            #line hidden
            @__output.Write("\n                            </div>\n                        </td>\n                    </tr>\n                    <tr>\n                        <th>");

            #line 368 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
                       @__output.Write(Calvanex.I18N.Calvanex.StudyFlow.PhoneNumberContact);
            
            #line default
            #line hidden
            @__output.Write("</th>\n                        <td>\n                            <div>\n                                ");

            #line 371 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
                                   @__output.Write(Html.TextBoxFor(m => m.PhoneNumberContact, new { Name = "StudyFlowRequestModel.PhoneNumberContact", style = "width: 100%;" })); 
            
            #line default
            #line hidden
            @__output.Write("\n                            </div>\n                        </td>\n                    </tr>\n                    <tr>\n                        <th>");

            #line 375 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
                       @__output.Write(Calvanex.I18N.Calvanex.StudyFlow.TemplateOfReport);
            
            #line default
            #line hidden
            @__output.Write("</th>\n                        <td>\n                            ");

            #line 376 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
                       // The request's template chooser comes from StudyFlowRequestManager's child
                       // action.
                       Html.RenderAction("InPlace", "StudyFlowRequestManager"); 
            
            #line default
            #line hidden
            @__output.Write("</td>\n                    </tr>\n                    <tr class=\"last\">\n                        <td colspan=\"2\">\n                            <button id=\"generate-training-request-button\" type=\"button\" onclick =\"submitForm(this.form);\">");

            #line 380 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
                                        // Calls submitForm rather than submitting directly, so the
                                        // range check, sort copy and localStorage save happen
                                        // first.
                                        @__output.Write(Calvanex.I18N.Calvanex.StudyFlow.Generate);
            
            #line default
            #line hidden
            @__output.Write("</button>\n                        </td>\n                    </tr>\n                    <tr style=\"display:none\">\n                         <td>\n                            <input value=\"");

            #line 383 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
                                  // Sends the current flow id as
                                  // StudyFlowRequestModel.StudyFlowId.
                                  @__output.Write(Model.StudyFlowId);
            
            #line default
            #line hidden
            @__output.Write("\" name=\"StudyFlowRequestModel.StudyFlowId\"/>\n                        </td>\n\t\t\t        </tr>\n                </table>\n            </div>\n        </div>\n\n    <h1>");

            #line 388 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
     @__output.Write(Calvanex.I18N.Calvanex.StudyFlow.Employee); 
            
            #line default
            #line hidden
            // stopBinding on this wrapper keeps requestViewModel's bindings, applied to the
            // enclosing form, out of the filter panel and the table. The closing script binds the
            // filter panel on its own.
            @__output.Write("</h1>\n\t<div class=\"block\" data-bind=\"stopBinding: true\">\n        <div id=\"search-form\" class=\"hide-elements\">\n            <table class=\"form-table\">\n                <tr class=\"first\">\n                    <th>");

            #line 392 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
                   @__output.Write(Calvanex.I18N.Calvanex.Monitoring.FullName);
            
            #line default
            #line hidden
            @__output.Write("</th>\n                    <td>\n                        <input id=\"employee-name\"\r\n                            type=\"text\" \r\n                            data-bind=\"value: searchData.EmployeeFullName\" />\n                    </td>\n                </tr>\n                <tr>\n                    <th style=\"white-space: normal; width: 200px;\">");

            #line 398 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
                                                  @__output.Write(Calvanex.I18N.Calvanex.StudyFlow.TimeStatus);
            
            #line default
            #line hidden
            @__output.Write("</th>\n                    <td>\n                        ");

            #line 399 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
                   // Gives the list the id time-status and binds its value to
                   // searchData.TimeStatus. clearFilter resets that value to 'All'.
                   @__output.Write(Html.DropDownListFor(m => m.TimeStatus, new Dictionary<string, object> { { "id", "time-status" }, { "data-bind", "value: searchData.TimeStatus" } })); 
            
            #line default
            #line hidden
            @__output.Write("\n                    </td>\n                </tr>\n                <tr>\n                    <th style=\"white-space: normal; width: 200px;\">");

            #line 402 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
                                                  @__output.Write(Calvanex.I18N.Calvanex.StudyFlow.ProfileStatus);
            
            #line default
            #line hidden
            @__output.Write("</th>\n                    <td>\n                        ");

            #line 403 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
                   @__output.Write(Html.DropDownListFor(m => m.ProfileStatus, new Dictionary<string, object> { { "id", "profile-status" }, { "data-bind", "value: searchData.ProfileStatus" } })); 
            
            #line default
            #line hidden
            // The Search and Clear buttons call filterViewModel's applyFilter and clearFilter.
            @__output.Write("\n                    </td>\n                </tr>\n                <tr class=\"last\">\n                    <td colspan=\"2\">\n                        <button id=\"search\" type=\"button\" data-bind=\"click: applyFilter\">");

            #line 406 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
                                                 @__output.Write(Calvanex.I18N.Calvanex.Monitoring.Search);
            
            #line default
            #line hidden
            @__output.Write("</button>\n                        <button type=\"button\" data-bind=\"click: clearFilter\">");

            #line 407 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
                                      @__output.Write(Calvanex.I18N.Calvanex.Monitoring.Clear);
            
            #line default
            #line hidden
            @__output.Write("</button>\n                    </td>\n                </tr>\n            </table>\n        </div>\n\n        <div id=\"employee-block\">\n            ");

            #line 413 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
       // Rows come from GetEmployees for the current flow id, keyed by EmployeeId and sorted first
       // by FullName, the only sortable column. CheckboxesName is set only in this branch and uses
       // the StudyFlowRequestModel prefix of the enclosing request form. The three table actions
       // share names with the global functions synchronizeProfiles, fillTimesheet and
       // checkStudyflowStatus; the first and last are declared in the Js section.
       Html.Table(new TableOptions
            {
                BodyTemplate = "employee-table-template-with-tool-tip",
                RowsHighlighting = true,
                Checkboxes = true,
                CheckboxesName = "StudyFlowRequestModel.EmployeeIds",
                RowId = "EmployeeId",
                SelectUrl = Url.Action("GetEmployees", new { flowId = Model.StudyFlowId }),
                DefaultSortColumn = "FullName",
                Columns = new[] {
                    new ColumnOptions("FullName", Calvanex.I18N.Calvanex.StudyFlow.FullName, sortable: true),
                    new ColumnOptions("Indicator", Calvanex.I18N.Calvanex.StudyFlow.Indicator),
                    new ColumnOptions("TimeStatus", Calvanex.I18N.Calvanex.StudyFlow.TimeStatus),
                    new ColumnOptions("StudyingTime", Calvanex.I18N.Calvanex.StudyFlow.StudyingTime),
                    new ColumnOptions("ProfileStatus", Calvanex.I18N.Calvanex.StudyFlow.ProfileStatus),
                    new ColumnOptions("PassedProfilesCount", Calvanex.I18N.Calvanex.StudyFlow.PassedProfilesCount)
                },

                Actions = new RowAction[] {
                    new TemplateAction("employee-studyflow-action"),
                    new TemplateAction("employee-go-schedule-action")
                },

                TableActions = new TableAction[] {
                    new CustomTableAction("synchronizeProfiles", text: Calvanex.I18N.Calvanex.StudyFlow.SynchronizeProfiles),
                    new CustomTableAction("fillTimesheet", text: Calvanex.I18N.Calvanex.StudyFlow.FillTimesheet),
                    new CustomTableAction("checkStudyflowStatus", text: Calvanex.I18N.Calvanex.StudyFlow.CheckStudyflowStatus)
                }
            }, new { id = "employee-table" }); 
            
            #line default
            #line hidden
            @__output.Write("</div>\n    </div>\n    ");

            #line 443 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
      } 
            
            #line default
            #line hidden
            
            #line 443 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
       } else { 
            
            #line default
            #line hidden
            // Branch used without report generation: the same heading, filter panel and table, but
            // with no enclosing form and no stopBinding wrapper.
            @__output.Write("<h1>");

            #line 444 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
         @__output.Write(Calvanex.I18N.Calvanex.StudyFlow.Employee); 
            
            #line default
            #line hidden
            @__output.Write("</h1>\n\t    <div class=\"block\">\n            <div id=\"search-form\" class=\"hide-elements\">\n                <table class=\"form-table\">\n                    <tr class=\"first\">\n                        <th>");

            #line 447 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
                       @__output.Write(Calvanex.I18N.Calvanex.Monitoring.FullName);
            
            #line default
            #line hidden
            @__output.Write("</th>\n                        <td>\n                            <input id=\"employee-name\"\r\n                                type=\"text\" \r\n                                data-bind=\"value: searchData.EmployeeFullName\" />\n                        </td>\n                    </tr>\n                    <tr>\n                        <th style=\"white-space: normal; width: 200px;\">");

            #line 453 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
                                                      @__output.Write(Calvanex.I18N.Calvanex.StudyFlow.TimeStatus);
            
            #line default
            #line hidden
            @__output.Write("</th>\n                        <td>\n                            ");

            #line 454 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
                       @__output.Write(Html.DropDownListFor(m => m.TimeStatus, new Dictionary<string, object> { { "id", "time-status" }, { "data-bind", "value: searchData.TimeStatus" } })); 
            
            #line default
            #line hidden
            @__output.Write("\n                        </td>\n                    </tr>\n                    <tr>\n                        <th style=\"white-space: normal; width: 200px;\">");

            #line 457 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
                                                      @__output.Write(Calvanex.I18N.Calvanex.StudyFlow.ProfileStatus);
            
            #line default
            #line hidden
            @__output.Write("</th>\n                        <td>\n                            ");

            #line 458 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
                       @__output.Write(Html.DropDownListFor(m => m.ProfileStatus, new Dictionary<string, object> { { "id", "profile-status" }, { "data-bind", "value: searchData.ProfileStatus" } })); 
            
            #line default
            #line hidden
            @__output.Write("\n                        </td>\n                    </tr>\n                    <tr class=\"last\">\n                        <td colspan=\"2\">\n                            <button id=\"search\" type=\"button\" data-bind=\"click: applyFilter\">");

            #line 461 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
                                                     @__output.Write(Calvanex.I18N.Calvanex.Monitoring.Search);
            
            #line default
            #line hidden
            @__output.Write("</button>\n                            <button type=\"button\" data-bind=\"click: clearFilter\">");

            #line 462 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
                                          @__output.Write(Calvanex.I18N.Calvanex.Monitoring.Clear);
            
            #line default
            #line hidden
            @__output.Write("</button>\n                        </td>\n                    </tr>\n                </table>\n            </div>\n\n            <div id=\"employee-block\">\n                ");

            #line 469 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
           // Same options as the table above, except that CheckboxesName is not set; no request
           // form encloses the table here.
           Html.Table(new TableOptions
                {
                    BodyTemplate = "employee-table-template-with-tool-tip",
                    RowsHighlighting = true,
                    Checkboxes = true,
                    RowId = "EmployeeId",
                    SelectUrl = Url.Action("GetEmployees", new { flowId = Model.StudyFlowId }),
                    DefaultSortColumn = "FullName",
                    Columns = new[] {
                        new ColumnOptions("FullName", Calvanex.I18N.Calvanex.StudyFlow.FullName, sortable: true),
                        new ColumnOptions("Indicator", Calvanex.I18N.Calvanex.StudyFlow.Indicator),
                        new ColumnOptions("TimeStatus", Calvanex.I18N.Calvanex.StudyFlow.TimeStatus),
                        new ColumnOptions("StudyingTime", Calvanex.I18N.Calvanex.StudyFlow.StudyingTime),
                        new ColumnOptions("ProfileStatus", Calvanex.I18N.Calvanex.StudyFlow.ProfileStatus),
                        new ColumnOptions("PassedProfilesCount", Calvanex.I18N.Calvanex.StudyFlow.PassedProfilesCount)
                    },

                    Actions = new RowAction[] {
                        new TemplateAction("employee-studyflow-action"),
                        new TemplateAction("employee-go-schedule-action")
                    },

                    TableActions = new TableAction[] {
                        new CustomTableAction("synchronizeProfiles", text: Calvanex.I18N.Calvanex.StudyFlow.SynchronizeProfiles),
                        new CustomTableAction("fillTimesheet", text: Calvanex.I18N.Calvanex.StudyFlow.FillTimesheet),
                        new CustomTableAction("checkStudyflowStatus", text: Calvanex.I18N.Calvanex.StudyFlow.CheckStudyflowStatus)
                    }
                }, new { id = "employee-table" }); 
            
            #line default
            #line hidden
            @__output.Write("</div>\n        </div>\n    ");

            #line 509 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
    } 
            
            #line default
            #line hidden
            // Closing script shared by both branches. It turns #search-form into a collapsible
            // block titled with the search heading and applies olimpbutton to its buttons.
            @__output.Write("<script type=\"text/javascript\">    \n        $(function () {\n            $(\"#search-form\").collapsibleBlock({ headerText: \"");

            #line 512 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
                                                       @__output.Write(Calvanex.I18N.Calvanex.Monitoring.ResultsSearch);
            
            #line default
            #line hidden
            // searchResultsModel is read from #employee-table's jQuery data when the document is
            // ready, so the table's viewModel has to be stored there by then. __callback travels
            // with the request data and shows NoResultsFound when rowsCount is zero.
            @__output.Write("\" });\n            $(\"#search-form button\").olimpbutton();\n\n            var searchResultsModel = $('#employee-table').data('viewModel');\n\n            var filterViewModel = {\n                searchData: {\n                    EmployeeFullName: ko.observable(),\n                    TimeStatus: ko.observable(),\n                    ProfileStatus: ko.observable(),\n                    __callback: function () {\n                        if (!searchResultsModel.rowsCount()) {\n                            $.Calvanex.showWarning('");

            #line 524 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
                                                    @__output.Write(Calvanex.I18N.PlatformShared.NoResultsFound);
            
            #line default
            #line hidden
            // applyFilter converts searchData to plain values with ko.mapping.toJS and passes them
            // to requestData. clearFilter resets the observables to "" and 'All', then requests
            // with only the callback, so that reload carries no filter fields.
            @__output.Write("');\n                        }\n                    }\n                },\n                applyFilter: function () {\n                    var data = ko.mapping.toJS(this.searchData);\n\n                    searchResultsModel.requestData(data);\n                },\n                clearFilter: function () {\n                    this.searchData.EmployeeFullName(\"\");\n                    this.searchData.TimeStatus('All');\n                    this.searchData.ProfileStatus('All');\n\n                    searchResultsModel.requestData({ __callback: this.searchData.__callback });\n                }\n            };\n\n            ko.applyBindings(filterViewModel, $(\"#search-form\")[0]);\n        });\n\n        $('#employee-name').combobox({\n            dropDown: false,\n            source: function (request, response) {\n                $.post('");

            #line 547 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
                   // Name suggestions come from this controller's LookupEmployeeName, limited to
                   // the current flow id. This call sits outside the ready wrapper and runs as
                   // soon as the script is parsed; #employee-name appears earlier in the markup,
                   // so it already exists.
                   @__output.Write(Url.Action("LookupEmployeeName"));
            
            #line default
            #line hidden
            @__output.Write("', { studyFlowId: '");

            #line 547 "..\Calvanex.Monitoring.Views\Views\StudyFlowsMonitoring\Index.aspx"
                                                                 @__output.Write(Model.StudyFlowId);
            
            #line default
            #line hidden
            @__output.Write("', filter: request.term }, response);\n            }\n        });\n    </script>\n");
        }
        
        /// <summary>
        /// Hooks __Render__bctrl_31 up as the body placeholder's render delegate.
        /// </summary>
        private void @__BuildControl__bctrl_31(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(@__Render__bctrl_31));
        }
        
        /// <summary>
        /// Runs before the page's init events. The base setup, string resource pointer, control
        /// tree and dependencies are handled in that order, so the master page and content
        /// templates exist before PreInit.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(IndexPage.@__stringResource, 0);
            @__BuildControlTree(this);
            this.AddWrappedFileDependencies(IndexPage.@__fileDependencies);
            // Turns on request validation for form, query string and cookie values. Markup-like
            // input then raises HttpRequestValidationException when code first reads that
            // collection.
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a fixed value rather than one computed from the type.
        /// </summary>
        public override int GetTypeHashCode() {
            return 44027023;
        }
    }
}
