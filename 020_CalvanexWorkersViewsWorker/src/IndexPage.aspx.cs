/*
 * Renders the workers list page by filling three placeholders of Register.master: a client script
 * block with toolbar handlers and a tooltip template, a block of fixed CSS, and the main body. The
 * body writes a filter form, several dialog containers, a worker table set up through
 * TableOptions, and a long inline script. That script wires Knockout view models, multiselects,
 * comboboxes and the briefing dialogs to controller actions whose URLs come from Url.Action. The
 * script and body blocks read the WorkerEditViewModel in Model, and IsIntegrationEnabled turns the
 * profile filter, profile column, sync action and profile-tracking script on or off together. On
 * first construction the page caches its file dependencies in static fields; FrameworkInitialize
 * then builds the control tree, and rendering runs the registered delegates.
 */
#pragma warning disable 1591

namespace Calvanex.Workers.Views.Worker {
    
    
    /// <summary>
    /// IndexPage
    /// </summary>
    public class IndexPage : Calvanex.Core.Mvc.CalvanexViewPage<Calvanex.Workers.ViewModels.WorkerEditViewModel>, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Set to true by the first constructor run, so the dependency array is built once per type
        /// rather than once per request; it is static and therefore shared by every instance.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Passed to SetStringResourcePointer in FrameworkInitialize with offset 0; no code in this
        /// class assigns it.
        /// </summary>
        private static object __stringResource;
        
        /// <summary>
        /// Holds the wrapped dependency list built in the constructor, and FrameworkInitialize
        /// attaches it to each page instance.
        /// </summary>
        private static object __fileDependencies;

        /// <summary>
        /// Static backing store for the AutoHandlers override, so a value set through any instance
        /// is seen by all instances.
        /// </summary>
        private static int __autoHandlers;
        
        /// <summary>
        /// Sets the page's virtual path on every construction, but fills the shared dependency
        /// cache only when no earlier instance has done so.
        /// </summary>
        public IndexPage() {
            this.AppRelativeVirtualPath = "~/Views/Worker/Index.aspx";
            if ((global::Calvanex.Workers.Views.Worker.IndexPage.__initialized == false)) {
                // Exactly two entries, the master page and the view itself; a change to either
                // file is then tracked as a dependency of this page.
                string[] dependencies = new string[2];
                dependencies[0] = "/Views/Shared/Register.master";
                dependencies[1] = "~/Views/Worker/Index.aspx";
                // The wrapped form is stored statically and re-added to each new instance in
                // FrameworkInitialize through AddWrappedFileDependencies.
                global::Calvanex.Workers.Views.Worker.IndexPage.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // Set only after the cache is stored, so a later instance that sees true also
                // finds __fileDependencies filled.
                global::Calvanex.Workers.Views.Worker.IndexPage.__initialized = true;
            }
        }
        
        /// <summary>
        /// Overrides the obsolete base member and redirects both reads and writes to the static
        /// __autoHandlers field.
        /// </summary>
        [System.Obsolete()]
        protected override int AutoHandlers {
            get {
                return global::Calvanex.Workers.Views.Worker.IndexPage.__autoHandlers;
            }
            set {
                global::Calvanex.Workers.Views.Worker.IndexPage.__autoHandlers = value;
            }
        }
        
        /// <summary>
        /// Shortcut to the HttpApplication that serves the current request, read from Context on
        /// every access.
        /// </summary>
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        /// A direct cast, so it throws InvalidCastException if the configured profile is not a
        /// DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Builds the page's control tree. The title, master page and culture are set first, then
        /// one content template is registered for each of the three master-page placeholders, with
        /// whitespace literals placed between them.
        /// </summary>
        private void __BuildControlTree(global::Calvanex.Workers.Views.Worker.IndexPage __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            this.Title = string.Empty;
            // Must be assigned before the content templates are added, because those templates are
            // matched by ID to the ContentPlaceHolders of this master page.
            this.MasterPageFile = "/Views/Shared/Register.master";
            this.InitializeCulture();
            // The placeholder IDs given here must match the ContentPlaceHolder IDs in
            // Register.master. Each builder wraps a method that fills the template's container
            // when the master instantiates it.
            this.AddContentTemplate("Calvanex_Register_Js", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_4)));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_Register_Css", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_5)));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_Register_Content", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_6)));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
        }
        
        /// <summary>
        /// Writes the script block for the Js placeholder. It defines global functions that the
        /// table actions and upload action call by name: handleDirectiveBriefing,
        /// handleUnscheduledBriefing, handleSyncProfiles and handleUpdateSubdivisions, plus
        /// editErrorFunction. It also writes the Knockout template that shows a worker's profiles
        /// as a tooltip.
        /// </summary>
        private void __Render__bctrl_4(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            // Both briefing handlers test whether at least one checkbox named Workers inside
            // #workers-form is checked. That name comes from CheckboxesName set in the main body.
            // With nothing checked, a warning is shown instead of the dialog.
            __output.Write("\n    <script type=\"text/javascript\">\n        function handleDirectiveBriefing(o) {\n" +
                    "            if ($(\'#workers-form :checkbox[name=Workers]:checked\').length) {\n        " +
                    "        $(\'#directed-briefing-dialog\').olimpdialog(\'open\');\n            } else {\n   " +
                    "             $.Calvanex.showWarning(\'");
            // The localized text is written raw inside a single-quoted JavaScript string literal,
            // so the script stays valid only while the resource text contains no unescaped single
            // quote or line break.
            __output.Write(Calvanex.Workers.I18N.Workers.NoWorkersSelected);
            __output.Write("\');\n            }\n        }\n\n        function handleUnscheduledBriefing(o) {\n     " +
                    "       if ($(\'#workers-form :checkbox[name=Workers]:checked\').length) {\n                " +
                    "var unscheduledBriefingDialog = $(\'#unscheduled-briefing-dialog\')\n                " +
                    "unscheduledBriefingDialog.find(\"#unscheduled-briefing-tabs input[name=\'BriefingsSet\']\")." +
                    "multiselect({\n                    url: \'");
            // The lookup URL has the serialized #workers-form appended as its query string. The
            // briefing suggestions are therefore requested together with the Workers values that
            // are currently checked.
            __output.Write(this.Url.Action("LookupBriefingByWorker"));
            __output.Write("?\' + $(\'#workers-form\').serialize(),\n                    separator: \'");
            // Separator the briefing multiselect uses to join and split its selected values. It
            // comes from BriefingsListSeparator, which is distinct from the ListSeparator used by
            // the filter script.
            __output.Write(this.Model.BriefingsListSeparator);
            __output.Write("\',\n                    createOnEnter: false\n                });\n\n      " +
                    "          unscheduledBriefingDialog.olimpdialog(\'open\');\n                unschedule" +
                    "dBriefingDialog.trigger(\"open\");\n            } else {\n                $.Calvanex.show" +
                    "Warning(\'");
            __output.Write(Calvanex.Workers.I18N.Workers.NoWorkersSelected);
            __output.Write("\');\n            }\n        }\n\n        function handleSyncProfiles(o) {\n        " +
                    "    spinner.acquire();\n            $.post(\'");
            // Posts with no body and holds the shared spinner while the request runs. The success
            // callback shows the completion text followed by response.resultMessage, releases the
            // spinner and reloads the #workers table. No failure handler is attached.
            __output.Write(this.Url.Action("SyncProfiles"));
            __output.Write("\', null, function (response) {\n                $.Calvanex.showSuccess(\'");
            __output.Write(Calvanex.Workers.I18N.Workers.SyncCompleted);
            // handleUpdateSubdivisions is the OnUploaded callback of the file upload action. If
            // the response carries a non-empty newSubdivisions array, each item is added to the
            // subdivision filter multiselect using Name as label and value and Id as option value;
            // the response "error" or an empty array leaves the list unchanged. The profile
            // tooltip template falls back to a fixed text when ProfilesString() is empty.
            __output.Write("\' + response.resultMessage);\n                spinner.release();\n                " +
                    "$(\'#workers\').data(\'viewModel\').reload();\n            });\n        }\n\n        fun" +
                    "ction handleUpdateSubdivisions(text) {\n            if (text != \"error\"\n          " +
                    "      && Array.isArray(text.newSubdivisions)\n                && text.newSubdivisions." +
                    "length > 0) {\n                var subdivisonList = $(\'#subdivison-filter-list\');\n   " +
                    "             var subdivisonMultiselect = subdivisonList.data(\'multiselect\');\n          " +
                    "      text.newSubdivisions.forEach(function (s) {\n                    subdivisonMultis" +
                    "elect.addOption({\n                        label: s.Name,\n                        val" +
                    "ue: s.Name,\n                        optionValue: s.Id\n                    }, fals" +
                    "e);\n                });\n            }\n        }\n\n        function editErrorFun" +
                    "ction(dialog, itemModel, sourceModel) {\n            $.Calvanex.showError(itemModel.err" +
                    "orMessage);\n        };\n    </script>\n\n    <script type=\"text/html\" id=\"show-pr" +
                    "ofiles-tip-action\">\n        <a href=\"#\" class=\"center icon icon-info-tip action\"\n  " +
                    "         data-bind=\"event: { \n                mouseover: function (data, event) " +
                    "{\n                    var content = data.ProfilesString();\n                    if(" +
                    "!content || content.length === 0) {\n                        content = \'Нет профилей\';" +
                    "\n                    }\n                    var domEl = $(event.target);\n             " +
                    "       var pos = domEl.offset();\n                    $.Calvanex.FloatTip.showToolTip(con" +
                    "tent, pos);\n                }, \n                mouseout: $.Calvanex.FloatTip.hideToolTi" +
                    "p \n            }\">\n        </a>\n    </script>\n");
        }
        
        /// <summary>
        /// Gives the Js content container a render delegate rather than child controls, so the
        /// script text, including Model values and URLs, is produced when the container renders.
        /// </summary>
        private void __BuildControl__bctrl_4(System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__bctrl_4));
        }
        
        /// <summary>
        /// Fills the Css placeholder with one literal child holding only fixed markup. There are no
        /// expressions in it, so no render delegate is needed.
        /// </summary>
        private void __BuildControl__bctrl_5(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            // The employee-absent class is applied by the row template in the main body to rows
            // whose IsTemporarilyAbsent() is true, greying their text; the other rules lay out the
            // profession list and select wrappers as CSS tables.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    <style type=\"text/css\">\n        .professions-list {\n            display: " +
                    "table;\n            list-style-type: none;\n            padding: 0;\n        }\n" +
                    "\n        .professions-list li { display: table-row; }\n\n        .professions-list" +
                    " li div {\n            display: table-cell;\n            padding: 0 5px 5px 0;\n        " +
                    "}\n\n        .professions-list .icon-delete-active { margin: 0 5px -1px 0; }\n\n        ." +
                    "select-wrapper { display: table; }\n\n        .select-wrapper div { display: table-cell" +
                    "; }\n\n        .select-wrapper .right { padding: 0 5px 0 10px; }\n\n        .employee-a" +
                    "bsent { color: #dcdcdc; }\n    </style>\n"));
        }
        
        /// <summary>
        /// Writes the whole Content placeholder in document order: the row template, filter form,
        /// partial dialogs, the table itself and the page script. Three branches on
        /// IsIntegrationEnabled in C#, together with several more inside the script text, must stay
        /// in step, because the filter serialization indexes depend on which fields are present.
        /// </summary>
        private void __Render__bctrl_6(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            // Two separate lambda parameters are created up front. __model is used for the
            // subdivision expression and __model1 for the work shift expression, while the profile
            // expression gets its own parameter only inside the integration branch.
            System.Linq.Expressions.ParameterExpression __model = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.Workers.ViewModels.WorkerEditViewModel), "m");
            System.Linq.Expressions.ParameterExpression __model1 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.Workers.ViewModels.WorkerEditViewModel), "m");
            // The row template's id is the BodyTemplate named in TableOptions. For each row it
            // shows action links, or a lock icon when _isLocked is set. It then shows an optional
            // checkbox whose name and value come from $root.checkboxesName and the row's rowId
            // field, followed by one cell per column, which uses a named template when the column
            // has templateId and plain text otherwise.
            __output.Write("\n    <script id=\"tableBodyTemplateEmployee\" type=\"text/html\">\n\t    <!-- ko" +
                    " foreach: rows -->\n\t    <tr data-bind=\"attr: { \'class\': _className }, css: {\'emp" +
                    "loyee-absent\' : $data.IsTemporarilyAbsent()}\">\n\t\t    <!-- ko if: $root.actions().le" +
                    "ngth -->\n\t\t\t    <!-- ko ifnot: _isLocked -->\n\t\t\t    <td class=\"actions\" data-bind" +
                    "=\"foreach: $root.actions\">\n\t\t\t\t    <!-- ko ifnot: $data.templateId -->\n\t\t\t\t   " +
                    " <a data-bind=\"attr: attrs, click: $root._rowAction.bind($data, $parent)\"></a>\n\t\t\t\t  " +
                    "  <!-- /ko -->\n\n\t\t\t\t    <!-- ko if: $data.templateId -->\n\t\t\t\t    <!-- ko temp" +
                    "late: { name: templateId, data: $parent } --> <!-- /ko -->\n\t\t\t\t    <!-- /ko -->\n" +
                    "\t\t\t    </td>\n\t\t\t    <!-- /ko -->\n\n\t\t\t    <!-- ko if: _isLocked -->\n\t\t\t " +
                    "   <td class=\"actions\">\n\t\t\t\t    <a class=\"icon icon-lock-small-active action\" title=" +
                    "\"");
            // The localized Locked text goes into an HTML title attribute without encoding.
            __output.Write(Calvanex.I18N.Shared.Locked);
            // The filter table is shown only while the Knockout observable expanded is true. The
            // text inputs bind straight to filterData fields, so typing updates the filter model
            // before Show is pressed.
            __output.Write("\"></a>\n\t\t\t    </td>\n\t\t\t    <!-- /ko -->\n\t\t    <!-- /ko -->\n\n\t\t" +
                    "    <!-- ko if: $root.checkboxes -->\n\t\t\t    <td class=\"checkbox\">\n\t\t\t\t    <input ty" +
                    "pe=\"checkbox\" data-bind=\"\n\t\t\t\t\t    attr: { name: $root.checkboxesName, value: $data[$r" +
                    "oot.rowId] },\n\t\t\t\t\t    checked: _checked\" />\n\t\t\t    </td>\n\t\t    <!-- /ko " +
                    " -->\n\n\t\t    <!-- ko foreach: $root.columns -->\n\t\t\t    <!-- ko if: $data.templat" +
                    "eId -->\n\t\t\t\t    <td data-bind=\"template: { name: templateId, data: $parent}\"></td>\n\t" +
                    "\t\t    <!-- /ko -->\n\n\t\t\t    <!-- ko ifnot: $data.templateId -->\n\t\t\t\t    <td da" +
                    "ta-bind=\"text: $parent[$data.name]\"></td>\n\t\t\t    <!-- /ko -->\n\t\t    <!-- /ko -->" +
                    "\n\t    </tr>\n\t    <!-- /ko -->\n    </script>\n<div id=\"filter-block\">\n    <h1>Фи" +
                    "льтр (<a href=\"#\" class=\"link-button\" data-bind=\"text: toggleLinkText, click: toggleCol" +
                    "lapse\"></a>)\n    </h1>\n    <div class=\"block\">\n        <table class=\"form-table\" " +
                    "data-bind=\"visible: expanded\">\n            <tr>\n                <th>ФИО</th>\n        " +
                    "        <td>\n                    <input type=\"text\" data-bind=\"value: filterData.Ful" +
                    "lName\"/>\n                </td>\n            </tr>\n            <tr>\n             " +
                    "   <th id=\"search-profession-label\">");
            __output.Write(Calvanex.Workers.I18N.Workers.Professions);
            // The professions input gets its id so the script can turn it into a multiselect. The
            // strict-search checkbox binds to a boolean observable that the script serializes as
            // the third hash part.
            __output.Write("</th>\n                <td>\n                    <input type=\"text\" id=\"search" +
                    "-profesions\" data-bind=\"value: filterData.ProfessionsSearchNames\" />                    " +
                    "\n                </td>\n            </tr>\n            <tr>\n                <th>" +
                    "Строгий поиск по профессии</th>\n                <td class=\"checkbox\">\n               " +
                    "     <input type=\"checkbox\" data-bind=\"checked: filterData.StrictSearchProfessionsSe" +
                    "arch\" />\n                </td>\n            </tr>\n            <tr>\n             " +
                    "   <th>Подразделение</th>\n                <td>\n                ");
            // __o is an alias of the same writer, used for helper output, so text written through
            // either one lands in the same stream in order.
            System.Web.UI.HtmlTextWriter __o = __output;
            // Builds the expression m => m.SubdivisionId by finding the property getter through
            // reflection. DropDownListFor uses it to name the field and to pick the selected item;
            // if the getter were absent, GetMethod would return null and Expression.Property would
            // throw.
            System.Linq.Expressions.Expression<System.Func<Calvanex.Workers.ViewModels.WorkerEditViewModel, System.Nullable<int>>> e_m_v_0 = System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Workers.ViewModels.WorkerEditViewModel, System.Nullable<int>>>(((System.Linq.Expressions.Expression)(System.Linq.Expressions.Expression.Property(((System.Linq.Expressions.Expression)(__model)), ((System.Reflection.MethodInfo)(((System.Reflection.MethodInfo)(typeof(Calvanex.Workers.ViewModels.WorkerEditViewModel).GetMethod("get_SubdivisionId", ((System.Reflection.BindingFlags)(((System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic) 
                        | System.Reflection.BindingFlags.Instance))), null, new System.Type[0], null)))))))), new System.Linq.Expressions.ParameterExpression[] {
                        __model});
            System.Web.Mvc.SelectList e_m_it = this.Model.AllSubdivisions;
            System.Collections.Generic.Dictionary<string, object> e_m_a = new System.Collections.Generic.Dictionary<string, object>();
            // multiple turns the select into a list box that allows several selections. The id
            // subdivison-filter-list, spelled this way, is the one the script and
            // handleUpdateSubdivisions look up, so both must change together.
            e_m_a.Add("multiple", ((object)("true")));
            e_m_a.Add("id", ((object)("subdivison-filter-list")));
            // This overload passes no option label, so no empty entry is added and every item
            // comes from AllSubdivisions.
            __o.Write(global::System.Web.Mvc.Html.SelectExtensions.DropDownListFor<Calvanex.Workers.ViewModels.WorkerEditViewModel, System.Nullable<int>>(this.Html, e_m_v_0, e_m_it, e_m_a));
            __output.Write("\n                </td>\n            </tr>\n            ");
            System.Linq.Expressions.ParameterExpression __model3;
            // The Profile filter row is written only when integration is enabled. Its data-bind
            // targets filterData.ProfileId, which the script creates only under the same
            // condition.
            if (this.Model.IsIntegrationEnabled) {
                __model3 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.Workers.ViewModels.WorkerEditViewModel), "m");
                __output.Write("<tr>\n                    <th>Профиль</th>\n                    <td>\n         " +
                        "               ");
                // Same reflective pattern as the subdivision list, this time for m => m.ProfileId
                // using the parameter created inside this branch.
                System.Linq.Expressions.Expression<System.Func<Calvanex.Workers.ViewModels.WorkerEditViewModel, System.Nullable<int>>> i_m_v_0 = System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Workers.ViewModels.WorkerEditViewModel, System.Nullable<int>>>(((System.Linq.Expressions.Expression)(System.Linq.Expressions.Expression.Property(((System.Linq.Expressions.Expression)(__model3)), ((System.Reflection.MethodInfo)(((System.Reflection.MethodInfo)(typeof(Calvanex.Workers.ViewModels.WorkerEditViewModel).GetMethod("get_ProfileId", ((System.Reflection.BindingFlags)(((System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic) 
                                | System.Reflection.BindingFlags.Instance))), null, new System.Type[0], null)))))))), new System.Linq.Expressions.ParameterExpression[] {
                                __model3});
                System.Web.Mvc.SelectList i_m_it = this.Model.ProfilesSelList;
                // Passed as the option label, which makes DropDownListFor add an empty-valued
                // first option ahead of ProfilesSelList; choosing it leaves ProfileId blank in the
                // filter.
                string i_m_it1 = "Все";
                System.Collections.Generic.Dictionary<string, object> i_m_a = new System.Collections.Generic.Dictionary<string, object>();
                i_m_a.Add("data-bind", ((object)("value: filterData.ProfileId")));
                // Unlike the other two selects, this one is single-select and bound through
                // Knockout instead of a script-side multiselect.
                __o.Write(global::System.Web.Mvc.Html.SelectExtensions.DropDownListFor<Calvanex.Workers.ViewModels.WorkerEditViewModel, System.Nullable<int>>(this.Html, i_m_v_0, i_m_it, i_m_it1, i_m_a));
                __output.Write("\n                    </td>\n                </tr>\n            ");
            }
            __output.Write("<tr>\n                <th>Смена</th>\n                <td>\n                    ");
            // The expression m => m.WorkShiftId is built on __model1, the second parameter created
            // at the start of the method.
            System.Linq.Expressions.Expression<System.Func<Calvanex.Workers.ViewModels.WorkerEditViewModel, System.Nullable<int>>> e_m_v_1 = System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Workers.ViewModels.WorkerEditViewModel, System.Nullable<int>>>(((System.Linq.Expressions.Expression)(System.Linq.Expressions.Expression.Property(((System.Linq.Expressions.Expression)(__model1)), ((System.Reflection.MethodInfo)(((System.Reflection.MethodInfo)(typeof(Calvanex.Workers.ViewModels.WorkerEditViewModel).GetMethod("get_WorkShiftId", ((System.Reflection.BindingFlags)(((System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic) 
                        | System.Reflection.BindingFlags.Instance))), null, new System.Type[0], null)))))))), new System.Linq.Expressions.ParameterExpression[] {
                        __model1});
            System.Web.Mvc.SelectList e_m_it1 = this.Model.AllWorkShifts;
            System.Collections.Generic.Dictionary<string, object> e_m_a1 = new System.Collections.Generic.Dictionary<string, object>();
            e_m_a1.Add("multiple", ((object)("true")));
            // The workshift-filter-list id is how the script finds this list to wrap it as a
            // multiselect and to read its selected values during serialization.
            e_m_a1.Add("id", ((object)("workshift-filter-list")));
            __o.Write(global::System.Web.Mvc.Html.SelectExtensions.DropDownListFor<Calvanex.Workers.ViewModels.WorkerEditViewModel, System.Nullable<int>>(this.Html, e_m_v_1, e_m_it1, e_m_a1));
            // The Show and Reset buttons call submitFilterData and resetFilterData on the filter
            // view model bound to #filter-block.
            __output.Write("\n                </td>\n            </tr>\n            <tr class=\"last\">\n  " +
                    "              <td colspan=\"2\">\n                    <button type=\"button\" data-bi" +
                    "nd=\"click: submitFilterData\">Показать</button>\n                    <button type=\"" +
                    "button\" data-bind=\"click: resetFilterData\">Сбросить</button>\n                </td" +
                    ">\n            </tr>\n        </table>\n    </div>\n</div>\n    \n<div id=\"from-file" +
                    "-dialog\">\n    ");
            // A freshly constructed WorkerFromFileViewModel is passed as the model. The partial is
            // placed inside #from-file-dialog, the container that the file upload table action
            // opens.
            System.Web.Mvc.Html.RenderPartialExtensions.RenderPartial(this.Html, "FromFile", new Calvanex.Workers.ViewModels.WorkerFromFileViewModel());
            __output.Write("</div>\n\n<div class=\"header-block\">\n    <h1>Работники</h1>\n    <a href=\"#\" id=\"do" +
                    "wnload-workers-csv\">");
            __output.Write(Calvanex.I18N.Briefing.UI.DownloadCSV);
            __output.Write("</a>\n</div>\n\n<div id=\"edit-dialog\" style=\"height: auto;\">");
            // The edit form is rendered into #edit-dialog, the dialog id passed to the table's
            // EditAction, so the Edit partial must keep the field ids that the afterApply handler
            // looks up.
            System.Web.Mvc.Html.RenderPartialExtensions.RenderPartial(this.Html, "Edit");
            __output.Write("</div>\n\n<div id=\"directed-briefing-dialog\">\n    ");
            // Partial returns an IHtmlString, and HttpUtility.HtmlEncode(object) writes such
            // values through ToHtmlString unchanged, so the dialog markup arrives as HTML.
            __output.Write(System.Web.HttpUtility.HtmlEncode(System.Web.Mvc.Html.PartialExtensions.Partial(this.Html, "DirectedBriefingDialog")));
            __output.Write("\n</div>\n\n<div id=\"unscheduled-briefing-dialog\">\n    ");
            __output.Write(System.Web.HttpUtility.HtmlEncode(System.Web.Mvc.Html.PartialExtensions.Partial(this.Html, "UnscheduledBriefingDialog")));
            // The table is placed inside #workers-form, so serialize() on this form yields exactly
            // the checked Workers checkboxes. The briefing handlers and dialogs rely on this when
            // they post.
            __output.Write("\n</div>\n\n<form id=\"workers-form\" class=\"block\">\n    ");
            System.Collections.Generic.List<Calvanex.UI.Helpers.ColumnOptions> columns;
            System.Collections.Generic.List<Calvanex.UI.Helpers.ColumnOptions> e_m_it2 = new System.Collections.Generic.List<Calvanex.UI.Helpers.ColumnOptions>();
            // Each column is keyed by a row-data field name and given a localized header. The
            // fourth argument is true for the name, birth year and number columns and false for
            // the others.
            e_m_it2.Add(new Calvanex.UI.Helpers.ColumnOptions("SecondName", Calvanex.Workers.I18N.Workers.SecondName, null, true));
            e_m_it2.Add(new Calvanex.UI.Helpers.ColumnOptions("Name", Calvanex.Workers.I18N.Workers.Name, null, true));
            e_m_it2.Add(new Calvanex.UI.Helpers.ColumnOptions("ThirdName", Calvanex.Workers.I18N.Workers.ThirdName, null, true));
            e_m_it2.Add(new Calvanex.UI.Helpers.ColumnOptions("BirthYear", Calvanex.Workers.I18N.Workers.BirthYear, null, true));
            e_m_it2.Add(new Calvanex.UI.Helpers.ColumnOptions("PrimaryProfession", Calvanex.Workers.I18N.Workers.PrimaryProfession, null, false));
            e_m_it2.Add(new Calvanex.UI.Helpers.ColumnOptions("ProfessionsString", Calvanex.Workers.I18N.Workers.Professions, null, false));
            e_m_it2.Add(new Calvanex.UI.Helpers.ColumnOptions("SubdivisionName", Calvanex.Workers.I18N.Workers.Subdivision, null, false));
            e_m_it2.Add(new Calvanex.UI.Helpers.ColumnOptions("Number", Calvanex.Workers.I18N.Workers.Number, null, true));
            e_m_it2.Add(new Calvanex.UI.Helpers.ColumnOptions("WorkShiftName", Calvanex.Workers.I18N.Workers.WorkShift, null, false));
            columns = e_m_it2;
            global::System.Collections.Generic.List<Calvanex.UI.Helpers.TableAction> tableActions;
            global::System.Collections.Generic.List<Calvanex.UI.Helpers.TableAction> e_m_it3 = new global::System.Collections.Generic.List<Calvanex.UI.Helpers.TableAction>();
            // Custom actions name global functions from the Js block. The two briefing buttons
            // call handleUnscheduledBriefing and handleDirectiveBriefing and float right with a
            // small margin.
            e_m_it3.Add(new Calvanex.UI.Helpers.CustomTableAction("handleUnscheduledBriefing", null, Calvanex.Workers.I18N.Workers.UnscheduledBriefingSelected, new { @float = "right", margin = "0 2px" }));
            e_m_it3.Add(new Calvanex.UI.Helpers.CustomTableAction("handleDirectiveBriefing", null, Calvanex.Workers.I18N.Workers.DirectedBriefingSelected, new { @float = "right", margin = "0 2px" }));
            // Opens #from-file-dialog at 700px and uses the worker-csv-fake-frame target for the
            // upload. When the upload finishes, handleUpdateSubdivisions receives the response so
            // new subdivisions appear in the filter without a reload.
            e_m_it3.Add(new Calvanex.UI.Helpers.FileUploadAction("from-file-dialog", "worker-csv-fake-frame", Calvanex.Workers.I18N.Workers.FromFile, new Calvanex.UI.Helpers.DialogOptions {
                            Title = Calvanex.Workers.I18N.Workers.FromFileTitle,
                            Width = "700px"}) { OnUploaded = "handleUpdateSubdivisions" });
            // Mass delete posts the checked rows to the MassDelete action after confirmation. It
            // shows NoWorkersSelected when nothing is checked and a success text when the delete
            // completes.
            e_m_it3.Add(new Calvanex.UI.Helpers.MassDeleteAction(this.Url.Action("MassDelete"), Calvanex.Workers.I18N.Workers.ConfirmMassDelete, Calvanex.I18N.PlatformShared.Delete) {
                            MessageIfNothingSelected = Calvanex.Workers.I18N.Workers.NoWorkersSelected,
                            SuccessMessage = Calvanex.Workers.I18N.Workers.WorkersSuccessfullyDeleted});
            tableActions = e_m_it3;
            // With integration on, a profile column and a sync action are appended after the
            // defaults, so they become the last column and the last toolbar action. The column
            // renders through the show-profiles-tip-action template from the Js block.
            if (this.Model.IsIntegrationEnabled) {
                columns.Add(new Calvanex.UI.Helpers.ColumnOptions("ProfilesString", Calvanex.Workers.I18N.Workers.Profile, null, false) {
                                TemplateId = "show-profiles-tip-action"});
                tableActions.Add(new Calvanex.UI.Helpers.CustomTableAction("handleSyncProfiles", null, Calvanex.Workers.I18N.Workers.SyncProfiles, new { left = "0 2px" }));
            }
            global::Calvanex.UI.Helpers.TableOptions __tableOptions;
            global::Calvanex.UI.Helpers.TableOptions e_m_it4 = new global::Calvanex.UI.Helpers.TableOptions();
            e_m_it4.SelectUrl = this.Url.Action("GetWorkers");
            // Must match the id of the script template written at the top of this method.
            e_m_it4.BodyTemplate = "tableBodyTemplateEmployee";
            // New is the blank record the add dialog binds to. Every text field starts empty, Id
            // is 0, and IsSwitchDisabled is copied from Model.IsGlobal when the page renders.
            e_m_it4.Adding = new Calvanex.UI.Helpers.AddingOptions {
                            Text = Calvanex.Workers.I18N.Workers.Add,
                            DialogTitle = Calvanex.Workers.I18N.Workers.DialogTitleCreateWorker,
                            New = new {
                                        Id = 0,
                                        FirstName = string.Empty,
                                        SecondName = string.Empty,
                                        ThirdName = string.Empty,
                                        Birthdate = string.Empty,
                                        BirthYear = string.Empty,
                                        Number = string.Empty,
                                        IsSwitchDisabled = this.Model.IsGlobal,
                                        MedicalExaminationDate = string.Empty,
                                        LastBirthdayGreetingDate = string.Empty,
                                        LastSectionCheckingDate = string.Empty,
                                        PrimaryProfession = string.Empty,
                                        SpecialityCategory = string.Empty,
                                        TrainingProgram = string.Empty,
                                        SubdivisionId = string.Empty,
                                        IsRemovedFromProduction = false,
                                        WorkShiftName = string.Empty}};
            // With ManualLoad the table does not fetch data by itself. The page script calls
            // submitFilterData and then tableModel.load() after the filter view model is bound.
            e_m_it4.ManualLoad = true;
            e_m_it4.Checkboxes = true;
            // Must equal the checkbox name that the briefing handlers query with
            // :checkbox[name=Workers]; renaming one without the other makes those handlers always
            // report that no worker is selected.
            e_m_it4.CheckboxesName = "Workers";
            e_m_it4.PagingAllowAll = true;
            e_m_it4.PagingDefaultSize = 20;
            e_m_it4.Columns = columns.ToArray();
            // Default sort is FullName, a field not listed among the columns. addSortDataToRequest
            // later sends the current sort name and direction with the CSV download.
            e_m_it4.DefaultSortColumn = "FullName";
            // Row actions, in order: edit in #edit-dialog at 580px, whose error hook forwards to
            // editErrorFunction, and delete posting to the Delete action. The delete success hook
            // is a JavaScript function built as a string around the localized message.
            e_m_it4.Actions = new Calvanex.UI.Helpers.RowAction[] {
                        new Calvanex.UI.Helpers.EditAction("edit-dialog", new Calvanex.UI.Helpers.DialogOptions {
                                    Title = Calvanex.Workers.I18N.Workers.Edit,
                                    Width = "580px"}, null) { OnEditError = "function(dialog, itemModel, sourceModel) { editErrorFunction(dialog, itemModel, sourceModel); }"},
                        new Calvanex.UI.Helpers.DeleteAction(this.Url.Action("Delete"), Calvanex.Workers.I18N.Workers.ConfirmDelete, null, null) { OnDeleted = (("function() { $.Calvanex.showSuccess(\'" 
                                + (Calvanex.Workers.I18N.Workers.WorkerSuccessfullyDeleted 
                                + "\') }")))}};
            // Columns and actions are copied to arrays here, after the integration branch has
            // appended its entries.
            e_m_it4.TableActions = tableActions.ToArray();
            __tableOptions = e_m_it4;
            // Renders the table with element id workers; the script reaches its Knockout view
            // model through $('#workers').data('viewModel') and ko.dataFor.
            Calvanex.UI.Helpers.TableHelpers.Table(this.Html, __tableOptions, new {
                                id = "workers"});
            // The validator default ignore: [] makes jQuery validation check hidden fields as
            // well. TrySetBirthYear accepts only dd.mm.yyyy. For "05.03.1990" it writes 1990 into
            // the year field and builds the date 1990/03/05; an invalid date or one later than
            // today shows the error. An empty string shows no error and returns true, while any
            // other non-matching text returns false.
            __output.Write("</form>\n\n<script type=\"text/javascript\">\n    $.validator.setDefaults({ ignore" +
                    ": [] });\n\n    function uncheckWorkers() {\n        ko.dataFor($(\"#workers\")[0]).a" +
                    "llChecked(false);\n    }\n\n    function TrySetBirthYear(dateText, editBirthYearSelector" +
                    ") {\n        const dateRegex = /^\\d{2}\\.\\d{2}\\.(\\d{4})$/ig;\n        var regexGroups =" +
                    " { Year: 1 };\n        var match = dateRegex.exec(dateText)\n        const errorText " +
                    "= \'");
            __output.Write(Calvanex.Workers.I18N.Workers.BirthDateError);
            // resetBriefingDialog clears dates, validation messages and multiselects, then resets
            // every form in the dialog. addProfilesToMultiselect keeps a reference count in
            // userData: a name not yet selected is created with count 1, and a repeated name only
            // increments. addSortDataToRequest copies the table's sorting into SortColumn and
            // SortAsc.
            __output.Write("\';\n        var showError = false;\n        if (match !== null && match[regexGro" +
                    "ups.Year] !== undefined) {\n            editBirthYearSelector.val(match[regexGroups.Ye" +
                    "ar]);\n\n            var dateParts = dateText.split(\'.\');\n            var date = ne" +
                    "w Date(dateParts[2] + \'/\' + dateParts[1] + \'/\' + dateParts[0]);\n            var tod" +
                    "ay = new Date();\n            if (isNaN(date.getDate()) || date > today) {\n          " +
                    "      showError = true;\n            }\n        }\n        else if (dateText !== \'\') {" +
                    "\n            showError = true;\n        }\n\n        if (showError) {\n            $" +
                    "(\"span[data-valmsg-for=\'Worker.BirthDate\']\")\n                .removeClass(\'field-valid" +
                    "ation-valid\')\n                .addClass(\'field-validation-error\')\n                " +
                    ".text(errorText);\n\n            return false;\n        }\n        else {\n          " +
                    "  $(\"span[data-valmsg-for=\'Worker.BirthDate\']\")\n                .removeClass(\'field-va" +
                    "lidation-error\')\n                .addClass(\'field-validation-valid\')\n              " +
                    "  .text(\"\");\n\n            return true;\n        }\n    }\n\n    function resetBrief" +
                    "ingDialog(dialog) {\n        var forms = dialog.find(\'form\');\n        forms.find(\'." +
                    "briefing-date\').datepicker(\'setDate\', null)\n            .find(\'.ui-state-highlight.u" +
                    "i-state-active.ui-state-hover\')\n            .removeClass(\'ui-state-active ui-state-hov" +
                    "er\');\n        forms.find(\'.briefing-date-value\').val(null);\n        forms.find(\'.fi" +
                    "eld-validation-error\').empty();\n        forms.find(\'.briefing-multiselect-value\').mul" +
                    "tiselect(\"clear\");\n        var c = forms.length,\n            form = null;\n        " +
                    "for (i = 0; i < c; i++) {\n            form = forms[i];\n            form.reset();\n  " +
                    "      }\n        $(\"#QuestionInTicket\").prop(\'disabled\', true);\n        $(\"#Question" +
                    "InTicket\").attr(\"val\", false);\n    };\n\n    function addProfilesToMultiselect(prof" +
                    "ileNames, disabled) {\n        var multiselect = $(\'#selected-profiles-id\').data(\'m" +
                    "ultiselect\');\n\n        $.each(profileNames, function(i, name) {\n            var el" +
                    "ement = $.grep(multiselect._selectedOptions, function(e) {\n                return e." +
                    "optionValue === name;\n            })[0];\n\n            if (!element) {\n           " +
                    "     var item = { label: name, value: name, optionValue: name, userData: 1 };\n      " +
                    "          multiselect.createSelectedListElementForInput(item);\n            } else {\n" +
                    "                element.userData++;\n            }\n            if (disabled) {\n       " +
                    "         multiselect.disableElementByValue(name);\n            }\n        });\n    }" +
                    ";\n\n    function addSortDataToRequest(data) {\n        var vm = ko.dataFor($(\"#worke" +
                    "rs\")[0]);\n        data.SortColumn = vm.sorting().name;\n        data.SortAsc = vm.sor" +
                    "ting().asc;\n        return data;\n    };\n\n    $(function() {\n        /*filter*/" +
                    "\n\t    var separator = \'");
            // The list separator, written raw into a JavaScript string literal, is shared by all
            // filter multiselects and by the hash and cookie formats.
            __output.Write(this.Model.ListSeparator);
            __output.Write("\';\n        var searchProfession = $(\"#search-profesions\");\n\n        searchPro" +
                    "fession.multiselect({\n            url: \'");
            __output.Write(this.Url.Action("LookupProfession"));
            // A change in the profession multiselect resets the label text;
            // professionsSearchMultiselect is kept so that submit and reset can read or clear its
            // selections.
            __output.Write("\',\n            separator: separator,\n            createOnEnter: false\n     " +
                    "   }).bind(\'change\', function (ev) {\n            $(\'#search-profession-label\').text" +
                    "(\'");
            __output.Write(Calvanex.Workers.I18N.Workers.Professions);
            // Both lists are wrapped as multiselects with filtering on select. The filter view
            // model then holds observables for the text fields and plain strings for the
            // subdivision and work shift lists, which are filled from the selects during
            // serialization.
            __output.Write("\');\n        });\n\n        var professionsSearchMultiselect = searchProfession" +
                    ".data(\'multiselect\');\n\n        var subdivisonFilterList = $(\'#subdivison-filter-lis" +
                    "t\');\n        subdivisonFilterList.multiselect({\n            separator: separator," +
                    "\n            createOnEnter: false,\n            selectWithFilter: true\n        });\n" +
                    "        var subdivisonMultiSelect = subdivisonFilterList.data(\"multiselect\");\n\n    " +
                    "    var workShiftFilterList = $(\'#workshift-filter-list\');\n        workShiftFilterL" +
                    "ist.multiselect({\n            separator: separator,\n            createOnEnter: false," +
                    "\n            selectWithFilter: true\n        });\n        var workShiftMultiSelect " +
                    "= workShiftFilterList.data(\"multiselect\");\n\n        var block = $(\'#filter-block" +
                    "\'),\n            tableModel = $(\'#workers\').data(\'viewModel\'),\n            viewModel =" +
                    " {\n                filterData: {\n                    FullName: ko.observable()," +
                    "\n                    ProfessionsSearchNames: ko.observable(),\n                    Str" +
                    "ictSearchProfessionsSearch: ko.observable(false),\n                    Subdivisions" +
                    "List: \'\',\n                    WorkShiftsList: \'\'");
            if (this.Model.IsIntegrationEnabled) {
                // Adds ProfileId to filterData only under integration, which keeps filterData in
                // line with the Knockout binding on the Profile select.
                __output.Write(",\n                    ProfileId: ko.observable()\n                    ");
            }
            // serializeFilterData joins FullName, professions, strict flag, subdivisions and work
            // shifts, plus ProfileId under integration, with commas. Inside the array the
            // subdivision and work shift values are also assigned back into filterData. For
            // example, with separator ';', text "ab", nothing else set and subdivisions 3 and 7
            // chosen, the result is "ab,,false,3;7,".
            __output.Write("\n                },\n                serializeFilterData: function () {\n   " +
                    "                 var subdivisionFilterData = this.filterData.SubdivisionsList;\n     " +
                    "               if (subdivisonFilterList.length > 0)\n                        subdivisio" +
                    "nFilterData = subdivisonFilterList.val() ? subdivisonFilterList.val().join(separator)" +
                    " : \'\';\n\n                    var workShiftFilterData = this.filterData.WorkShiftsLis" +
                    "t;\n                    if (workShiftFilterList.length > 0)\n                        w" +
                    "orkShiftFilterData = workShiftFilterList.val() ? workShiftFilterList.val().join(separ" +
                    "ator) : \'\';\n\n                    return [\n                        this.filterData.Ful" +
                    "lName(),\n                        this.filterData.ProfessionsSearchNames(),\n            " +
                    "            this.filterData.StrictSearchProfessionsSearch(),\n                        t" +
                    "his.filterData.SubdivisionsList = subdivisionFilterData,\n                        this" +
                    ".filterData.WorkShiftsList = workShiftFilterData\n                        ");
            if (this.Model.IsIntegrationEnabled) {
                __output.Write(",\n                        this.filterData.ProfileId()\n                  " +
                        "      ");
            }
            // deserializeFilterData reads the same comma order from the hash, without its leading
            // '#'. With an empty hash only the subdivisionsList cookie is applied. Otherwise
            // professions are rebuilt as selected multiselect items and the strict flag is parsed.
            // A non-empty cookie then replaces the subdivisions taken from the hash.
            __output.Write("\n                    ].join(\',\');\n                },\n                deseria" +
                    "lizeFilterData: function(hash) {\n                    var subdivisionsCookie = $." +
                    "Calvanex.getCookie(\'subdivisionsList\');\n\n                    if (!hash) {\n                 " +
                    "       if (subdivisionsCookie !== \"\") {\n                            this.filterData" +
                    ".SubdivisionsList = subdivisionsCookie;\n                            this.updateSubdi" +
                    "visionsfilters();\n                        }\n                        return;\n        " +
                    "            }\n\n                    var parts = hash.substring(1).split(\',\'),\n         " +
                    "               re = /true/i;\n                    this.filterData.FullName(parts[0]);" +
                    "\n                    this.filterData.ProfessionsSearchNames(parts[1]);\n            " +
                    "        var professionNames = parts[1].split(separator).filter(function(e) {\n        " +
                    "                return e.trim() !== \'\';\n                    });\n                    pro" +
                    "fessionNames.forEach(function(e) {\n                        professionsSearchMultisel" +
                    "ect.createSelectedListElementForInput({ label: e, value: e, optionValue: e });\n       " +
                    "             });\n                    this.filterData.StrictSearchProfessionsSearch(tob" +
                    "oolean(parts[2]));\n\n                    this.filterData.SubdivisionsList = decodeURIComp" +
                    "onent(parts[3]);\n\n                    if (subdivisionsCookie !== \"\") {\n                    " +
                    "    this.filterData.SubdivisionsList = subdivisionsCookie;\n                    }\n\n " +
                    "                   this.filterData.WorkShiftsList = decodeURIComponent(parts[4]);\n\n " +
                    "                   this.updateSubdivisionsfilters();\n\n                    ");
            if (this.Model.IsIntegrationEnabled) {
                // ProfileId is the sixth hash part, index 5, and exists only when integration
                // added it to serialization.
                __output.Write("\n                    this.filterData.ProfileId(parts[5]);\n                " +
                        "    ");
            }
            // updateSubdivisionsfilters keeps only the stored subdivision values that appear in
            // the full list written below. If none of them match, the original stored list is kept
            // unchanged before it is pushed into the multiselect.
            __output.Write("\n                },\n                updateSubdivisionsfilters: function () " +
                    "{\n                    var subdividionsList = this.filterData.SubdivisionsList.split(" +
                    "separator);\n                    var allSubdivision = \'");
            __o = __output;
            string __o2 = "^";
            System.Web.Mvc.SelectList __o3 = this.Model.AllSubdivisions;
            // Writes every Value of AllSubdivisions joined with '^' into the script, so the
            // client-side check runs against the list the server rendered on this request.
            __o.Write(string.Join(__o2, System.Linq.Enumerable.ToArray<string>(System.Linq.Enumerable.Select<System.Web.Mvc.SelectListItem, string>(__o3, item => item.Value))));
            // submitFilterData copies the multiselect's professions into filterData, serializes
            // it, stores subdivisions in a cookie for 365 days, requests table data with a plain
            // copy of filterData, and finally writes the hash. resetFilterData blanks every field,
            // clears both select lists and then submits, so the reset also reloads the table.
            __output.Write("\'.split(separator);\n\n                    if (allSubdivision && allSubdivis" +
                    "ion.length > 0) {\n                        var newSubdividionsList = [];\n\n           " +
                    "             for (var i = 0; i < subdividionsList.length; i++) {\n                      " +
                    "      if ((allSubdivision.indexOf(subdividionsList[i]) > -1)) {\n                       " +
                    "         newSubdividionsList.push(subdividionsList[i]);\n                            }" +
                    "\n                        }\n\n                        if (newSubdividionsList.length > " +
                    "0) {\n                            subdividionsList = newSubdividionsList;\n              " +
                    "          }\n                    }\n\n                    if (subdivisonFilterList.len" +
                    "gth > 0) {\n                        subdivisonMultiSelect.refreshSelectWthValuesArray(s" +
                    "ubdividionsList);\n                    }\n                },\n                submitFilterD" +
                    "ata: function () {\n                    this.filterData.ProfessionsSearchNames(professio" +
                    "nsSearchMultiselect.getAllSelectedElementsAsPlainTextWithSeporators());\n                 " +
                    "   var hashDataWithFilterUpdate = this.serializeFilterData();\n                    $." +
                    "Calvanex.setCookie(\'subdivisionsList\', this.filterData.SubdivisionsList, 365);\n            " +
                    "        tableModel.requestData(ko.toJS(this.filterData));\n                    window.lo" +
                    "cation.hash = hashDataWithFilterUpdate;\n                },\n                resetFilte" +
                    "rData: function() {\n                    this.filterData.FullName(\'\');\n              " +
                    "      this.filterData.ProfessionsSearchNames(\'\');\n                    professionsSearc" +
                    "hMultiselect.clear();\n                    this.filterData.StrictSearchProfessionsSearc" +
                    "h(false);\n\n                    this.filterData.SubdivisionsList = \'\';\n                  " +
                    "  var subdividionsList = this.filterData.SubdivisionsList.split(separator);\n           " +
                    "         if (subdivisonFilterList.length > 0)\n                        subdivisonMultiSe" +
                    "lect.refreshSelectWthValuesArray(subdividionsList);\n\n                    this.filterDat" +
                    "a.WorkShiftsList = \'\';\n                    var workShiftsList = this.filterData.WorkShif" +
                    "tsList.split(separator);\n                    if (workShiftFilterList.length > 0)\n    " +
                    "                    workShiftMultiSelect.refreshSelectWthValuesArray(workShiftsList);" +
                    "\n\n                    ");
            if (this.Model.IsIntegrationEnabled) {
                __output.Write("\n                    this.filterData.ProfileId(\'\');\n                    ");
            }
            // expanded starts false, so the filter body is hidden at first. toggleCollapse returns
            // false so that the link click does not follow the '#' href.
            __output.Write("\n                    this.submitFilterData();\n                },\n              " +
                    "  expanded: ko.observable(false),\n                toggleCollapse: function() {" +
                    "\n                    this.expanded(!this.expanded());\n                    return f" +
                    "alse;\n                }\n            };\n        viewModel.toggleLinkText = ko.comp" +
                    "uted(function() {\n            return this.expanded() ? \'");
            __output.Write(Calvanex.Workers.I18N.Workers.WorkerFilterHide);
            __output.Write("\' : \'");
            __output.Write(Calvanex.Workers.I18N.Workers.WorkerFilterUnhide);
            // Startup order matters: the filter is restored from the URL hash before Knockout
            // binds #filter-block. The first submitFilterData sends that restored filter, and
            // tableModel.load() then performs the load that ManualLoad held back. After a save in
            // the edit dialog, the success text depends on data.isNew and the filter is submitted
            // again.
            __output.Write("\';\n        }, viewModel);\n\n        viewModel.deserializeFilterData(decodeURICo" +
                    "mponent(window.location.hash));\n\n        $(\'button\').olimpbutton();\n\n        ko.app" +
                    "lyBindings(viewModel, block[0]);\n\n        viewModel.submitFilterData();\n        ta" +
                    "bleModel.load();\n\n        /*filter*/\n\n        var editDialog = $(\'#edit-dialog\');" +
                    "\n\n        editDialog.bind(\'afterSubmit\', function(ev, data) {\n            $.Calvanex.sho" +
                    "wSuccess(data.isNew ? \'");
            __output.Write(Calvanex.Workers.I18N.Workers.WorkerSuccessfullyAdded);
            __output.Write("\' : \'");
            __output.Write(Calvanex.Workers.I18N.Workers.WorkerSuccessfullyUpdated);
            // afterApply runs each time the edit dialog fills its form, so every handler is
            // unbound before it is bound again to avoid stacking duplicates. A birth date picked
            // or typed makes the year field read-only and fills it through TrySetBirthYear.
            // Clearing the date makes the year editable again.
            __output.Write("\');\n            viewModel.submitFilterData();\n        });\n\n        editDial" +
                    "og.bind(\'afterApply\', function (event, isNew) {\n            var primaryProfession =" +
                    " $(\"#selected-primary-profession-id\");\n            var workShift = $(\"#selected-wo" +
                    "rkshift-id\");\n            var editBirthDate = $(\'#editBirthDate\');\n           " +
                    " var editBirthYear = $(\'#editBirthYear\');\n            var subdivisionId = $(\'#subdi" +
                    "vision-id\');\n\n            editBirthDate.datepicker({\n                changeMonth: " +
                    "true,\n                changeYear: true,\n                yearRange: \"1920:c\",\n   " +
                    "             onSelect: function (dateText) {\n                    editBirthYear.attr(" +
                    "\'readonly\', true);\n                    TrySetBirthYear(dateText, editBirthYear);\n   " +
                    "             }\n            });\n\n            editBirthDate.unbind(\"change\").bind(" +
                    "\"change\", function () {\n                var val = $(this).val();\n                i" +
                    "f (val === \'\') {\n                    editBirthYear.attr(\'readonly\', false);\n         " +
                    "       }\n                else {\n                    editBirthYear.attr(\'readonly\'," +
                    " true);\n                    TrySetBirthYear(val, editBirthYear);\n                }" +
                    "\n            })\n\n            var editBirthDateVal = editBirthDate.val();\n            i" +
                    "f (editBirthDateVal !== undefined && editBirthDateVal !== \'\')\n                edit" +
                    "BirthYear.attr(\'readonly\', true);\n\n            primaryProfession.combobox({\n          " +
                    "      source: function(request, response) {\n                    $.post(\'");
            __output.Write(this.Url.Action("LookupProfessionBySubdivision"));
            // Profession suggestions are filtered by the SubdivisionId currently in the form. The
            // work shift combobox uses its own lookup without a subdivision.
            __output.Write("\',\n                        {\n                            filter: request." +
                    "term,\n                            selectedItems: \"\",\n                            sub" +
                    "divisionId: $(\'#SubdivisionId\').val()\n                        },\n                 " +
                    "       response);\n                }\n            });\n\n            workShift.combo" +
                    "box({\n                source: function (request, response) {\n                    $" +
                    ".post(\'");
            __output.Write(this.Url.Action("LookupWorkshift"));
            // Hidden and visible fields are seeded from the row's PrimaryProfession and
            // WorkShiftName. Typing into either combobox clears its hidden value, so only a value
            // picked from the list is kept. beforeSubmit trims every input, requires a primary
            // profession and requires TrySetBirthYear to pass.
            __output.Write("\',\n                        {\n                            filter: request.term," +
                    "\n                            selectedItems: \"\"\n                        },\n               " +
                    "         response);\n                }\n            });\n\n            $(\"#Primary" +
                    "Profession\").val(ko.dataFor(this).PrimaryProfession());\n            $(\"#selected-prim" +
                    "ary-profession-id\").val(ko.dataFor(this).PrimaryProfession());\n\n            $(\"#Wor" +
                    "kShift\").val(ko.dataFor(this).WorkShiftName());\n            $(\"#selected-workshift-id" +
                    "\").val(ko.dataFor(this).WorkShiftName());\n\n            primaryProfession.unbind(\'in" +
                    "put\').bind(\'input\', function (ev, ui) {\n                $(this).parents(\"form\").find" +
                    "(\"#PrimaryProfession\").val(null);\n            });\n\n            workShift.unbind(\'in" +
                    "put\').bind(\'input\', function (ev, ui) {\n                $(this).parents(\"form\").find" +
                    "(\"#WorkShift\").val(null);\n            });\n\n            var primaryProfessionNameCombo" +
                    "box = primaryProfession.data(\'combobox\'), \n\t\t\t\tprimaryProfessionName = primaryProfess" +
                    "ionNameCombobox.element.val();\n\n            editDialog.unbind(\'beforeSubmit\').bind(" +
                    "\'beforeSubmit\', function () {\n                $(\"#edit-dialog\").find(\"input\").each(fu" +
                    "nction (i, elem) {\n                    $(elem).val($.trim($(elem).val()))\n            " +
                    "    });\n\n                var editBirthDateVal = $(\'#editBirthDate\').val();\n        " +
                    "        var editBirthYear = $(\'#editBirthYear\');\n\n                var dateIsValid = T" +
                    "rySetBirthYear(editBirthDateVal, editBirthYear);\n\n                return !!primaryPro" +
                    "fessionNameCombobox.element.val() && dateIsValid;\n            });\n\n            window." +
                    "previousPrimaryProfessionNameValue = primaryProfessionName;\n\n            primaryProfe" +
                    "ssion.unbind(\'autocompleteselect\').bind(\'autocompleteselect\', function(ev, ui) {\n        " +
                    "        ev.preventDefault();\n                var newPrimaryProfessionName = ui.item;" +
                    "\n                var form = $(this).parents(\"form\");\n                form.find(\"#Prim" +
                    "aryProfession\").val(newPrimaryProfessionName.value);\n                form.find(\"#sele" +
                    "cted-primary-profession-id\").val(newPrimaryProfessionName.value);\n                \n  " +
                    "              ");
            // Under integration, changing the primary profession releases the profiles of the
            // previous one through onProfessionDelete and adds the new one's profiles through
            // onProfessionAdd. window.previousPrimaryProfessionNameValue tracks the current one
            // across selections.
            if (this.Model.IsIntegrationEnabled) {
                __output.Write("\n                if (window.previousPrimaryProfessionNameValue)\n        " +
                        "            onProfessionDelete(window.previousPrimaryProfessionNameValue);\n        " +
                        "        window.previousPrimaryProfessionNameValue = newPrimaryProfessionName.value;" +
                        "\n                onProfessionAdd(newPrimaryProfessionName.value);\n               " +
                        " ");
            }
            // A newly chosen primary profession is removed from the additional professions if it
            // was listed there. Clicking either combobox opens all suggestions. filterFunc removes
            // the current primary profession from the additional profession suggestions.
            __output.Write("\n\n                var selectedProfessions = $(\"#selected-profesions-id\").data" +
                    "(\'multiselect\').element.val().split(separator);\n                for (var i = 0; i <" +
                    " selectedProfessions.length; i++) {\n                    if (selectedProfessions[i] ==" +
                    "= newPrimaryProfessionName.value) {\n                        $(\"#selected-profesions-i" +
                    "d\").data(\'multiselect\').deleteListElementForInput(newPrimaryProfessionName);\n         " +
                    "               break;\n                    }\n                }\n            }).unbi" +
                    "nd(\"click\").bind(\"click\", function () {\n                $(this).autocomplete(\"search" +
                    "\", \"\");\n            }).css(\"cursor\", \"pointer\");\n\n            workShift.unbind(\'" +
                    "autocompleteselect\').bind(\'autocompleteselect\', function (ev, ui) {\n                ev" +
                    ".preventDefault();\n                var newWorkShiftName = ui.item;\n                var" +
                    " form = $(this).parents(\"form\");\n                form.find(\"#WorkShift\").val(newWorkS" +
                    "hiftName.value);\n                form.find(\"#selected-workshift-id\").val(newWorkShiftN" +
                    "ame.value);\n            }).unbind(\"click\").bind(\"click\", function () {\n            " +
                    "    $(this).autocomplete(\"search\", \"\");\n            }).css(\"cursor\", \"pointer\");\n" +
                    "\n            var filterFunc = function (elements) {\n                primaryProfessio" +
                    "nName = primaryProfessionNameCombobox.element.val();\n                var index = elem" +
                    "ents.map(function (e) { return e.optionValue }).indexOf(primaryProfessionName);\n       " +
                    "         if (index > -1) {\n                    elements.splice(index, 1);\n             " +
                    "   }\n\n                return elements;\n            }\n\n            var professions" +
                    "Multiselect = $(\"#selected-profesions-id\").multiselect({\n                url: \'");
            __output.Write(this.Url.Action("LookupProfessionBySubdivision"));
            // additionalLoadingData starts with the form's subdivision and is replaced when a new
            // subdivision is picked, so profession suggestions follow that choice.
            __output.Write("\',\n                separator: separator,\n                createOnEnter: false,\n" +
                    "                filterFunction: filterFunc,\n                additionalLoadingData: {" +
                    "\n                    subdivisionId: $(\'#SubdivisionId\').val()\n                }" +
                    "\n            });\n\n            professionsMultiselect.unbind(\"change\").bind(\'change\'," +
                    " function (ev) {\n                $(\'#edit-worker-professions-label\').text(\'");
            __output.Write(Calvanex.Workers.I18N.Workers.Professions);
            // setSelected is true only when editing an existing worker. Choosing a subdivision
            // writes its optionValue into the hidden SubdivisionId and its display value into the
            // visible field.
            __output.Write(":\');\n            });\n\n            subdivisionId.combobox({\n               " +
                    " setSelected: !isNew,\n                source: function (request, response) {\n    " +
                    "                $.post(\'");
            __output.Write(this.Url.Action("LookupSubdivisions"));
            __output.Write("\',\n                        {\n                            filter: request.ter" +
                    "m\n                        },\n                        response);\n                " +
                    "}\n            });\n\n            $(\"#SubdivisionId\").val(ko.dataFor(this).Subdivisio" +
                    "nId());\n            subdivisionId.val(ko.dataFor(this).SubdivisionName());\n\n     " +
                    "       subdivisionId.unbind(\'input\').bind(\'input\', function (ev, ui) {\n              " +
                    "  $(this).parents(\"form\").find(\"#SubdivisionId\").val(null);\n            });\n\n      " +
                    "      subdivisionId.unbind(\'autocompleteselect\').bind(\'autocompleteselect\', function (" +
                    "ev, ui) {\n                ev.preventDefault();\n                var newSubdivision = u" +
                    "i.item;\n                var form = $(this).parents(\"form\");\n\n                form.f" +
                    "ind(\"#SubdivisionId\").val(newSubdivision.optionValue);\n                form.find(\"#sub" +
                    "division-id\").val(newSubdivision.value);\n\n                professionsMultiselect.da" +
                    "ta(\'multiselect\').options.additionalLoadingData = { subdivisionId: newSubdivision.optio" +
                    "nValue }\n\n            }).unbind(\"click\").bind(\"click\", function () {\n               " +
                    " $(this).autocomplete(\"search\", \"\");\n            }).css(\"cursor\", \"pointer\");\n\n     " +
                    "       ");
            // Everything in this branch keeps the profiles multiselect in step with professions.
            // Profiles that come from a profession are disabled, and userData counts how many
            // sources refer to each profile.
            if (this.Model.IsIntegrationEnabled) {
                __output.Write("\n            var profilesMultiselect = $(\'#selected-profiles-id\').multisele" +
                        "ct({\n                createOnEnter: false,\n                separator: separator," +
                        "\n                url: \'");
                __output.Write(this.Url.Action("LookupProfile"));
                // On open, the additional professions plus the primary one are sent in a single
                // request. Each returned profession's profiles are added as disabled and removed
                // from the existing selection; whatever is left is added back enabled as manual
                // choices.
                __output.Write("\',\n                manualLoad: true,\n                sortDisabledElements: " +
                        "true\n            }).data(\'multiselect\');\n\n            var selectedProfessions = p" +
                        "rofessionsMultiselect.data(\'multiselect\').getInputValueAsText();\n            if (pr" +
                        "imaryProfessionName) {\n                if (!selectedProfessions)\n                  " +
                        "  selectedProfessions = primaryProfessionName;\n                else\n              " +
                        "      selectedProfessions = selectedProfessions + separator + primaryProfessionName" +
                        ";\n            }\n\n            $.post(\'");
                __output.Write(this.Url.Action("GetProfessionsProfilesBy"));
                __output.Write("\', { professionNames: selectedProfessions }).done(function(professions) {\n     " +
                        "           var profilesArray = profilesMultiselect._getInputValueAsArray();\n      " +
                        "          $.each(professions, function(i, profession) {\n                    profilesA" +
                        "rray = $.grep(profilesArray, function(profile) {\n                        return p" +
                        "rofession.Profiles.indexOf(profile) === -1;\n                    });\n              " +
                        "      addProfilesToMultiselect(profession.Profiles, true);\n                });\n   " +
                        "             addProfilesToMultiselect(profilesArray, false);\n            });\n\n    " +
                        "        function onProfessionAdd(professionName) {\n                $.post(\'");
                __output.Write(this.Url.Action("GetProfessionsProfilesBy"));
                // onProfessionAdd adds the profiles of the first returned profession as disabled.
                // The created event calls it for every added profession except the current primary
                // one.
                __output.Write("\', { professionNames: professionName }).done(function(data) {\n                " +
                        "    addProfilesToMultiselect(data[0].Profiles, true);\n                });\n      " +
                        "      }\n\n            professionsMultiselect.unbind(\"created\").bind(\'created\', fu" +
                        "nction (event, professionName) {\n                var primaryProfessionName = prim" +
                        "aryProfessionNameCombobox.element.val();\n                if (primaryProfessionName" +
                        " !== professionName)\n                    onProfessionAdd(professionName);\n   " +
                        "         });\n\n            function onProfessionDelete(professionName) {\n        " +
                        "        $.post(\'");
                __output.Write(this.Url.Action("GetProfessionsProfilesBy"));
                // onProfessionDelete lowers each matching profile's count. A count of 0 removes
                // the profile and a count of 1 enables it again. For example, a profile shared by
                // two professions goes 2 to 1 and becomes editable, then 1 to 0 and disappears.
                // Items created without userData start at 1.
                __output.Write("\', { professionNames: professionName }).done(function(data) {\n                " +
                        "    $.each(data[0].Profiles, function(i, profileName) {\n                        va" +
                        "r element = $.grep(profilesMultiselect._selectedOptions, function(e) { return e.opti" +
                        "onValue === profileName })[0];\n                        if (element) {\n            " +
                        "                var countProfessionRef = --element.userData;\n\n                     " +
                        "       if (countProfessionRef <= 0) {\n                                profilesMul" +
                        "tiselect.deleteListElementForInput(element);\n                            } else if (c" +
                        "ountProfessionRef === 1) {\n                                $(\'#selected-profiles-id\'" +
                        ").data(\'multiselect\').enableElementByValue(element.optionValue);\n                    " +
                        "        }\n                        }\n\n                    });\n                });\n   " +
                        "         }\n\n            professionsMultiselect.unbind(\"deleted\").bind(\'deleted\', f" +
                        "unction(event, professionName) {\n                onProfessionDelete(professionNam" +
                        "e);\n            });\n\n            $(\'#selected-profiles-id\').multiselect().unbind(\"" +
                        "editPropertyBeforeCreation\").bind(\'editPropertyBeforeCreation\', function (event, ite" +
                        "m) {\n                if (!item.hasOwnProperty(\'userData\')) {\n                    item" +
                        ".userData = 1;\n                }\n            });\n            ");
            }
            // UpdateQuestionCountValidation rebuilds the QuestionInTicket range rule with a new
            // upper bound. The trailing number of the default message is replaced, so 12 turns
            // "...99" into "...12", and 0 switches to the no-questions message. The directed
            // briefing dialog starts closed and modal.
            __output.Write("\n        });\n\n        var year = new Date().getFullYear();\n\n        functi" +
                    "on UpdateQuestionCountValidation(maxQuestionCount) {\n            var defaultRangeMess" +
                    "age = \'Необходимо ввести число от 1 до 99\';\n            var emptyRangeMessage = \'В" +
                    " выбранных инструкциях отсутствуют вопросы\';\n\n            var questionInTicket = $(\"" +
                    "#QuestionInTicket\");\n            var rules = questionInTicket.rules(\"remove\");\n     " +
                    "       rules.range[1] = maxQuestionCount;\n            questionInTicket.rules(\"add\", ru" +
                    "les)\n\n            var text;\n            if (maxQuestionCount == 0)\n              " +
                    "  text = emptyRangeMessage;\n            else \n                text = defaultRangeM" +
                    "essage.replace(/\\d+$/g, maxQuestionCount);\n\n            questionInTicket.rules(\'add\'" +
                    ", {\n                messages: {\n                    range: text\n                }\n " +
                    "           });\n        }\n\n        $(\'#directed-briefing-dialog\').olimpdialog({\n " +
                    "           title: \'");
            __output.Write(Calvanex.Workers.I18N.Workers.DirectedBriefingDialogTitle);
            __output.Write("\',\n            autoOpen: false,\n            modal: true,\n            width: 57" +
                    "0,\n            draggable: false,\n            buttons: [\n                {\n             " +
                    "       text: \'");
            __output.Write(Calvanex.Workers.I18N.Workers.DirectedBriefingAddToJournal);
            // The OK button does nothing unless a worker is checked, the visible form is valid and
            // no post is already running. isFormPostInProgress blocks double submits. The worker
            // checkboxes and the form fields are joined into one body. On success the dialog is
            // reset and closed, the workers are unchecked and the form's succeed-note is shown; on
            // failure only the flag is cleared.
            __output.Write("\',\n                    \'class\': \'dialog-ok-button\',\n                    click: " +
                    "function() {\n                        var self = $(this),\n                          " +
                    "  form = self.find(\'form:visible\'),\n                            workersPart = $(\'#wo" +
                    "rkers-form\').serialize();\n                        if (!workersPart || !form.valid() ||" +
                    " form.data(\'isFormPostInProgress\')) return;\n\n                        form.data(\'isFormP" +
                    "ostInProgress\', true);\n                        $.post(form.attr(\'action\'), [workersP" +
                    "art, form.serialize()].join(\'&\'), function() {\n                            form.removeDa" +
                    "ta(\'isFormPostInProgress\');\n                            resetBriefingDialog(self);\n  " +
                    "                          uncheckWorkers();\n                            self.olimpdialo" +
                    "g(\'close\');\n                            $.Calvanex.showSuccess(form.data(\'succeed-note\')" +
                    ");\n                        }).fail(function () {\n                            if (form.dat" +
                    "a(\'isFormPostInProgress\')) {\n                                form.removeData(\'isFormPo" +
                    "stInProgress\');\n                            }\n                        });\n             " +
                    "       }\n                },\n                {\n                    text: \'");
            __output.Write(Calvanex.Workers.I18N.Workers.DirectedBriefingCancelButton);
            // Both briefing date pickers allow only the current and next year. The instruction
            // multiselect sums questionCount over its selected options, so instructions with 5 and
            // 7 questions set the maximum to 12, and an empty selection restores the default of
            // 99.
            __output.Write("\',\n                    click: function() {\n                        $(this).calvanex" +
                    "dialog(\'close\');\n                        resetBriefingDialog($(this));\n              " +
                    "      }\n                }\n            ]\n        }).find(\'.briefing-date\')\n     " +
                    "   .datepicker({\n            changeMonth: true,\n            changeYear: true,\n    " +
                    "        yearRange: year + \":\" + (year + 1),\n            onSelect: function(dateTex" +
                    "t) { $(this).parent().find(\'.briefing-date-value\').val(dateText) }\n        }).find" +
                    "(\'.ui-state-highlight.ui-state-active.ui-state-hover\').removeClass(\'ui-state-active u" +
                    "i-state-hover\');\n\n        var defaultMaxQuestionCount = 99;\n        var instructio" +
                    "nMultiSelect = $(\"#unscheduled-briefing-tabs-instructions input[name=\'InstructionSet\']" +
                    "\");\n\n        instructionMultiSelect.bind(\'multiselect-elements-changed\', function (e" +
                    ", listElementsCount) {\n            var validationErrorElement = $(\"span.field-valida" +
                    "tion-valid[data-valmsg-for=\'QuestionInTicket\']\");\n            if (listElementsCount " +
                    "== 0) {\n                validationErrorElement.html(\'\');\n                UpdateQues" +
                    "tionCountValidation(defaultMaxQuestionCount);\n            } else {\n                " +
                    "var totalQuestionCount = 0;\n                $.each(instructionMultiSelect.data(\"multi" +
                    "select\")._selectedOptions, function (index, obj) {\n                    totalQuestionCo" +
                    "unt += obj.questionCount;\n                });\n                UpdateQuestionCountVa" +
                    "lidation(totalQuestionCount);\n            }\n        });\n\n        $(\'#unscheduled-b" +
                    "riefing-dialog\').olimpdialog({\n            title: \'");
            __output.Write(Calvanex.Workers.I18N.Workers.UnscheduledBriefingDialogTitle);
            __output.Write("\',\n            autoOpen: false,\n            modal: true,\n            width: 57" +
                    "0,\n            buttons: [\n                {\n                    text: \'");
            __output.Write(Calvanex.Workers.I18N.Workers.UnscheduledBriefingDialogAssignButton);
            // The assign button follows the same guard, flag and combined-post sequence as the
            // directed dialog, but shows a fixed localized success text instead of a note read
            // from the form.
            __output.Write("\',\n                    click: function() {\n                        var self = $(" +
                    "this),\n                            form = self.find(\'form:visible\'),\n               " +
                    "             workersPart = $(\'#workers-form\').serialize();\n                        if" +
                    " (!workersPart || !form.valid() || form.data(\'isFormPostInProgress\')) return;\n        " +
                    "                \n                        form.data(\'isFormPostInProgress\', true);\n   " +
                    "                     $.post(form.attr(\'action\'), [workersPart, form.serialize()].join(" +
                    "\'&\'), function (data) {\n                            form.removeData(\'isFormPostInPro" +
                    "gress\');\n                            resetBriefingDialog(self);\n                   " +
                    "         uncheckWorkers();\n                            self.olimpdialog(\'close\');\n  " +
                    "                          $.Calvanex.showSuccess(\'");
            __output.Write(Calvanex.Workers.I18N.Workers.UnscheduledBriefingInfoSuccessfullyAdded);
            __output.Write("\');\n                        }).fail(function() {\n                            if (" +
                    "form.data(\'isFormPostInProgress\')) {\n                                form.removeDat" +
                    "a(\'isFormPostInProgress\');\n                            }\n                        });" +
                    "\n                    }\n                },\n                {\n                    tex" +
                    "t: \'");
            __output.Write(Calvanex.Workers.I18N.Workers.UnscheduledBriefingDialogCancelButton);
            // This date picker also sets minDate 0, so dates before today cannot be chosen.
            // downloadCsvRun ignores further clicks on the CSV link until the current request
            // completes.
            __output.Write("\',\n                    click: function() {\n                        $(this).olimpd" +
                    "ialog(\'close\');\n                        resetBriefingDialog($(this));\n             " +
                    "       }\n                }\n            ]\n        }).find(\'.briefing-date\')\n    " +
                    "    .datepicker({\n            changeMonth: true,\n            changeYear: true,\n   " +
                    "         yearRange: year + \":\" + (year + 1),\n            minDate: 0,\n            " +
                    "onSelect: function(dateText) { $(this).parent().find(\'.briefing-date-value\').val(dateT" +
                    "ext) }\n        }).find(\'.ui-state-highlight.ui-state-active.ui-state-hover\').removeCla" +
                    "ss(\'ui-state-active ui-state-hover\');\n\n        var downloadCsvRun = false;\n\n      " +
                    "  $(\"#download-workers-csv\").off().on(\"click\", function () {\n            if (downloa" +
                    "dCsvRun)\n                return;\n\n            downloadCsvRun = true;\n            $" +
                    ".Calvanex.showLoader();\n            var $self = $(this);\n            $self.attr(\'disabled" +
                    "\', true);\n            var viewModel = ko.dataFor($(\"#filter-block\")[0]);\n           " +
                    " $.ajax({\n                type: \'GET\',\n                url: \'");
            __output.Write(this.Url.Action("DownloadWorkersCSV"));
            // The CSV request sends the filter and the table's current sort as query data. The
            // complete callback runs on both success and failure, hiding the loader and
            // re-enabling the link.
            __output.Write("?\'\n                    + convertToRequestFormData(addSortDataToRequest(ko.toJS" +
                    "(viewModel.filterData))),\n                contentType: \"text/csv; charset=utf-8\"," +
                    "\n                success: function (data) {\n                    downloadCSV(data, " +
                    "\'briefing-workers.csv\');\n                },\n                complete: function " +
                    "() {\n                    $.Calvanex.hideLoader();\n                    $self.removeAttr(" +
                    "\"disabled\");\n                    downloadCsvRun = false;\n                }\n        " +
                    "    });\n        });\n    });\n</script>\n");
        }
        
        /// <summary>
        /// Gives the Content container the large render delegate, so all Model reads, URL building
        /// and helper calls happen while that container renders.
        /// </summary>
        private void __BuildControl__bctrl_6(System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__bctrl_6));
        }
        
        /// <summary>
        /// The base initialization runs first, then string resources are attached and the control
        /// tree is built, and finally the cached file dependencies are added. __BuildControlTree
        /// must run here so the master page receives the content templates before rendering.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::Calvanex.Workers.Views.Worker.IndexPage.__stringResource, 0);
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::Calvanex.Workers.Views.Worker.IndexPage.__fileDependencies);
        }
        
        /// <summary>
        /// Returns a fixed constant rather than a value computed at run time.
        /// </summary>
        public override int GetTypeHashCode() {
            return 848687313;
        }
    }
}

#pragma warning restore 1591
