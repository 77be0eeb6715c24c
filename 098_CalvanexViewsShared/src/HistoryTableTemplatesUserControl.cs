/*
 * Writes a fixed block of browser-side markup: Knockout.js templates inside script blocks of type
 * text/html, plus one small jQuery function. A table view model in the browser uses these
 * templates to draw a desktop table, a mobile card list, paging bars, action buttons, a sorting
 * dropdown and a shuffle menu. The server does no data work here. ASP.NET calls
 * FrameworkInitialize, which calls __BuildControlTree, which registers __RenderTree as the render
 * delegate, so rendering writes the literal text straight to the writer. Four text properties from
 * the Calvanex.I18N classes are written between the literal chunks. The static fields are shared
 * by every instance of the control.
 */
namespace Calvanex.Views.Shared {
    
    
    /// <summary>
    ///HistoryTableTemplates 
    ///</summary>
    public class HistoryTableTemplatesUserControl : System.Web.Mvc.ViewUserControl {
        
        /// <summary>
        ///Управляет членом initialized. 
        ///</summary>
        private static bool @__initialized;
        
        /// <summary>
        ///Управляет членом stringResource. 
        ///</summary>
        private static object @__stringResource;
        
        /// <summary>
        ///Управляет членом autoHandlers. 
        ///</summary>
        private static int @__autoHandlers;
        
        /// <summary>
        ///HistoryTableTemplatesUserControl 
        ///</summary>
        public HistoryTableTemplatesUserControl() {
            // Gives each instance the app-relative path of the .ascx it renders. The page
            // framework uses this path to resolve paths for the control. It is assigned on every
            // construction, unlike the static flag below, which is set once.
            this.AppRelativeVirtualPath = "~/Views/Shared/HistoryTableTemplates.ascx";
            // The flag is static, so it is shared by all instances within the application domain.
            // Only the first construction finds it false and enters the block; every later
            // construction sees true and skips it.
            if ((global::Calvanex.Views.Shared.HistoryTableTemplatesUserControl.@__initialized == false)) {
                // Once this assignment runs, the check above stays false for the rest of the
                // application domain's life, because nothing in this class sets the flag back.
                global::Calvanex.Views.Shared.HistoryTableTemplatesUserControl.@__initialized = true;
            }
        }
        
        /// <summary>
        ///Управляет членом AutoHandlers.
        ///</summary>
        [System.Obsolete()]
        protected override int AutoHandlers {
            // The Obsolete attribute makes any compiled use of this override produce a warning.
            // Reads and writes go through one static field, so the value is not kept per instance.
            get {
                // Returns the shared static counter. Every instance reports the value last written
                // through any instance of this control.
                return global::Calvanex.Views.Shared.HistoryTableTemplatesUserControl.@__autoHandlers;
            }
            // A write here replaces the value for every instance. For example, if one control sets
            // 3 and another then sets 5, both read back 5.
            set {
                // Stores into the static field rather than into per-instance state. This is what
                // makes the value shared across all controls of this type.
                global::Calvanex.Views.Shared.HistoryTableTemplatesUserControl.@__autoHandlers = value;
            }
        }
        
        /// <summary>
        ///Управляет членом ApplicationInstance.
        ///</summary>
        protected global::System.Web.HttpApplication ApplicationInstance {
            // Exposes the HttpApplication object of the request that this control is handling,
            // reached through the control's Context.
            get {
                // Resolved on each read rather than cached, so it always reflects the Context
                // current at the time of the call.
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        ///Управляет членом Profile.
        ///</summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            // Exposes the current request's profile typed as DefaultProfile, so derived markup
            // code can reach it without casting.
            get {
                // The explicit cast throws InvalidCastException if Context.Profile is some other
                // profile type. A null profile passes through the cast as null.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        
        /// <summary>
        ///__RenderTree 
        ///</summary>
        private void @__RenderTree(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
            // First literal chunk: the tableHeadTemplate header row and the opening of
            // defaultRowLockedTemplate. The header cells must keep the order of the body row:
            // highlight cell, selection cell, one actions cell when actions() is non-empty, then
            // one th per column. Otherwise headers drift off their columns. Checkbox mode adds a
            // select-all box bound to allChecked, while radio mode leaves that cell empty. A
            // column's sort link gets no-sort-label only when enableSorting is defined and equals
            // the string 'false'. An undefined value or boolean false leaves it unmarked. The
            // chunk stops inside the title quote.
            @__output.Write("<script id=\"tableHeadTemplate\" type=\"text/html\">\n" +
                    "    <tr>\n" +
                    "        <!-- ko if: $root.rowHighlighting -->\n" +
                    "        <th class=\"highlight\"></th>\n" +
                    "        <!-- /ko -->\n" +
                    "\n" +
                    "\n" +
                    "        <!-- ko if: $root.checkboxes -->\n" +
                    "        <!-- ko if: $root.typeRadio-->\n" +
                    "        <th class=\"min-size checkbox\"></th>\n" +
                    "        <!-- /ko  -->\n" +
                    "        <!-- ko ifnot: $root.typeRadio-->\n" +
                    "        <th class=\"min-size checkbox\">\n" +
                    "            <div style=\"position: relative;\">\n" +
                    "                <input type=\"checkbox\" data-bind=\"checked: allChecked\" />\n" +
                    "                <label></label>\n" +
                    "            </div>\n" +
                    "        </th>\n" +
                    "        <!-- /ko  -->\n" +
                    "        <!-- /ko  -->\n" +
                    "\n" +
                    "        <!-- ko if: actions().length -->\n" +
                    "        <!-- ko if: $root.headerActions -->\n" +
                    "        <th class=\"min-size\" data-bind=\"foreach: $root.actions\">\n" +
                    "            <!-- ko ifnot: $data.templateId -->\n" +
                    "            &nbsp;<!-- /ko -->\n" +
                    "\n" +
                    "            <!-- ko if: $data.templateId -->\n" +
                    "            <!-- ko template: { name: templateId, data: { _header:true }, templateEngine: $root.tbodyEngine } -->\n" +
                    "            <!-- /ko -->\n" +
                    "            <!-- /ko -->\n" +
                    "        </th>\n" +
                    "        <!-- /ko -->\n" +
                    "\n" +
                    "        <!-- ko ifnot: $root.headerActions -->\n" +
                    "        <th class=\"min-size\">&nbsp;</th>\n" +
                    "        <!-- /ko -->\n" +
                    "        <!-- /ko -->\n" +
                    "\n" +
                    "\n" +
                    "        <!-- ko foreach: columns -->\n" +
                    "        <th data-bind=\"style: style, attr: { 'class': headerClass }\">\n" +
                    "            <div style=\"display:flex; align-items: flex-start; min-height: 20px\">\n" +
                    "                <a data-bind=\"text: caption, attr: _attrs, click: $root._sort, css: { 'no-sort-label': typeof enableSorting != 'undefined' && enableSorting === 'false'}\"></a>\n" +
                    "\n" +
                    "                <div class=\"sort-icon-container\">\n" +
                    "                    <!-- ko if: $root.sorting -->\n" +
                    "                    <span data-bind=\"attr: { 'class': sortClass }\"></span>\n" +
                    "                    <!-- /ko -->\n" +
                    "                </div>\n" +
                    "            </div>\n" +
                    "        </th>\n" +
                    "        <!-- /ko -->\n" +
                    "    </tr>\n" +
                    "</script>\n" +
                    "\n" +
                    "<script id=\"defaultRowLockedTemplate\" type=\"text/html\">\n" +
                    "    <a class=\"icon icon-lock-small-active action\" title=\"");
            
            #line 149 "..\..\Views\Shared\HistoryTableTemplates.ascx"
            // Supplies the tooltip text of the lock icon that stands in for row actions on locked
            // rows. The literal before it opens the title attribute's double quote and the literal
            // after it closes that quote. This write must therefore stay between them, or the
            // attribute breaks.
            @__output.Write(Calvanex.I18N.Calvanex.Shared.Locked);
            
            #line default
            #line hidden
            // Closes the lock template, then emits tableBodyTemplate and the start of
            // tableMobileTemplate. Rows bind their class to _className and a click to
            // $root._rowHighlight. A locked row disables its checkbox or radio and shows
            // $root.rowLockedTemplate instead of actions. For a confirm action,
            // DoNotShowDeleteAction keeps the link but hides it, so it still takes its space.
            // Otherwise, DisableDeleteAction true adds disabled. For example, a row with
            // DoNotShowDeleteAction false and DisableDeleteAction true gets a visible, disabled
            // link. A cell uses its column's templateId if set; otherwise it inserts $parent[name]
            // as HTML. Mobile cards read fixed fields and captions by column index.
            @__output.Write("\"></a>\n" +
                    "</script>\n" +
                    "\n" +
                    "<script id=\"tableBodyTemplate\" type=\"text/html\">\n" +
                    "    <!-- ko foreach: rows -->\n" +
                    "    <tr data-bind=\"attr: { 'class': _className }, click: $root._rowHighlight.bind($data)\">\n" +
                    "        \n" +
                    "        <!-- ko if: $root.rowHighlighting -->\n" +
                    "        <td class=\"highlight\"></td>\n" +
                    "        <!-- /ko -->\n" +
                    "\n" +
                    "        <!-- ko if: $root.checkboxes -->\n" +
                    "        <td class=\"checkbox\">\n" +
                    "            <!-- ko if: $root.typeRadio-->\n" +
                    "            <input type=\"radio\" data-bind=\"checked: _checked, enable: !_isLocked(), checkedValue: true\" />\n" +
                    "            <!-- /ko  -->\n" +
                    "            <!-- ko ifnot: $root.typeRadio-->\n" +
                    "            <div style=\"position: relative;\">\n" +
                    "                <input type=\"checkbox\" data-bind=\"checked: _checked, enable: !_isLocked()\" />\n" +
                    "                <label></label>\n" +
                    "            </div>\n" +
                    "            <!-- /ko  -->\n" +
                    "        </td>\n" +
                    "        <!-- /ko  -->\n" +
                    "\n" +
                    "        <!-- ko if: $root.actions().length -->\n" +
                    "        <!-- ko ifnot: _isLocked -->\n" +
                    "        <td class=\"actions\" data-bind=\"foreach: $root.actions\">\n" +
                    "            <!-- ko ifnot: $data.templateId -->\n" +
                    "            <!-- ko ifnot: $data.confirm -->\n" +
                    "            <a data-bind=\"attr: attrs, click: $root._rowAction.bind($data, $parent)\"></a>\n" +
                    "            <!-- /ko -->\n" +
                    "            <!-- ko if: $data.confirm -->\n" +
                    "            <!-- ko ifnot: $parent.DoNotShowDeleteAction -->\n" +
                    "            <!-- ko ifnot: $parent.DisableDeleteAction -->\n" +
                    "            <a data-bind=\"attr: attrs, click: $root._rowAction.bind($data, $parent)\"></a>\n" +
                    "            <!-- /ko -->\n" +
                    "            <!-- ko if: $parent.DisableDeleteAction -->\n" +
                    "            <a data-bind=\"attr: attrs, click: $root._rowAction.bind($data, $parent)\" disabled></a>\n" +
                    "            <!-- /ko -->\n" +
                    "            <!-- /ko -->\n" +
                    "            <!-- ko if: $parent.DoNotShowDeleteAction -->\n" +
                    "            <a style=\"visibility: hidden\" data-bind=\"attr: attrs, click: $root._rowAction.bind($data, $parent)\"></a>\n" +
                    "            <!-- /ko -->\n" +
                    "            <!-- /ko -->\n" +
                    "            <!-- /ko -->\n" +
                    "\n" +
                    "            <!-- ko if: $data.templateId -->\n" +
                    "            <!-- ko template: { name: templateId, data: $parent } -->\n" +
                    "            <!-- /ko -->\n" +
                    "            <!-- /ko -->\n" +
                    "        </td>\n" +
                    "        <!-- /ko -->\n" +
                    "\n" +
                    "        <!-- ko if: _isLocked -->\n" +
                    "        <td class=\"actions\" data-bind=\"template: { name: $root.rowLockedTemplate, data: $data}\"></td>\n" +
                    "        <!-- /ko -->\n" +
                    "        <!-- /ko -->\n" +
                    "\n" +
                    "        <!-- ko foreach: $root.columns -->\n" +
                    "        <!-- ko if: $data.templateId -->\n" +
                    "        <td data-bind=\"template: { name: templateId, data: $parent}\"></td>\n" +
                    "        <!-- /ko -->\n" +
                    "\n" +
                    "        <!-- ko ifnot: $data.templateId -->\n" +
                    "        <td data-bind=\"html: $parent[$data.name]\"></td>\n" +
                    "        <!-- /ko -->\n" +
                    "        <!-- /ko -->\n" +
                    "    </tr>\n" +
                    "    <!-- /ko -->\n" +
                    "</script>\n" +
                    "\n" +
                    "<script id=\"tableMobileTemplate\" type=\"text/html\">\n" +
                    "    <!-- ko foreach: rows -->\n" +
                    "    <div class=\"panel-item\">\n" +
                    "        <div class=\"row mx-0 justify-content-between w-100\"> \n" +
                    "            <div class=\"col-auto px-0\">\n" +
                    "                <div class=\"caption-text row mx-0\" data-bind=\"html: $root.columns()[0].caption\"></div>\n" +
                    "                <div class=\"value-text row mx-0\"  data-bind=\"html: $data.PreliminaryExamStatus\"></div>\n" +
                    "            </div>\n" +
                    "            <div class=\"col-auto px-0\">\n" +
                    "                 <!-- ko if: $root.actions().length -->\n" +
                    "                 <!-- ko ifnot: _isLocked -->\n" +
                    "                 <div class=\"actions\" data-bind=\"foreach: $root.actions\">\n" +
                    "                     <!-- ko ifnot: $data.templateId -->\n" +
                    "                     <!-- ko ifnot: $data.confirm -->\n" +
                    "                     <a data-bind=\"attr: attrs, click: $root._rowAction.bind($data, $parent)\"></a>\n" +
                    "                     <!-- /ko -->\n" +
                    "                     <!-- ko if: $data.confirm -->\n" +
                    "                     <!-- ko ifnot: $parent.DoNotShowDeleteAction -->\n" +
                    "                     <!-- ko ifnot: $parent.DisableDeleteAction -->\n" +
                    "                     <a data-bind=\"attr: attrs, click: $root._rowAction.bind($data, $parent)\"></a>\n" +
                    "                     <!-- /ko -->\n" +
                    "                     <!-- ko if: $parent.DisableDeleteAction -->\n" +
                    "                     <a data-bind=\"attr: attrs, click: $root._rowAction.bind($data, $parent)\" disabled></a>\n" +
                    "                     <!-- /ko -->\n" +
                    "                     <!-- /ko -->\n" +
                    "                     <!-- ko if: $parent.DoNotShowDeleteAction -->\n" +
                    "                     <a style=\"visibility: hidden\" data-bind=\"attr: attrs, click: $root._rowAction.bind($data, $parent)\"></a>\n" +
                    "                     <!-- /ko -->\n" +
                    "                     <!-- /ko -->\n" +
                    "                     <!-- /ko -->\n" +
                    "\n" +
                    "                     <!-- ko if: $data.templateId -->\n" +
                    "                     <!-- ko template: { name: templateId, data: $parent } -->\n" +
                    "                     <!-- /ko -->\n" +
                    "                     <!-- /ko -->\n" +
                    "                 </div>\n" +
                    "                 <!-- /ko -->\n" +
                    "\n" +
                    "                 <!-- ko if: _isLocked -->\n" +
                    "                 <div class=\"actions\" data-bind=\"template: { name: $root.rowLockedTemplate, data: $data}\"></div>\n" +
                    "                 <!-- /ko -->\n" +
                    "                 <!-- /ko -->\n" +
                    "            </div>\n" +
                    "        </div>\n" +
                    "   \n" +
                    "        <div class=\"row mx-0\">\n" +
                    "            <div class=\"caption-text row mx-0\" data-bind=\"html: $root.columns()[1].caption\"></div>\n" +
                    "            <div class=\"value-text large-value-text row mx-0\" data-bind=\"html: $data.MaterialFullName\"></div>\n" +
                    "        </div>\n" +
                    "\n" +
                    "        <div class=\"row mx-0\">\n" +
                    "            <div class=\"col px-0\">\n" +
                    "                <div class=\"caption-text row mx-0\" data-bind=\"html: $root.columns()[2].caption\"></div>\n" +
                    "                <div class=\"value-text row mx-0\" data-bind=\"html: $data.StartTime\"></div>\n" +
                    "            </div>\n" +
                    "            <div class=\"col px-0\">\n" +
                    "                <div class=\"caption-text row mx-0\" data-bind=\"html: $root.columns()[3].caption\"></div>\n" +
                    "                <div class=\"value-text row mx-0\" data-bind=\"html: $data.FinishTime\"></div>\n" +
                    "            </div>\n" +
                    "        </div>\n" +
                    "\n" +
                    "         <div class=\"row mx-0\">\n" +
                    "             <div class=\"col px-0\">\n" +
                    "                <div class=\"caption-text row mx-0\" data-bind=\"html: $root.columns()[4].caption\"></div>\n" +
                    "                <div class=\"value-text row mx-0\" data-bind=\"html: $data.TicketNumber\"></div>\n" +
                    "            </div>\n" +
                    "            <div class=\"col px-0\"> \n" +
                    "                <div class=\"caption-text row mx-0\" data-bind=\"html: $root.columns()[5].caption\"></div>\n" +
                    "                <div class=\"value-text row mx-0\" data-bind=\"html: $data.ExamAreas\"></div>\n" +
                    "            </div>\n" +
                    "        </div>\n" +
                    "\n" +
                    "        <div class=\"row mx-0\">\n" +
                    "            <div class=\"col px-0\">\n" +
                    "                <div class=\"caption-text row mx-0\" data-bind=\"html: $root.columns()[7].caption\"></div>\n" +
                    "                <div class=\"value-text row mx-0\" data-bind=\"html: $data.LastProtocolNumber\"></div>\n" +
                    "            </div>\n" +
                    "            <div class=\"col px-0\">\n" +
                    "                <div class=\"caption-text row mx-0\" data-bind=\"html: $root.columns()[6].caption\"></div>\n" +
                    "                <div class=\"value-text large-value-text row mx-0 result\" data-bind=\"html: $data.Status, css: { 'green': $data.IsPassed(), 'red': !$data.IsPassed() }\"></div>\n" +
                    "            </div>\n" +
                    "        </div>\n" +
                    "    </div>\n" +
                    " <!-- /ko -->\n" +
                    "\n" +
                    "    <div class=\"mobile-paging-buttons justify-content-between\"  data-bind=\"css: !paging.hasPrevious() && !paging.hasNext() ? 'd-none' : 'd-flex'\">\n" +
                    "        <button \n" +
                    "            class=\"m-0 btn calvanex-btn back-page\" \n" +
                    "            data-bind=\"click: paging.leftPage, css: { 'calvanex-btn-white': !paging.hasPrevious() }\">");
            
            #line 190 "..\..\Views\Shared\HistoryTableTemplates.ascx"
            // Label of the back button in the mobile paging bar. The bar gets d-none only when
            // paging has neither a previous nor a next page, and d-flex otherwise. The back button
            // gets calvanex-btn-white when there is no previous page.
            @__output.Write(Calvanex.I18N.Calvanex.Prepare.ShowPreviousChapter);
            
            #line default
            #line hidden
            // Closes the back button and opens the next button. The next button calls
            // paging.rightPage on click and gets calvanex-btn-white when paging.hasNext() is
            // false. Both buttons stay clickable; the white class only changes their look.
            @__output.Write("\n" +
                    "        </button>\n" +
                    "        <button \n" +
                    "            class=\"m-0 btn calvanex-btn next-page\" \n" +
                    "            data-bind=\"click: paging.rightPage, css: { 'calvanex-btn-white': !paging.hasNext() }\">");
            
            #line 195 "..\..\Views\Shared\HistoryTableTemplates.ascx"
            // Label of the next button. The preceding literal ends right after the opening tag's
            // closing bracket, so this text becomes the button's content rather than an attribute.
            @__output.Write(Calvanex.I18N.Calvanex.Prepare.ShowNextChapter);
            
            #line default
            #line hidden
            // Ends the mobile template and emits the grouping and standard paging templates.
            // tableGroupsTemplate walks groups. An entry with isNotification becomes one notice
            // row spanning a fixed 7 cells. Any other entry gets a header row from
            // groupHeaderTemplate, then its rows through tableBodyTemplate with the group as data,
            // so each group must itself expose rows. The group header's name cell spans
            // $root.columnsCount. Group actions receive the group as $parent. With checkboxes on,
            // one hidden input per selected id, all named $root.checkboxesName, lets a surrounding
            // form submit the selection.
            @__output.Write("\n" +
                    "        </button>\n" +
                    "    </div>\n" +
                    "</script>\n" +
                    "\n" +
                    "<script id=\"groupHeaderTemplate\" type=\"text/html\">\n" +
                    "    <td class=\"highlight\"></td>\n" +
                    "    <!-- // Отступ слева. -->\n" +
                    "    <!-- ko if: $root.groupActions().length -->\n" +
                    "    <td class=\"actions\" data-bind=\"foreach: $root.groupActions\">\n" +
                    "        <!-- ko ifnot: $data.templateId -->\n" +
                    "        <a data-bind=\"attr: attrs, click: $root._rowAction.bind($data, $parent)\"></a>\n" +
                    "        <!-- /ko -->\n" +
                    "\n" +
                    "        <!-- ko if: $data.templateId -->\n" +
                    "        <!-- ko template: { name: templateId, data: $parent } -->\n" +
                    "        <!-- /ko -->\n" +
                    "        <!-- /ko -->\n" +
                    "    </td>\n" +
                    "    <!-- /ko -->\n" +
                    "\n" +
                    "    <td data-bind=\"attr: { colSpan: $root.columnsCount }\">\n" +
                    "        <span class=\"monitoring-employee-name\" data-bind=\"text: name\"></span>\n" +
                    "    </td>\n" +
                    "</script>\n" +
                    "\n" +
                    "<script id=\"tableGroupsTemplate\" type=\"text/html\">\n" +
                    "    <!-- ko foreach: groups -->\n" +
                    "    <!-- ko if: $data.isNotification -->\n" +
                    "    <tr class=\"table-row-notification\">\n" +
                    "        <td colspan=\"7\" data-bind=\"text: displayName\"></td>\n" +
                    "    </tr>\n" +
                    "    <!-- /ko -->\n" +
                    "\n" +
                    "    <!-- ko ifnot: $data.isNotification -->\n" +
                    "    <tr class=\"odd grouping\" data-bind=\"template: 'groupHeaderTemplate'\"></tr>\n" +
                    "    <!-- ko template: { name: 'tableBodyTemplate', data: $data } -->\n" +
                    "    <!-- /ko -->\n" +
                    "    <!-- /ko -->\n" +
                    "    <!-- /ko -->\n" +
                    "</script>\n" +
                    "\n" +
                    "<script id=\"tablePagingTemplate\" type=\"text/html\">\n" +
                    "    <!-- ko if: checkboxes -->\n" +
                    "    <div class=\"selected-items-count\">\n" +
                    "        <span data-bind=\"text: $.i18n.t('chosen') + ':&nbsp;'\"></span>\n" +
                    "        <span data-bind=\"text: selectedItemsCount\"></span>\n" +
                    "    </div>\n" +
                    "\n" +
                    "    <!-- ko foreach: selectedIds -->\n" +
                    "    <input type=\"hidden\" data-bind=\"attr: { name: $root.checkboxesName, value: $data }\" />\n" +
                    "    <!-- /ko -->\n" +
                    "\n" +
                    "    <!-- /ko -->\n" +
                    "    <div class=\"pages\">\n" +
                    "        <a href=\"#\" class=\"icon icon-left\" data-bind=\"click: paging.leftPage\"></a>\n" +
                    "        <div class=\"links\">\n" +
                    "            <!-- ko foreach: paging.pages -->\n" +
                    "            <!-- ko if: isSeparator -->\n" +
                    "            <span class=\"separator\">...</span>\n" +
                    "            <!-- /ko -->\n" +
                    "\n" +
                    "            <!-- ko ifnot: isSeparator -->\n" +
                    "            <a href=\"#\" data-bind=\"text: number, attr: { 'class': selectedClass }, click: $root.paging.select\"></a>\n" +
                    "            <!-- /ko -->\n" +
                    "            <!-- /ko -->\n" +
                    "        </div>\n" +
                    "        <a href=\"#\" class=\"icon icon-right\" data-bind=\"click: paging.rightPage\"></a>\n" +
                    "    </div>\n" +
                    "    <div class=\"total\">\n" +
                    "        <span data-bind=\"text: $.i18n.t('onThePage') + ':'\"></span>\n" +
                    "        <select class=\"paging-size-select\"\n" +
                    "            data-bind=\"\n" +
                    "            optionsText: function(item) { return item === 99999 ? '");
            
            #line 270 "..\..\Views\Shared\HistoryTableTemplates.ascx"
            // Sits inside a JavaScript string in the optionsText function. The page-size option
            // equal to 99999 is labelled with the TableShowAll text, and every other size shows
            // its number. For example, options 10 and 99999 display as 10 and the TableShowAll
            // text. The literals around this write supply the single quotes, so the text must not
            // contain an unescaped single quote.
            @__output.Write(Calvanex.I18N.Calvanex.Shared.TableShowAll);
            
            #line default
            #line hidden
            // Emits the rest of the templates, ending with tableTemplate, which composes them. The
            // desktop table uses tableHeadTemplate and $root.tbodyTemplate under
            // $root.tbodyEngine, followed by the mobile list. Without alternativeView,
            // tablePagingTemplate follows. With it, tablePagingAlternativeTemplate sits beside the
            // buttons. Both paging templates call paging.reset after rendering. The alternative
            // size buttons skip 99999 and mark as active the size where paging.size() == $data, so
            // '10' matches 10. ShufflingMenuTurnOnOff swaps the droplist icon between opened and
            // closed classes and toggles the order area's hidden class, so successive calls show
            // and then hide it.
            @__output.Write("' : item },\n" +
                    "            options: paging.rowAmounts, \n" +
                    "            value: paging.size,\n" +
                    "            event: { change: paging.sizeChanged }\">\n" +
                    "        </select>\n" +
                    "    </div>\n" +
                    "    <div class=\"status\">\n" +
                    "        <span data-bind=\"text: $.i18n.t('results')\"></span>\n" +
                    "        <span data-bind=\"text: paging.rowsSpan\"></span><span data-bind=\"text: '&nbsp;' + $.i18n.t('from')\"></span>\n" +
                    "        <span data-bind=\"text: rowsCount\"></span>\n" +
                    "    </div>\n" +
                    "</script>\n" +
                    "\n" +
                    "<script id=\"tablePagingAlternativeTemplate\" type=\"text/html\">\n" +
                    "    <div class=\"nvigation-header\">\n" +
                    "        <div class=\"paging-offset\">\n" +
                    "            <div class=\"page-size-warapper\">\n" +
                    "                <ul class=\"pagination\">\n" +
                    "                    <p class=\"text\" data-bind=\"text: $.i18n.t('onThePageAlternative') + ':'\"></p>\n" +
                    "                    <!-- ko foreach: paging.rowAmounts -->\n" +
                    "                    <!-- ko ifnot: $data === 99999 -->\n" +
                    "                    <li class=\"page-size-item\" data-bind=\"css: { 'active': $parent.paging.size() == $data }\">\n" +
                    "                        <button class=\"page-link\" data-bind=\"click: $parent.paging.selectSize, text: $data\"></button>\n" +
                    "                    </li>\n" +
                    "                    <!-- /ko -->\n" +
                    "                    <!-- /ko -->\n" +
                    "                </ul>\n" +
                    "                <div class=\"text-from-to calvanex-text\">\n" +
                    "                    <span data-bind=\"text: $.i18n.t('resultsAlternative')\"></span>\n" +
                    "                    <span data-bind=\"text: paging.rowsSpanAlternative\"></span><span data-bind=\"text: '&nbsp;' + $.i18n.t('from')\"></span>\n" +
                    "                    <span data-bind=\"text: rowsCount\"></span>\n" +
                    "                </div>\n" +
                    "            </div>\n" +
                    "            <ul class=\"pagination\">\n" +
                    "                <li class=\"page-item\">\n" +
                    "                    <button data-bind=\"click: paging.leftPage, attr: {'class': paging.hasPrevious() + ' page-link nav-btn'}\">\n" +
                    "                        <div class=\"previous-icon previous-icon-text\" data-bind=\"text: $.i18n.t('previousButton')\"></div>\n" +
                    "                    </button>\n" +
                    "                </li>\n" +
                    "                <!-- ko foreach: paging.pages -->\n" +
                    "                <!-- ko if: isSeparator -->\n" +
                    "                <li class=\"dots-icon page-item\"></li>\n" +
                    "                <!-- /ko -->\n" +
                    "\n" +
                    "                <!-- ko ifnot: isSeparator -->\n" +
                    "                <li data-bind=\"attr: { 'class': selectedClass() + ' page-item' }\">\n" +
                    "                    <button class=\"page-link page-num\" data-bind=\"text: number, click: $root.paging.select\"></button>\n" +
                    "                </li>\n" +
                    "                <!-- /ko -->\n" +
                    "                <!-- /ko -->\n" +
                    "                <li class=\"page-item\">\n" +
                    "                    <button data-bind=\"click: paging.rightPage, attr: {'class': paging.hasNext() + ' page-link nav-btn'}\">\n" +
                    "                        <div class=\"next-icon next-icon-text\" data-bind=\"text: $.i18n.t('nextButton')\"></div>\n" +
                    "                    </button>\n" +
                    "                </li>\n" +
                    "            </ul>\n" +
                    "        </div>\n" +
                    "    </div>\n" +
                    "</script>\n" +
                    "\n" +
                    "<script id=\"tableButtonsTemplate\" type=\"text/html\">\n" +
                    "    <!-- ko if: adding -->\n" +
                    "    <button type=\"button\" data-bind=\"text: adding.text, click: adding.action, disable: adding.disabled\"></button>\n" +
                    "    <!-- /ko -->\n" +
                    "\n" +
                    "    <!-- ko foreach: tableActions -->\n" +
                    "    <button class=\"btn calvanex-btn\" style=\"width:130px; margin-left: 0px\" type=\"button\" data-bind=\"text: text, style: style, click: $root._tableAction.bind($data), disable: disabled\"></button>\n" +
                    "    <!-- /ko -->\n" +
                    "</script>\n" +
                    "\n" +
                    "<script id=\"tableSortingAlternativeTemplate\" type=\"text/html\">\n" +
                    "    <div class=\"sorted-by\">\n" +
                    "        <div class=\"form-title\" data-bind=\"text: $.i18n.t('sorting')\"></div>\n" +
                    "        <div class=\"dropdown navbar-nav me-auto nav-select-list\">\n" +
                    "            <button class=\"form-select-custom btn text\" type=\"button\" id=\"dropdownMenuButton\" data-bs-toggle=\"dropdown\" aria-expanded=\"false\" data-bind=\"text: $root.currentSortField\"></button>\n" +
                    "            <div class=\"dropdown-menu\" aria-labelledby=\"dropdownMenuButton\">\n" +
                    "                <!-- ko foreach: $data -->\n" +
                    "                <a class=\"dropdown-item text\" data-bind=\"text: value, click: $root._dropdownSort\"></a>\n" +
                    "                <!-- /ko -->\n" +
                    "            </div>\n" +
                    "        </div>\n" +
                    "    </div>\n" +
                    "</script>\n" +
                    "\n" +
                    "<script type=\"text/javascript\">\n" +
                    "    function ShufflingMenuTurnOnOff() {\n" +
                    "        var droplist = $('.shuffling-menu-droplist-icon');\n" +
                    "        var orderArea = $('.shuffling-menu-order-area');\n" +
                    "        var shufflingMenuArea = $('.shuffling-menu-area');\n" +
                    "\n" +
                    "        if (droplist.hasClass('shuffling-menu-closed')) {\n" +
                    "            droplist.removeClass('shuffling-menu-closed');\n" +
                    "            droplist.addClass('shuffling-menu-opened');\n" +
                    "            orderArea.removeClass('hidden');\n" +
                    "            shufflingMenuArea.addClass('open');\n" +
                    "        }\n" +
                    "        else {\n" +
                    "            droplist.removeClass('shuffling-menu-opened');\n" +
                    "            droplist.addClass('shuffling-menu-closed');\n" +
                    "            orderArea.addClass('hidden');\n" +
                    "            shufflingMenuArea.removeClass('open');\n" +
                    "        }\n" +
                    "    }\n" +
                    "</script>\n" +
                    "\n" +
                    "<script id=\"tableResetResultsTemplate\" type=\"text/html\">\n" +
                    "    <div id=\"resetButton\" class=\"reset-all-div\">\n" +
                    "        <table>\n" +
                    "            <tbody>\n" +
                    "                <tr>\n" +
                    "                    <td class=\"border-0\">\n" +
                    "                        <div class=\"bi-refresh\"></div>\n" +
                    "                    </td>\n" +
                    "                    <td class=\"calvanex-btn-text border-0 align-middle\" data-bind=\"text: $.i18n.t('resetResults')\">\n" +
                    "                    </td>\n" +
                    "                </tr>\n" +
                    "            </tbody>\n" +
                    "        </table>\n" +
                    "    </div>\n" +
                    "</script>\n" +
                    "\n" +
                    "<script id=\"tableMenuShuffling\" type=\"text/html\" >\n" +
                    "    <div class=\"shuffling-menu-area row\">\n" +
                    "        <div class=\"shuffling-menu-head\" data-bind=\"click: $root._shuffle\">\n" +
                    "            <div class=\"shuffling-menu-icon\"></div>\n" +
                    "            <span class=\"shuffling-menu-text\" data-bind=\"text: $.i18n.t('Shuffle')\"></span>\n" +
                    "        </div>\n" +
                    "        <div class=\"shuffling-menu-droplist-icon shuffling-menu-opened\" data-bind=\"click:ShufflingMenuTurnOnOff()\"></div>\n" +
                    "    </div>\n" +
                    "    <div class=\"shuffling-menu-order-area row hidden\" data-bind=\"click: $root._order\">\n" +
                    "        <div class=\"shuffling-menu-order-icon\"></div>\n" +
                    "        <span class=\"shuffling-menu-order-text\" data-bind=\"text: $.i18n.t('Order')\"></span>\n" +
                    "    </div>\n" +
                    "</script>\n" +
                    "\n" +
                    "\n" +
                    "<script id=\"tableTemplate\" type=\"text/html\">\n" +
                    "\n" +
                    "    <div class=\"history-body body\">\n" +
                    "        <table cellpadding=\"0\" cellspacing=\"0\">\n" +
                    "            <thead data-bind=\"template: { name: 'tableHeadTemplate', data: $data }\"></thead>            \n" +
                    "            <tbody data-bind=\"template: { name: $root.tbodyTemplate, data: $data, templateEngine: $root.tbodyEngine }\"></tbody>\n" +
                    "        </table>\n" +
                    "    </div>\n" +
                    "\n" +
                    "    <div class=\"history-body-m body\">\n" +
                    "        <div data-bind=\"template: { name: 'tableMobileTemplate', data: $data }\"></div>\n" +
                    "    </div>\n" +
                    "\n" +
                    "    <!-- ko if: paging -->\n" +
                    "    <!-- ko ifnot: alternativeView -->\n" +
                    "    <div class=\"paging\" data-bind=\"template: { name: 'tablePagingTemplate', data: $data, afterRender: paging.reset }\"></div>\n" +
                    "    <!-- /ko -->\n" +
                    "    <!-- /ko -->\n" +
                    "\n" +
                    "    <!-- ko if: (paging && alternativeView) || buttons -->\n" +
                    "    <div class=\"bottom-controls min-row-size\">\n" +
                    "        <!-- ko if: buttons -->\n" +
                    "        <div class=\"buttons\" data-bind=\"template: { name: 'tableButtonsTemplate', data: $data }\"></div>\n" +
                    "        <!-- /ko -->\n" +
                    "        <!-- ko if: paging && alternativeView -->\n" +
                    "        <div class=\"paging paging-right\" data-bind=\"template: { name: 'tablePagingAlternativeTemplate', data: $data, afterRender: paging.reset }\"></div>\n" +
                    "        <!-- /ko -->\n" +
                    "    </div>\n" +
                    "    <!-- /ko -->\n" +
                    "\n" +
                    "</script>\n");
        }
        
        /// <summary>
        ///__BuildControlTree 
        ///</summary>
        private void @__BuildControlTree(global::Calvanex.Views.Shared.HistoryTableTemplatesUserControl @__ctrl) {
            // Registers __RenderTree as the render delegate. When the control renders, ASP.NET
            // calls this method with the output writer instead of rendering the child collection.
            // No child controls are added here, so the template markup is the control's entire
            // output.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderTree));
        }
        
        /// <summary>
        ///FrameworkInitialize 
        ///</summary>
        protected override void FrameworkInitialize() {
            // Runs the base initialization first. The two steps below then attach the string
            // resource and the render delegate to a control whose base setup is already complete.
            base.FrameworkInitialize();
            // Hands the page framework the static __stringResource with offset 0. The pointer is
            // the same object for every instance, because the field is static.
            base.SetStringResourcePointer(global::Calvanex.Views.Shared.HistoryTableTemplatesUserControl.@__stringResource, 0);
            // Runs last, binding the render delegate to this instance. Without this call,
            // rendering would fall back to the default path, which renders child controls, and
            // none are added, so none of the templates would be written.
            this.@__BuildControlTree(this);
        }
    }
}
