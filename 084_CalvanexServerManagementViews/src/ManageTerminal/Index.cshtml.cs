/*
 * Renders the terminal management page as a WebForms-style MVC view: a filter block, a terminal
 * table, an installer download link, a QR code print dialog, and the client script that wires them
 * together. The constructor records the master page and view file as dependencies once per type.
 * FrameworkInitialize then builds the control tree, which attaches the master page and registers a
 * content template whose render delegate writes all the markup. Rendering branches on the model:
 * IsGlobal adds the edit dialog, the edit and delete row actions and the edit dialog scripts,
 * while a non-global or exclusive model hides the table buttons. In the browser, a Knockout view
 * model keeps the filter in the URL hash and a cookie, and passes it to the table's view model
 * before the first load.
 */
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Authentication;
using System.Web;
using System.Web.Caching;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Routing;
using Calvanex.Core.Mvc;
using Calvanex.ServerManagement;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;
using Calvanex.UI.Helpers;
using Calvanex.Configuration;
using Calvanex.ServerManagement.I18N;
using System;
using Calvanex.ServerManagement.ViewModels;
using Calvanex.I18N;

namespace Calvanex.ServerManagement.Views.ManageTerminal
{
    /// <summary>
    /// Page handler for the terminal list view, typed to ManageTerminalViewModel;
    /// IRequiresSessionState makes ASP.NET load session state for each request it serves.
    /// </summary>
    public class IndexPage : CalvanexViewPage<ManageTerminalViewModel>, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.IHttpHandler
    {
        /// <summary>
        /// Shared by every instance, so the dependency list is built by the first constructed page
        /// and reused by all later ones.
        /// </summary>
        private static bool @__initialized;

        private static object @__stringResource;
        /// <summary>
        /// Wrapped dependency list produced once in the constructor and handed to the base page in
        /// FrameworkInitialize for each request.
        /// </summary>
        private static object @__fileDependencies;
        /// <summary>
        /// Backing store for AutoHandlers; being static, a value set through any instance is seen
        /// by all instances.
        /// </summary>
        private static int @__autoHandlers;

        /// <summary>
        /// Sets the virtual path before anything else, because the base page resolves relative
        /// paths and the master page against it.
        /// </summary>
        public IndexPage()
        {
            this.AppRelativeVirtualPath = "~/Views/ManageTerminal/Index.aspx";
            // The flag is checked and set without a lock, so two first requests may each build the
            // list; both produce the same dependencies, and the last write wins.
            if ((global::Calvanex.ServerManagement.Views.ManageTerminal.IndexPage.@__initialized == false))
            {
                string[] dependencies = new string[] {
                        "/Views/Shared/ServerManagement.master",
                        "~/Views/ManageTerminal/Index.aspx"};
                // Both the master page and the view itself are listed, so a change to either file
                // makes ASP.NET rebuild this page.
                global::Calvanex.ServerManagement.Views.ManageTerminal.IndexPage.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::Calvanex.ServerManagement.Views.ManageTerminal.IndexPage.@__initialized = true;
            }
        }

        /// <summary>
        /// Redirects the base page's auto-handler setting to the static field rather than to
        /// per-instance state.
        /// </summary>
        [global::System.Obsolete]
        protected override int @AutoHandlers
        {
            get
            {
                return global::Calvanex.ServerManagement.Views.ManageTerminal.IndexPage.@__autoHandlers;
            }
            set
            {
                global::Calvanex.ServerManagement.Views.ManageTerminal.IndexPage.@__autoHandlers = value;
            }
        }

        /// <summary>
        /// Typed shortcut to the application object of the current request; the cast assumes
        /// Context is set, which is true only while a request is being processed.
        /// </summary>
        protected global::System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return ((global::System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// Typed shortcut to the request's profile; the cast expects the profile provider to yield
        /// a DefaultProfile.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Runs from FrameworkInitialize. It sets the master page, runs culture initialization so
        /// the localized resource strings below resolve in the request's culture, and registers the
        /// single content section.
        /// </summary>
        private void @__BuildControlTree(global::Calvanex.ServerManagement.Views.ManageTerminal.IndexPage @__ctrl)
        {
            this.MasterPageFile = @"/Views/Shared/ServerManagement.master";
            this.InitializeCulture();
            // The key must match a content placeholder in the master page; the template builder
            // calls __BuildControl__bctrl_13 when the master page instantiates that section.
            @__ctrl.AddContentTemplate("Calvanex_ServerManagement_Content", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_13)));
        }

        /// <summary>
        /// Writes the whole content section in document order. Static markup and localized strings
        /// are interleaved with helper calls that write directly to the view's output, and several
        /// model flags decide which script blocks are emitted.
        /// </summary>
        private void @__Render__bctrl_13(global::System.Web.UI.HtmlTextWriter @__output, global::System.Web.UI.Control parameterContainer)
        {
            @__output.Write("\n\n<div id=\"filter-block\">\n    <h1>Фильтр (<a href=\"#\" class=\"link-button\" data-bind=\"text: toggleLinkText, click: toggleCollapse\"></a>)\n" +
                    "    </h1>\n    <div class=\"block\">\n        <table class=\"form-table\" data-bind=\"visible: expanded\">\n" +
                    "            <tr>\n                <th>Название</th>\n                <td>\n                   " +
                    " <input type=\"text\" data-bind=\"value: filterData.Name\"/>\n                </td>\n     " +
                    "       </tr>\n            <tr>\n                <th>Подразделение</th>\n                <t" +
                    "d>\n                    ");
            // Renders the subdivision select bound to SubdivisionId with multiple selection and a
            // fixed id; the script below finds it by that id and turns it into a multiselect, so
            // both must change together.
            @__output.Write(this.Html.DropDownListFor<ManageTerminalViewModel, int?>(
                         m => m.SubdivisionId, Model.AllSubdivisions, new Dictionary<string, object>()
                  {
                 {  "multiple", "true" },
                 {  "id", "subdivison-filter-list" }
                  }
                  ));
            @__output.Write("\n                </td>\n            </tr>\n            <tr class=\"last\">\n              " +
                    "  <td colspan=\"2\">\n                    <button type=\"button\" data-bind=\"click: submitFil" +
                    "terData\">Показать</button>\n                    <button type=\"button\" data-bind=\"clic" +
                    "k: resetFilterData\">Сбросить</button>\n                </td>\n            </tr>\n  " +
                    "      </table>\n    </div>\n</div>\n\n<h1>");
            @__output.Write(global::Calvanex.ServerManagement.I18N.ManageTerminal.ManageTerminalsTitle);
            @__output.Write("</h1>\n\n");
            // The edit dialog container and the Edit child action are rendered only for a global
            // model; the EditAction row action and the IsGlobal script below target this element
            // by id.
            if ((this.Model.IsGlobal))
            {
                @__output.Write("<div id=\"edit-dialog\">\n        ");
                global::System.Web.Mvc.Html.ChildActionExtensions.RenderAction(this.Html, "Edit");
                @__output.Write("</div>\n");
            }
            // Client template for the subdivisions column; the server-side SubdivisionsSeparator
            // is placed inside a JavaScript regex literal, so every separator in the joined list
            // is shown as a comma followed by a space.
            @__output.Write("<script type=\"text/html\" id=\"subdivisions-list-template\">\n    <span data-bind=\"text:" +
                    " function () { return $data.SubdivisionsList().replace(/");
            @__output.Write(this.Model.SubdivisionsSeparator);
            // Terminal type template: a value of 0 shows the first label, and any other value,
            // including the new-row default of 1, shows the PIN label.
            @__output.Write("/g, \', \'); }()\"></span>\n</script>\n\n<script type=\"text/html\" id=\"terminal-type-templa" +
                    "te\">\n    <span data-bind=\"text: function () { return $data.TerminalType() == 0 ? \'");
            @__output.Write(global::Calvanex.ServerManagement.I18N.ManageTerminal.OlimpoksLabel);
            @__output.Write("\' : \'");
            @__output.Write(global::Calvanex.ServerManagement.I18N.ManageTerminal.PinLabel);
            // Starting page template: only mode 1 shows the main page label; any other mode shows
            // the pre-shift briefing label.
            @__output.Write("\'; }()\"></span>\n</script>\n\n<script type=\"text/html\" id=\"starting-page-template\">\n   " +
                    " <span data-bind=\"text: function () { return $data.StartingPageMode() == 1 ? \'");
            @__output.Write(global::Calvanex.ServerManagement.I18N.ManageTerminal.MainPage);
            @__output.Write("\' : \'");
            @__output.Write(global::Calvanex.ServerManagement.I18N.ManageTerminal.PreshiftBriefingPage);
            @__output.Write("\'; }()\"></span>\n</script>\n\n<script type=\"text/html\" id=\"register-action\">\n   " +
                    " <!-- ko if: ShowRegisterIcon -->\n    <a class=\"icon icon-with-label-unregister icon-u" +
                    "nregistered-device action\" title=\"Зарегистрировать текущее устройство\" data-bind=\"click:" +
                    " $root.registerTerminal\" href=\"#\"> не привязан</a>\n    <!-- /ko -->\n    <!-- ko i" +
                    "f: ShowUnregisterIcon -->\n    <a class=\"icon icon-with-label-register icon-registered-" +
                    "device action\" title=\"Освободить терминал\" data-bind=\"click: $root.unregisterTerminal\" h" +
                    "ref=\"#\"> привязан</a>  \n    <!-- /ko --></script>\n\n<div class=\"block\">\n    ");
            // Stays null for a non-global model, so the table is built with no edit or delete row
            // actions.
            RowAction[] actions = null;
            if ((this.Model.IsGlobal))
            {
                // The edit action opens the "edit-dialog" element rendered above, and the delete
                // action posts to the Delete action after a localized confirmation; the callback
                // strings are JavaScript source that calls functions defined in the script block
                // further down.
                actions = new RowAction[] {
                        new EditAction("edit-dialog", new DialogOptions()
                        {
                            Title = "Редактирование",
                            Width = "580px"
                        }, null)
                        {
                            // Both callbacks are passed as source text, so the names
                            // EditErrorFunction and setRadioButtonByAllowLoginFromMobile must
                            // exist as globals when the dialog runs them.
                            OnEditError = "function(dialog, itemModel, sourceModel) { EditErrorFunction(dialog, itemModel, so" +
                                "urceModel); }",
                            OnOpen = "function(ev) { setRadioButtonByAllowLoginFromMobile(); }"
                        },
                        new DeleteAction(this.Url.Action("Delete"), global::Calvanex.ServerManagement.I18N.ManageTerminal.ConfirmDelete, null, null)
                        {
                            OnDeleted = "function() { terminalSuccessfullyDeleted(); }"
                        }};
            }
            // Builds the terminal table: rows come from GetAllTerminals, the "New" object supplies
            // field defaults for a new terminal (service port from configuration, type 1, empty
            // binding key), and ManualLoad defers fetching until the page script calls
            // tableModel.load.
            Calvanex.UI.Helpers.TableHelpers.Table(this.Html, new TableOptions()
            {
                SelectUrl = this.Url.Action("GetAllTerminals"),
                Adding = new AddingOptions()
                {
                    Text = global::Calvanex.ServerManagement.I18N.ServerManagement.Add,
                    DialogTitle = global::Calvanex.ServerManagement.I18N.ServerManagement.DialogTitleCreateTerminal,
                    New = new
                    {
                        Id = 0,
                        BindingKey = string.Empty,
                        ClientHostInfo = global::Calvanex.ServerManagement.I18N.ManageTerminal.TerminalIsNotBounded,
                        SticherTemplate = string.Empty,
                        FileSystemId = string.Empty,
                        ServicePort = CalvanexServerConfiguration.DefaultTerminalServicePort,
                        Name = string.Empty,
                        IsAccessGranted = false,
                        TerminalType = 1,
                        ShowSystemMessages = false,
                        IsAllowedLoginFromMobile = false,
                        MobilTerminalType = 0,
                        Callsign = string.Empty
                    }
                },
                ManualLoad = true,
                Columns = new ColumnOptions[] {
                    new ColumnOptions("Condition", "Состояние", null, false)
                    {
                        // The state column renders through the register-action template, which
                        // shows either the register link or the release link depending on the
                        // row's ShowRegisterIcon and ShowUnregisterIcon flags.
                        TemplateId = "register-action"
                    },
                    new ColumnOptions("CurrentTerminal", string.Empty, null, true),
                    new ColumnOptions("Name", global::Calvanex.ServerManagement.I18N.ManageTerminal.Name, null, true),
                    new ColumnOptions("TerminalType", global::Calvanex.ServerManagement.I18N.ManageTerminal.TerminalType, null, true)
                    {
                        TemplateId = "terminal-type-template"
                    },
                    new ColumnOptions("SubdivisionsList", global::Calvanex.ServerManagement.I18N.ManageTerminal.SubdivisionsList, null, false)
                    {
                        TemplateId = "subdivisions-list-template"
                    },
                    new ColumnOptions("ServicePortTableView", global::Calvanex.ServerManagement.I18N.ManageTerminal.ServicePort, null, true),
                    new ColumnOptions("StartingPageMode", global::Calvanex.ServerManagement.I18N.ManageTerminal.StartingPageMode, null, true)
                    {
                        TemplateId = "starting-page-template"
                    }},
                Actions = actions,
                DefaultSortColumn = "Name"
            }, new { @class = "manage-terminals-table" });
            // After the table, writes a heading and a link to the GetOKSTerminalSetup action for
            // downloading the terminal installer.
            @__output.Write("</div>\n\n<h1>Загрузка программы установки \"ОЛИМПОКС:Терминал\"</h1>\n<div class=\"b" +
                    "lock\">\n    <a href=\"");
            @__output.Write(this.Url.Action("GetOKSTerminalSetup"));
            @__output.Write("\">Загрузить программу установки</a>\n</div>\n");
            // The print page is kept inside a hidden div; the print dialog's button copies its
            // inner HTML into a new window, and its print-only styles hide the button and centre
            // the QR code there.
            @__output.Write(@"
<div id=""print-dialog"">
    <div class=""qrcode""></div>
</div>

<div style=""display: none"">
    <div id=""print-page"">
        
        <div id=""print-terminal-name"" class=""separated-line""></div>
        <div class=""qrcode separated-line""></div>

        <button class=""separated-line"" onclick=""window.print()"">");
            @__output.Write(global::Calvanex.ServerManagement.I18N.ManageTerminal.Print);
            @__output.Write(@"</button>

        <style>
            .separated-line {
                margin: 20px 0;
            }
            @media print {
                button {
                    display: none;
                }

                .qrcode {
                    display: flex;
                    justify-content: center;
                    align-items: center;
                    height: 80vh;
                }

                #print-terminal-name {
                    position: absolute;
                    left: 8%;
                    top: 3%;
                }
            }
        </style>
    </div>
</div>

<script>
    function terminalSuccessfullyDeleted() {
        $.Calvanex.showMessage(""success"", '");
            // Localized text goes into a single-quoted JavaScript string as written; it is not
            // escaped at this point.
            @__output.Write(global::Calvanex.ServerManagement.I18N.ManageTerminal.TerminalSuccessfullyDeleted);
            @__output.Write(@"');
    };

    function EditErrorFunction(dialog, itemModel, sourceModel) {
        if (itemModel.errorField != null && itemModel.errorField != undefined) {
            $(""span[data-valmsg-for='"" + itemModel.errorField + ""']"")
                .removeClass('field-validation-valid')
                .addClass('field-validation-error')
                .text(itemModel.errorMessage);
        }
        else {
            $(""span[data-valmsg-for='"" + itemModel.errorField + ""']"")
                .removeClass('field-validation-error')
                .addClass('field-validation-valid');

            if (itemModel.errorMessage)
                $.Calvanex.showMessage(""error"", itemModel.errorMessage);
        }
    }

    $(function () {

        $('#print-dialog').olimpdialog({
            autoOpen: false,
            draggable: false,
            resizable: false,
            modal: true,
            width: '25%',
            top: 170,
            title: '");
            // Sets up the QR code dialog closed by default, with one button that opens a blank
            // window and writes the print page markup into it, and one that closes the dialog.
            @__output.Write(global::Calvanex.ServerManagement.I18N.ManageTerminal.QrCodeTitle);
            @__output.Write(@"',
            buttons: {
                '");
            @__output.Write(global::Calvanex.ServerManagement.I18N.ManageTerminal.PrintVersion);
            @__output.Write("\': function () {\n                    var w = window.open();\n                   " +
                    " w.document.write($(\"#print-page\").html());\n                },\n          " +
                    "      \'");
            @__output.Write(global::Calvanex.ServerManagement.I18N.SmtpSettings.Cancel);
            @__output.Write(@"': function () {
                    $(this).olimpdialog('close');
                }
            }
        });

        var subdivisonFilterList = $('#subdivison-filter-list');
        subdivisonFilterList.multiselect({
            separator: '");
            // The filter multiselect and the serialize/update logic below use the same
            // ListSeparator, so values joined here split back into the same items there.
            @__output.Write(this.Model.ListSeparator);
            @__output.Write(@"',
            createOnEnter: false,
            selectWithFilter: true
        });
        var subdivisonFilterMultiselect = subdivisonFilterList.data('multiselect');

        var block = $('#filter-block'),
            tableModel = $('#manage-terminals-table').data('viewModel'),
            separator = '");
            @__output.Write(this.Model.ListSeparator);
            // Filter view model. serializeFilterData returns "name,subdivisions" and also stores
            // the joined selection back into filterData; for name "abc", selected values 3 and 7
            // and separator ";", it returns "abc,3;7". deserializeFilterData reads that form from
            // the hash but lets a non-empty subdivisionsList cookie replace the subdivisions part,
            // and with no hash uses only the cookie.
            @__output.Write(@"',
            viewModel = {
                filterData: {
                    Name: ko.observable(),
                    SubdivisionsList: ''
                },
                serializeFilterData: function () {
                    var subdivisionFilterData = this.filterData.SubdivisionsList;
                    if (subdivisonFilterList.length > 0)
                        subdivisionFilterData = subdivisonFilterList.val() ? subdivisonFilterList.val().join(separator) : '';

                    return [
                        this.filterData.Name(),
                        this.filterData.SubdivisionsList = subdivisionFilterData
                    ].join(',');
                },
                deserializeFilterData: function (hash) {
                    var subdivisionsCookie = $.Calvanex.getCookie('subdivisionsList');

                    if (!hash) {
                        if (subdivisionsCookie !== """") {
                            this.filterData.SubdivisionsList = subdivisionsCookie;
                            this.updateSubdivisionsfilters();
                        }

                        return;
                    };

                    var parts = hash.substring(1).split(',');
                    this.filterData.Name(parts[0]);
                    this.filterData.SubdivisionsList = decodeURIComponent(parts[1]);

                    if (subdivisionsCookie !== """") {
                        this.filterData.SubdivisionsList = subdivisionsCookie;
                    }

                    this.updateSubdivisionsfilters();
                },
                updateSubdivisionsfilters: function () {
                    var subdividionsList = this.filterData.SubdivisionsList.split(separator);

                    var allSubdivisions = '");
            // The subdivision values are joined on the server and split in the browser with
            // separator; the loop keeps only saved entries found in that list, and if none match,
            // the saved list is kept unchanged rather than being cleared.
            @__output.Write(string.Join("^", this.Model.AllSubdivisions.Select(e => e.Value).ToArray()));
            @__output.Write(@"'.split(separator);

                    if (allSubdivisions && allSubdivisions.length > 0) {
                        var newSubdividionsList = [];

                        for (var i = 0; i < subdividionsList.length; i++) {
                            if ((allSubdivisions.indexOf(subdividionsList[i]) > -1)) {
                                newSubdividionsList.push(subdividionsList[i]);
                            }
                        }

                        if (newSubdividionsList.length > 0) {
                            subdividionsList = newSubdividionsList;
                        }
                    }

                    if (subdivisonFilterList.length > 0) {
                        subdivisonFilterMultiselect.refreshSelectWthValuesArray(subdividionsList);
                    }
                },
                submitFilterData: function () {
                    var filterData = this.serializeFilterData();
                    $.Calvanex.setCookie('subdivisionsList', this.filterData.SubdivisionsList, 365);
                    tableModel.requestData(ko.toJS(this.filterData));

                    window.location.hash = filterData;
                },
                resetFilterData: function() {
                    this.filterData.Name('');

                    this.filterData.SubdivisionsList = '';
                    var subdividionsList = this.filterData.SubdivisionsList.split(separator);
                    if (subdivisonFilterList.length > 0)
                        subdivisonFilterMultiselect.refreshSelectWthValuesArray(subdividionsList);

                    this.submitFilterData();
                },
                expanded: ko.observable(false),
                toggleCollapse: function() {
                    this.expanded(!this.expanded());
                    return false;
                }
            };

        tableModel.registerTerminal = function(data) {
            setCookieByBindingKey(data.ServicePort(), function () {
                $.post('");
            // Registering first calls setCookieByBindingKey with the row's service port, then
            // posts the row id to Register; an unsuccessful reply shows its error message, and the
            // table reloads in either case.
            @__output.Write(this.Url.Action("Register", "ManageTerminal"));
            @__output.Write(@"', { id: data.Id() }, function (data) {
                    if(!data.success)
                        $.Calvanex.showMessage(""error"", data.errorMessage);

                    tableModel.reload();
                });
            });
        }

        tableModel.unregisterTerminal = function(data) {
            $.post('");
            // Releasing a terminal posts the row id to Unregister and reloads the table without
            // checking the reply.
            @__output.Write(this.Url.Action("Unregister", "ManageTerminal"));
            // Startup order matters: the filter is restored from the hash before bindings are
            // applied, so the inputs show the saved values. submitFilterData then stores the
            // cookie, passes the filter to the table and rewrites the hash, and only after that
            // does tableModel.load fetch the first rows.
            @__output.Write("\', { id: data.Id() }, function () {\n                tableModel.reload();\n       " +
                    "     });\n        }\n\n        viewModel.toggleLinkText = ko.computed(function(" +
                    ") {\n            return this.expanded() ? \'скрыть\' : \'показать\';\n        }, vie" +
                    "wModel);\n        viewModel.deserializeFilterData(decodeURIComponent(window.locatio" +
                    "n.hash));\n\n        $(\'button\').olimpbutton();\n\n        ko.applyBindings(viewMod" +
                    "el, block[0]);\n\n        viewModel.submitFilterData();\n        tableModel.load()" +
                    ";\n\n        ");
            // The edit dialog handlers are emitted only for a global model, which matches the
            // condition under which the dialog element and its row actions exist.
            if ((this.Model.IsGlobal))
            {
                @__output.Write(@"
            var editDialogBlock = $('#edit-dialog');

        editDialogBlock.bind('afterSubmit', function (ev, data) {
            tableModel.load();
            $.Calvanex.showMessage(""success"", data.isNew ? '");
                @__output.Write(global::Calvanex.ServerManagement.I18N.ManageTerminal.TerminalSuccessullyCreated);
                @__output.Write("\' : \'");
                @__output.Write(global::Calvanex.ServerManagement.I18N.ManageTerminal.TermnialSuccesfullyUpdate);
                // Before submit, when the binding key field is visible and IsRemote is checked, an
                // empty binding key or client host info sets the matching validation message, and
                // the handler returns false if either check failed.
                @__output.Write("\');\n        });\n\n        editDialogBlock.bind(\'beforeSubmit\', function () {\n       " +
                    "     var bindingKeyElem = $(\"input[name=\'BindingKey\'\");\n            if (binding" +
                    "KeyElem.is(\":visible\") && $(\"input[name=\'IsRemote\']\").prop(\'checked\')) {\n         " +
                    "       var bindingKey = bindingKeyElem.val();\n                var clientHostInfo" +
                    " = $(\"input[name=\'ClientHostInfo\'\").val();\n                var formValid = true;" +
                    "\n                if (bindingKey.length == 0){\n                    $(\"span[data-va" +
                    "lmsg-for=\'BindingKey\']\").text(\'");
                @__output.Write(global::Calvanex.ServerManagement.I18N.ManageTerminal.RequiredBindingKey);
                @__output.Write("\');\n                    formValid = false;\n                }\n               " +
                    " if (clientHostInfo.length == 0){\n                    $(\"span[data-valmsg-for=\'Clie" +
                    "ntHostInfo\']\").text(\'");
                @__output.Write(global::Calvanex.ServerManagement.I18N.ManageTerminal.RequiredClientHostInfo);
                @__output.Write("\');\n                    formValid = false;\n                }\n               " +
                    " if (!formValid) return false;\n            }\n        });\n\n        editDialogBloc" +
                    "k.bind(\'afterApply\', function() {\n            $(\"#subdivisions-list\").multiselect(" +
                    "{\n                url: \'");
                // After the edit form is applied, the subdivision field becomes a multiselect that
                // looks up options from LookupSubdivisions and joins values with
                // SubdivisionsSeparator rather than ListSeparator.
                @__output.Write(this.Url.Action("LookupSubdivisions"));
                @__output.Write("\',\n                separator: \'");
                @__output.Write(this.Model.SubdivisionsSeparator);
                @__output.Write("\',\n                createOnEnter: false,\n                showAddAndRemoveAll: true\n       " +
                    "     });\n        });\n        ");
            }
            // The table's button bar, which holds the add button, is hidden for a non-global
            // model, and also for a global one flagged exclusive.
            if ((!(this.Model.IsGlobal) 
                        || this.Model.IsExclusive))
            {
                @__output.Write("\n            $(\'#manage-terminals-table\').find(\'.buttons button\').hide();\n    " +
                        "    ");
            }
            // A model error message is shown once the page script runs; an empty or null message
            // emits nothing.
            if ((string.IsNullOrEmpty(this.Model.ErrorMessage) == false))
            {
                @__output.Write("\n            $.Calvanex.showMessage(\'error\', ");
                // JavaScriptStringEncode with true escapes the text and wraps it in double quotes,
                // so the result is already a complete string argument.
                @__output.Write(global::System.Web.HttpUtility.JavaScriptStringEncode(this.Model.ErrorMessage, true));
                @__output.Write(");\n        ");
            }
            @__output.Write("\n    });\n</script>\n");
        }

        /// <summary>
        /// Template callback that gives the content control this page's render method, so all
        /// section output is produced by __Render__bctrl_13.
        /// </summary>
        private void @__BuildControl__bctrl_13(global::System.Web.UI.Control @__ctrl)
        {
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Render__bctrl_13));
        }

        /// <summary>
        /// Builds the page in this order for each request: base setup, the string resource pointer,
        /// the control tree with master page and content template, then the shared file
        /// dependencies built in the constructor.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            // Passes the static resource handle with offset 0.
            this.SetStringResourcePointer(global::Calvanex.ServerManagement.Views.ManageTerminal.IndexPage.@__stringResource, 0);
            this.@__BuildControlTree(this);
            base.AddWrappedFileDependencies(global::Calvanex.ServerManagement.Views.ManageTerminal.IndexPage.@__fileDependencies);
        }

        /// <summary>
        /// Returns a fixed constant, so every instance of this page type reports the same hash
        /// code.
        /// </summary>
        public override int GetTypeHashCode()
        {
            return 314298544;
        }
    }
}
