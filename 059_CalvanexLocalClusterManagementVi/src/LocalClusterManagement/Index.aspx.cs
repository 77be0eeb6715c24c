/*
 * Renders the local cluster management page, which shows the cluster's nodes in a table and lets
 * authorized users add, edit, delete, activate and deactivate them. The constructor records the
 * master page and view as file dependencies once for all instances, FrameworkInitialize then
 * builds the control tree, and __BuildControlTree binds two content sections of the master page to
 * builder methods. The content section is written by a render delegate. That delegate writes the
 * dialog containers, the client-side templates and script, and the table. The script wires save,
 * activation and validation behaviour to the table's view model and to the "update-dialog" and
 * "add-dialog" elements.
 */
#pragma warning disable 1591

namespace Calvanex.LocalClusterManagement.Views.LocalClusterManagement
{
    using System;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    
    public class IndexPage : System.Web.Mvc.ViewPage<Calvanex.LocalClusterManagement.ViewModels.IndexViewModel>, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {

        /// <summary>
        /// Performs the framework-level processing that is common to all requests.
        /// </summary>
        protected override void FrameworkInitialize() {
            // The base setup runs first, so the page's own tree, dependencies and request
            // validation are applied on top of it.
            base.FrameworkInitialize();
            SetStringResourcePointer(__stringResource, 0);
            // Sets the master page and content templates; this has to happen here because ASP.NET
            // only accepts a master page assignment before the page's PreInit stage ends.
            __BuildControlTree(this);
            // Uses the dependency list that the constructor already filled on the first instance,
            // so the constructor must run before this method.
            AddWrappedFileDependencies(__fileDependencies);
            // Switches on request validation, so Form, QueryString and cookie values are checked
            // for markup-like input when they are first read.
            Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a fixed value; the page runtime uses it to compare page types, so it has to stay
        /// the same for this page.
        /// </summary>
        public override int GetTypeHashCode() {
            return 1845066036;
        }
        
        #pragma warning disable 1591

        /// <summary>
        /// Attaches this page to ClusterManagement.master and fills its placeholders named
        /// "Calvanex_ClusterManagement_Css" and "Calvanex_ClusterManagement_Content"; each name has
        /// to match a content placeholder in the master page.
        /// </summary>
        private void __BuildControlTree(IndexPage __ctrl) {
            this.MasterPageFile = "/Views/Shared/ClusterManagement.master";
            this.InitializeCulture();
            AddContentTemplate("Calvanex_ClusterManagement_Css", new System.Web.UI.CompiledTemplateBuilder(__BuildControl__bctrl_2));
            System.Web.UI.IParserAccessor __parser = __ctrl;
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            AddContentTemplate("Calvanex_ClusterManagement_Content", new System.Web.UI.CompiledTemplateBuilder(__BuildControl__bctrl_3));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
        }

        /// <summary>
        /// Adds the styles for both node dialogs: the label column of their form tables gets a
        /// fixed 140px width and top alignment, so labels stay lined up beside multi-line fields.
        /// </summary>
        private void __BuildControl__bctrl_2(System.Web.UI.Control __ctrl) {
            ((System.Web.UI.IParserAccessor)__ctrl).AddParsedSubObject(new System.Web.UI.LiteralControl("\n    <style>\n        #add-dialog .form-table th, #update-dialog .form-table th { " +
                        "\n            width: 140px; \n            vertical-align: top;\n        }\n    <" +
                        "/style>\n"));
        }

        /// <summary>
        /// Writes the whole content section straight to the output, mixing literal markup with
        /// localized strings and action URLs resolved on the server.
        /// </summary>
        private void __Render__bctrl_3(System.Web.UI.HtmlTextWriter __outputWriter, System.Web.UI.Control parameterContainer) {
            __outputWriter.Write("\n\n    ");
 // Users who cannot manage nodes get no dialog containers at all, which matches the Edit, Delete
 // and Add table actions being disabled for them below.
 if (Model.CanManage) { 
 // The add dialog is left out when ExcludeForOlimpoks is set; in that case Adding is also null, so
 // no control in the table can open it.
 if (!Model.ExcludeForOlimpoks) { 
            __outputWriter.Write("<div id=\"add-dialog\" style=\"display: none;\">");
            // Renders the "Add" partial with a blank NodeViewModel, so the hidden form starts
            // empty; the div id is what the table's add action and openAddDialog look up.
            System.Web.Mvc.Html.RenderPartialExtensions.RenderPartial(Html, "Add", new global::Calvanex.LocalClusterManagement.ViewModels.NodeViewModel());
            __outputWriter.Write("</div>\n        ");
 } 
            __outputWriter.Write("<div id=\"update-dialog\" style=\"display: none;\">");
            // The "Update" partial also starts from a blank model; the edit dialog and every
            // script that targets "#update-dialog" depend on this container id.
            System.Web.Mvc.Html.RenderPartialExtensions.RenderPartial(Html, "Update", new global::Calvanex.LocalClusterManagement.ViewModels.NodeViewModel());
            __outputWriter.Write("</div>\n    ");
 } 
            // The quota column shows the localized "unlimited" text when the quota is -1 or at
            // least 10000. For example, 10000 and -1 both show the text, while 9999 shows as 9999.
            __outputWriter.Write("<script type=\"text/html\" id=\"quota-column-template\">\n" +
                    "        {{ var quota = ko.utils.unwrapObservable(it.$data.Quota); }}\n" +
                    "        {{= (quota == -1 || quota >= 10000 ? '");
            __outputWriter.Write(global::Calvanex.I18N.Calvanex.LocalClusterManagement.Unlimited);
            __outputWriter.Write("' : quota) }}\n" +
                    "    </script>\n" +
                    "\n" +
                    "    <script type=\"text/html\" id=\"url-column-template\">\n" +
                    "        {{ var url = ko.utils.unwrapObservable(it.$data.Url); }}\n" +
                    "        {{? /^https?:\\/\\//i.test(url || '') }}<a href=\"{{! url }}\" target=\"_blank\">{{! url }}</a>{{??}}{{! url }}{{?}}\n" +
                    "    </script>\n" +
                    "\n" +
                    "    <script type=\"text/javascript\">\n" +
                    "        function toggleParametersText() {\n" +
                    "            this.ParametersTextVisible(!this.ParametersTextVisible());\n" +
                    "        }\n" +
                    "\n" +
                    "        function saveNodeSettings(data) {\n" +
                    "            var isLockedRow = data;\n" +
                    "            var redirectIfNecessary = function (ctx) {\n" +
                    "                if (isLockedRow && ctx && ctx.data && ctx.data.Port) {\n" +
                    "                    if (location.port !== ctx.data.Port && location.port !== ctx.data.ProxyPort) {\n" +
                    "                        $.Calvanex.showSuccess(\"");
            __outputWriter.Write(global::Calvanex.I18N.Calvanex.LocalClusterManagement.PageRedirecting);
            // After a successful save, a locked row is redirected when the page's current port
            // matches neither the saved Port nor the ProxyPort. Plain http moves to Port and https
            // moves to ProxyPort. For example, a page served over http on 8080 that saves Port
            // 9090 and ProxyPort 9443 jumps to 9090.
            __outputWriter.Write("\");\n" +
                    "                        if (location.protocol !== 'https:')\n" +
                    "                            location.port = ctx.data.Port;\n" +
                    "                        else\n" +
                    "                            location.port = ctx.data.ProxyPort;\n" +
                    "                    }\n" +
                    "                }\n" +
                    "            };\n" +
                    "\n" +
                    "            return {\n" +
                    "                saveTransport: function (ctx, onSuccess, onError) {\n" +
                    "                    $.Calvanex.showLoader();\n" +
                    "                    $.ajax({\n" +
                    "                        url: ctx.url,\n" +
                    "                        data: ctx.params,\n" +
                    "                        type: 'POST',\n" +
                    "                        dataType: 'json',\n" +
                    "                        global: false,\n" +
                    "                        success: function (json) {\n" +
                    "                            $.Calvanex.hideLoader();\n" +
                    "\n" +
                    "                            if (json && json.error) {\n" +
                    "                                if ($.isFunction(onError))\n" +
                    "                                    onError();\n" +
                    "\n" +
                    "                                if (!json.prevent_show_popup_error_message) {\n" +
                    "                                    $.Calvanex.showError(json.error);\n" +
                    "                                }\n" +
                    "                            } else {\n" +
                    "                                if ($.isFunction(onSuccess)) {\n" +
                    "                                    onSuccess();\n" +
                    "                                    redirectIfNecessary(ctx);\n" +
                    "                                }\n" +
                    "                            }\n" +
                    "                        },\n" +
                    "                        error: function (jqXHR, ajaxSettings, thrownError) {\n" +
                    "                            if (jqXHR.status == 500) {\n" +
                    "                                $.Calvanex.showErrorExt(jqXHR, ajaxSettings, thrownError);\n" +
                    "                                $('#update-dialog').data('in-progress', false).olimpdialog('close');\n" +
                    "                                $.Calvanex.hideLoader();\n" +
                    "                                return;\n" +
                    "                            }\n" +
                    "\n" +
                    "                            var retries = 30;\n" +
                    "                            var checkStateAfter2Sec = function () {\n" +
                    "                                setTimeout(function () {\n" +
                    "                                    $.ajax({\n" +
                    "                                        url: '");
            // The state URL is resolved with an empty area, so it points at the Service controller
            // outside any MVC area.
            __outputWriter.Write(Url.Action("GetState", "Service", new { area = string.Empty }));
            // When the save request fails with a status other than 500, the script polls the state
            // action every 2 seconds. The counter starts at 30 and is decremented before it is
            // tested, so there are at most 30 polls, about 60 seconds. The first successful poll
            // calls onSuccess and then clears it, so onSuccess runs only once. After the last
            // failed poll, the redirect check and onError run.
            __outputWriter.Write("',\n" +
                    "                                        type: 'POST',\n" +
                    "                                        global: false,\n" +
                    "                                        success: function (state) {\n" +
                    "                                            if ($.isFunction(onSuccess)) {\n" +
                    "                                                onSuccess();\n" +
                    "                                                onSuccess = null;\n" +
                    "                                                redirectIfNecessary(ctx);\n" +
                    "                                            }\n" +
                    "\n" +
                    "                                            $.Calvanex.hideLoader();\n" +
                    "                                        },\n" +
                    "                                        error: function () {\n" +
                    "                                            if (--retries > 0) {\n" +
                    "                                                checkStateAfter2Sec();\n" +
                    "                                                return;\n" +
                    "                                            }\n" +
                    "\n" +
                    "                                            redirectIfNecessary(ctx);\n" +
                    "\n" +
                    "                                            onError();\n" +
                    "                                        }\n" +
                    "                                    });\n" +
                    "                                }, 2000);\n" +
                    "                            };\n" +
                    "\n" +
                    "                            checkStateAfter2Sec();\n" +
                    "                        }\n" +
                    "                    });\n" +
                    "                }\n" +
                    "            }\n" +
                    "        }\n" +
                    "\n" +
                    "        function openEditUserNodeDialog() {\n" +
                    "            var invocationParams = $('#update-dialog').data('invocationParams');\n" +
                    "            var invokeSave = invocationParams && invocationParams.saveTransport && $.isFunction(invocationParams.saveTransport);\n" +
                    "            if (!invokeSave)\n" +
                    "                $('#update-dialog').data('invocationParams', saveNodeSettings(false))\n" +
                    "        }\n" +
                    "\n" +
                    "        function openAddDialog() {\n" +
                    "            $('#add-dialog').data('prevent-close-on-error', true);\n" +
                    "        }\n" +
                    "\n" +
                    "        function openEditDefaultNodeDialog(args) {\n" +
                    "            $('#nodes-table').data('viewModel').invokeAction(1, this, saveNodeSettings(true));\n" +
                    "\n" +
                    "            return false;\n" +
                    "        }\n" +
                    "\n" +
                    "        function nodeActivationResultHandler(res) {\n" +
                    "            \n" +
                    "            res && setTimeout($('#nodes-table').data('viewModel').reload, 1000);\n" +
                    "        }\n" +
                    "        function activateNode() {\n" +
                    "            $.post('");
            // Sends the row's Name to the Activate action; "this" is the row's data with an
            // observable Name, as set up by the dot binding in the switch template.
            __outputWriter.Write(Url.Action("Activate"));
            __outputWriter.Write("', { name: this.Name() }, nodeActivationResultHandler, 'json');\n" +
                    "\n" +
                    "            return false;\n" +
                    "        }\n" +
                    "        function deactivateNode() {\n" +
                    "            var self = this;\n" +
                    "            $.post('");
            __outputWriter.Write(Url.Action("Deactivate"));
            // Does the same as activateNode but posts to Deactivate. The shared handler reloads
            // the table one second later only when the JSON result is truthy.
            __outputWriter.Write("', { name: this.Name() }, nodeActivationResultHandler, 'json');\n" +
                    "\n" +
                    "            return false;\n" +
                    "        }\n" +
                    "    </script>\n" +
                    "\n" +
                    "    <script type=\"text/html\" id=\"switch-node-action\">\n" +
                    "        {{? !ko.utils.unwrapObservable(it.$data.IsActive) }}\t\n" +
                    "            <a class=\"action icon icon-turnon -has-dot-binding\" title=\"");
            // The switch template shows exactly one icon per row: turn-on while IsActive is false,
            // and turn-off while it is true. Each icon binds its click to the matching function
            // through the row's context id.
            __outputWriter.Write(global::Calvanex.I18N.Calvanex.LocalClusterManagement.ActivateTitle);
            __outputWriter.Write("\" href=\"#\"\n" +
                    "                data-dot-bind=\"click: activateNode\"\n" +
                    "                data-dot-context=\"{{= it.$$contextId }}\">\n" +
                    "            </a>\n" +
                    "        {{?? ko.utils.unwrapObservable(it.$data.IsActive) }}\n" +
                    "            <a class=\"action icon icon-turnoff -has-dot-binding\" title=\"");
            // The title of the deactivate icon is localized here; it has to stay aligned with the
            // deactivateNode binding on the same anchor.
            __outputWriter.Write(global::Calvanex.I18N.Calvanex.LocalClusterManagement.DeactivateTitle);
            __outputWriter.Write("\" href=\"#\"\n" +
                    "                data-dot-bind=\"click: deactivateNode\"\n" +
                    "                data-dot-context=\"{{= it.$$contextId }}\">\n" +
                    "            </a>\n" +
                    "        {{?}}\n" +
                    "    </script>\n" +
                    "\n" +
                    "    <script type=\"text/html\" id=\"default-node-locked-template\">\n" +
                    "        <div style=\"text-align:right\">\n" +
                    "            <a class=\"icon icon-pencil-active action -has-dot-binding\" href=\"#\" title=\"");
            // Rows that are locked (see RowLocked) get only this pencil instead of the normal
            // actions. Its click calls openEditDefaultNodeDialog with the row data as "this". That
            // path uses a save transport created with the redirect turned on, and the EditAction
            // sits at zero-based position 1 of the Actions array defined below.
            __outputWriter.Write(global::Calvanex.I18N.PlatformShared.Edit);
            __outputWriter.Write("\"\n" +
                    "                data-dot-context=\"{{= it.$$contextId }}\"\n" +
                    "                data-dot-bind=\"click: openEditDefaultNodeDialog.bind($data)\">\n" +
                    "            </a>\n" +
                    "        </div>\n" +
                    "    </script>\n" +
                    "\n" +
                    "    <h1>");
            // The heading is followed by the table block, which holds the node grid.
            __outputWriter.Write(global::Calvanex.I18N.Calvanex.LocalClusterManagement.LocalCluster);
            __outputWriter.Write("</h1>\n    <div class=\"block\">\n        ");
 // Rows are keyed by Name, sorted by Name by default and rendered with the doT engine. That is why
 // the client templates above use {{ }} syntax and it.$data. IsLocked picks which rows use the
 // locked template.
 var options = new global::Calvanex.UI.Helpers.TableOptions() { 
                // The table loads its rows from the GetNodes action.
                SelectUrl = Url.Action("GetNodes"),
                BodyTemplateEngine = Calvanex.UI.Helpers.TemplateEngines.DoT,
                RowId = "Name",
                RowLocked = "IsLocked",
                RowLockedTemplate = "default-node-locked-template",
                DefaultSortColumn = "Name",
                PagingAllowAll = true,
                Columns = new global::Calvanex.UI.Helpers.ColumnOptions[] { 
                    new global::Calvanex.UI.Helpers.ColumnOptions("Name", global::Calvanex.I18N.Calvanex.LocalClusterManagement.Name, "15%", true, null),
                    new global::Calvanex.UI.Helpers.ColumnOptions("ReadableName", global::Calvanex.I18N.Calvanex.LocalClusterManagement.ReadableName, null, true, null),
                    new global::Calvanex.UI.Helpers.ColumnOptions("Quota", global::Calvanex.I18N.Calvanex.LocalClusterManagement.Quota, "15%", true, null) { TemplateId="quota-column-template" },
                    new global::Calvanex.UI.Helpers.ColumnOptions("Port", global::Calvanex.I18N.Calvanex.LocalClusterManagement.Port, "10%", true, null),
                    new global::Calvanex.UI.Helpers.ColumnOptions("Url", global::Calvanex.I18N.Calvanex.LocalClusterManagement.Url, "15%", true, null) { TemplateId="url-column-template" }
                },
                Actions = new global::Calvanex.UI.Helpers.RowAction[] { new global::Calvanex.UI.Helpers.TemplateAction("switch-node-action"), new global::Calvanex.UI.Helpers.EditAction("update-dialog", new global::Calvanex.UI.Helpers.DialogOptions { Title = global::Calvanex.I18N.Calvanex.LocalClusterManagement.Edit, Width = "744px", AddingTitle = global::Calvanex.I18N.Calvanex.LocalClusterManagement.Create }, null) { OnOpen = "function() { openEditUserNodeDialog(); }", Disabled=!Model.CanManage }, new global::Calvanex.UI.Helpers.DeleteAction(Url.Action("Delete"), global::Calvanex.I18N.Calvanex.LocalClusterManagement.ConfirmDelete, null, null, null) { Disabled=!Model.CanManage } },
                Adding = Model.ExcludeForOlimpoks ? null : new global::Calvanex.UI.Helpers.AddingOptions() { Disabled = !Model.CanManage, Text = global::Calvanex.I18N.Calvanex.LocalClusterManagement.AddNode, New = new { Name = string.Empty, ReadableName = string.Empty, Quota = 0, Port = string.Empty, ProxyPort = 0, Url = string.Empty, Login = string.Empty, ShowEnabledNode = true }, Action = new global::Calvanex.UI.Helpers.EditAction("add-dialog", new global::Calvanex.UI.Helpers.DialogOptions { Title = global::Calvanex.I18N.Calvanex.LocalClusterManagement.AddNode, Width="560", AddingTitle = global::Calvanex.I18N.Calvanex.LocalClusterManagement.Create }, null){ OnOpen = "function() { openAddDialog(); }" } }
            };
            // Renders the grid with the id "nodes-table". The scripts read its view model from
            // this element's data to reload it and to invoke actions.
            global::Calvanex.UI.Helpers.TableHelpers.Table(Html, options, new { Id = "nodes-table" });
            // Before the update form is submitted, a locked row with an empty ReadableName causes
            // a warning to be shown. The handler reads the row through the dialog's "itemModel"
            // data.
            __outputWriter.Write("</div>\n" +
                    "\n" +
                    "    <script type=\"text/javascript\">\n" +
                    "        $(function () {\n" +
                    "            $('#update-dialog').bind('beforeSubmit', function () {\n" +
                    "                var itemModel = $(this).data('itemModel');\n" +
                    "                if (itemModel && itemModel.IsLocked()) {\n" +
                    "                    var textInput = $(this).find('input[name=\"ReadableName\"]');\n" +
                    "                    if (textInput.val().length == 0) {\n" +
                    "                        $.Calvanex.showNewWarning('");
            // The localized text is inserted inside a single-quoted script string.
            __outputWriter.Write(global::Calvanex.I18N.Calvanex.LocalClusterManagement.ErrorNodeParametersSave);
            __outputWriter.Write("');\n" +
                    "                    }\n" +
                    "                }\n" +
                    "            });\n" +
                    "\n" +
                    "            $('#update-dialog').bind('afterSubmit', function () {\n" +
                    "                $.Calvanex.showNewSuccess(' ");
            // After a successful submit, a success message is shown and the grid reloads, so
            // edited values appear without refreshing the page.
            __outputWriter.Write(global::Calvanex.I18N.Calvanex.LocalClusterManagement.SettingsSavedSuccessfully);
            // Once a locked row's values have been applied to the form, ReadableName is made
            // read-only. The port validators pass when their field is empty or differs from the
            // other port field in the same form. For example, Port 8080 with ProxyPort 8080 fails
            // both checks, while 8080 with 8443 passes. addBool registers each rule with
            // unobtrusive validation under the same name used by the inputs' data-val attributes.
            __outputWriter.Write("');\n" +
                    "\n" +
                    "                $('#nodes-table').data('viewModel').reload();\n" +
                    "            });\n" +
                    "\n" +
                    "            $('#update-dialog').bind('afterApply',\n" +
                    "                function () {\n" +
                    "                    var itemModel = $(this).data('itemModel');\n" +
                    "                    if (itemModel && itemModel.IsLocked()) {\n" +
                    "                        var textInput = $(this).find('input[name=\"ReadableName\"]');\n" +
                    "                        if (textInput.length) {\n" +
                    "                            textInput.attr(\"readonly\", \"readonly\");\n" +
                    "                        }\n" +
                    "                    }\n" +
                    "                });\n" +
                    "\n" +
                    "            $.validator.addMethod(\"isvalidportswitchablevalidator\", function (value, element, params) {\n" +
                    "                var self = this;\n" +
                    "                var proxyPortValue = ($(self.currentForm)[0]).ProxyPort.value;\n" +
                    "\n" +
                    "                if (value == '' || value != proxyPortValue)\n" +
                    "                    return true;\n" +
                    "\n" +
                    "                return false;\n" +
                    "            });\n" +
                    "            $.validator.unobtrusive.adapters.addBool(\"isvalidportswitchablevalidator\");\n" +
                    "\n" +
                    "            $.validator.addMethod(\"isvalidproxyportswitchablevalidator\", function (value, element, params) {\n" +
                    "                var self = this;\n" +
                    "                var portValue = ($(self.currentForm)[0]).Port.value;\n" +
                    "\n" +
                    "                if (value == '' || value != portValue)\n" +
                    "                    return true;\n" +
                    "\n" +
                    "                return false;\n" +
                    "            });\n" +
                    "            $.validator.unobtrusive.adapters.addBool(\"isvalidproxyportswitchablevalidator\");\n" +
                    "        })\n" +
                    "    </script>\n" +
                    "\n");
        }
        
        /// <summary>
        /// Gives the content placeholder a render delegate, so its output comes from
        /// __Render__bctrl_3 and not from child controls.
        /// </summary>
        private void __BuildControl__bctrl_3(System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(__Render__bctrl_3);
        }
        
        #pragma warning restore 1591


        #pragma warning restore 1591

        /// <summary>
        /// Static, so it is shared by every instance of the page; it makes the constructor compute
        /// the dependency list only on the first instance.
        /// </summary>
        private static bool __initialized;

        private static object __stringResource;

        /// <summary>
        /// Holds the wrapped dependency list built in the constructor and read by
        /// FrameworkInitialize.
        /// </summary>
        private static object __fileDependencies;

        /// <summary>
        /// Reads and writes a static field, so a value set through any instance is seen by all of
        /// them.
        /// </summary>
        [System.Obsolete()]
        protected override int AutoHandlers {
			get {
				return __autoHandlers;
			}
			set {
				__autoHandlers = value;
			}
		}
		private static int __autoHandlers;

		/// <summary>
		/// Gives the page a short way to reach the HttpApplication that serves the current request
		/// context.
		/// </summary>
		protected HttpApplication ApplicationInstance {
			get {
				return this.Context.ApplicationInstance;
			}
		}

		/// <summary>
		/// Returns the current request's profile cast to DefaultProfile.
		/// </summary>
		protected System.Web.Profile.DefaultProfile Profile {
			get {
				return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
			}
		}

        /// <summary>
        /// Sets the app-relative virtual path on every instance. The dependency list, however, is
        /// built once and covers both the master page and this view, so the runtime notices when
        /// either file changes.
        /// </summary>
        public IndexPage() {
            this.AppRelativeVirtualPath = "~/Views/LocalClusterManagement/Index.aspx";
            if ((IndexPage.__initialized != true)) {
                __fileDependencies = GetWrappedFileDependencies(new string[] {
                        "/Views/Shared/ClusterManagement.master",
                        "~/Views/LocalClusterManagement/Index.aspx"});
                IndexPage.__initialized = true;
            }
        }
    }
}
#pragma warning restore 1591
