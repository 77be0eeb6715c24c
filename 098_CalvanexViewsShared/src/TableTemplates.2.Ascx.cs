/*
 * Emits a fixed set of Knockout templates as script elements of type text/html, which the browser
 * does not execute and Knockout's template binding finds by ID. FrameworkInitialize installs
 * __RenderTree as the render delegate, so the control's whole output is that one write sequence,
 * and the only server-side values in it are two I18N.Shared strings. The templates build on each
 * other: tableTemplate pulls in the head template, a body template named by $root.tbodyTemplate,
 * and the paging and button templates, while tableGroupsTemplate applies tableBodyTemplate once
 * per group.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Mvc;
using System.Web.UI.HtmlControls;

namespace Calvanex.Views.Shared
{
    /// <summary>
    /// Adds no child controls and reads no model data, so every instance renders the same markup
    /// apart from the localized strings.
    /// </summary>
    public class TableTemplatesUserControl : ViewUserControl
    {
        /// <summary>
        /// These fields are static and shared by all instances of the control.
        /// </summary>
        private static bool __initialized;
        private static object __stringResource;
        private static int __autoHandlers;

        /// <summary>
        /// Sets the app-relative path that identifies this control's markup file.
        /// </summary>
        public TableTemplatesUserControl()
        {
            AppRelativeVirtualPath = "~/Views/Shared/TableTemplates.ascx";
            if ((__initialized == false))
            {
                __initialized = true;
            }
        }
        
        /// <summary>
        /// Backed by a static field, so a value set through one instance is seen by every instance;
        /// the Obsolete mark makes callers get a compiler warning.
        /// </summary>
        [Obsolete]
        protected override int AutoHandlers
        {
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1816:CallGCSuppressFinalizeCorrectly", Justification="Required for ASP.NET")]
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Machine generated code")]
            get
            {
                return __autoHandlers;
            }
            set
            {
                __autoHandlers = value;
            }
        }
        
        /// <summary>
        /// Both helpers read from Context, so they can only be used while a request is in progress.
        /// </summary>
        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return ((System.Web.HttpApplication)(Context.ApplicationInstance));
            }
        }
        
        protected global::System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((global::System.Web.Profile.DefaultProfile)(Context.Profile));
            }
        }
        
        /// <summary>
        /// Called through the render delegate with this control as parameterContainer. It never
        /// reads parameterContainer and writes the same text every time, apart from the two I18N
        /// strings.
        /// </summary>
        private void __RenderTree(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer)
        {
            // In tableHeadTemplate, the leading action column exists only when $root.actions() is
            // non-empty. With headerActions set, each action renders its own template with data {
            // _header: true }, so that template can tell a header cell from a row cell; otherwise
            // an empty cell is written. A sort link loses its underline and pointer cursor only
            // when a column's enableSorting is the string 'false', and its click still calls
            // $root._sort.
            __output.Write("<script id=\"tableHeadTemplate\" type=\"text/html\">\n" +
                    "\t<tr>\n" +
                    "\t\t<!-- ko if: actions().length -->\n" +
                    "\t\t\t<!-- ko if: $root.headerActions -->\n" +
                    "\t\t\t\t<th class=\"min-size\" data-bind=\"foreach: $root.actions\">\n" +
                    "\t\t\t\t\t<!-- ko ifnot: $data.templateId -->&nbsp;<!-- /ko -->\n" +
                    "\t\n" +
                    "\t\t\t\t\t<!-- ko if: $data.templateId -->\n" +
                    "\t\t\t\t\t<!-- ko template: { name: templateId, data: { _header:true }, templateEngine: $root.tbodyEngine } --> <!-- /ko -->\n" +
                    "\t\t\t\t\t<!-- /ko -->\n" +
                    "\t\t\t\t</th>\n" +
                    "\t\t\t<!-- /ko -->\n" +
                    "\t\n" +
                    "\t\t\t<!-- ko ifnot: $root.headerActions -->\n" +
                    "\t\t\t\t<th class=\"min-size\">&nbsp;</th>\n" +
                    "\t\t\t<!-- /ko -->\n" +
                    "\t\t<!-- /ko -->\n" +
                    "\t\n" +
                    "\t\t<!-- ko if: $root.checkboxes -->\n" +
                    "\t\t\t<th class=\"min-size checkbox\"><input type=\"checkbox\" data-bind=\"checked: allChecked\" /></th>\n" +
                    "\t\t<!-- /ko  -->\n" +
                    "\t\n" +
                    "\t\t<!-- ko foreach: columns -->\n" +
                    "\t\t<th data-bind=\"style: style\">\n" +
                    "\t\t\t<a data-bind=\"text: caption, attr: _attrs, click: $root._sort, style: { textDecoration: typeof enableSorting != 'undefined' && enableSorting === 'false' ? 'none' : '', cursor: typeof enableSorting != 'undefined' && enableSorting === 'false' ? 'default' : 'pointer' }\"></a>\n" +
                    "\t\n" +
                    "\t\t\t<!-- ko if: $root.sorting -->\n" +
                    "\t\t\t<span data-bind=\"attr: { 'class': sortClass }\"></span>\n" +
                    "\t\t\t<!-- /ko -->\n" +
                    "\t\t</th>\n" +
                    "\t\t<!-- /ko -->\n" +
                    "\t</tr>\t\n" +
                    "</script>\n" +
                    "\n" +
                    "<script id=\"tableBodyTemplate\" type=\"text/html\">\n" +
                    "\t<!-- ko foreach: rows -->\n" +
                    "\t<tr data-bind=\"attr: { 'class': _className }\">\n" +
                    "\t\t<!-- ko if: $root.actions().length -->\n" +
                    "\n" +
                    "\t\t\t<!-- ko ifnot: _isLocked -->\n" +
                    "\t\t\t<td class=\"actions\" data-bind=\"foreach: $root.actions\">\n" +
                    "\t\t\t\t<!-- ko ifnot: !$parent._isAllowEdit() && ($data.actionType === 'edit') -->\n" +
                    "\t\t\t\t\t<!-- ko ifnot: $data.templateId -->\n" +
                    "\t\t\t\t\t<a data-bind=\"attr: attrs, click: $root._rowAction.bind($data, $parent)\"></a>\n" +
                    "\t\t\t\t\t<!-- /ko -->\n" +
                    "\t\n" +
                    "\t\t\t\t\t<!-- ko if: $data.templateId -->\n" +
                    "\t\t\t\t\t<!-- ko template: { name: templateId, data: $parent } --> <!-- /ko -->\n" +
                    "\t\t\t\t\t<!-- /ko -->\n" +
                    "\t\t\t\t<!-- /ko -->\n" +
                    "\t\t\t</td>\n" +
                    "\t\t\t<!-- /ko -->\n" +
                    "\t\n" +
                    "\t\t\t<!-- ko if: _isLocked -->\n" +
                    "\t\t\t<td class=\"actions\">\n" +
                    "\t\t\t\t<!-- ko foreach: $root.actions -->\n" +
                    "\t\t\t\t\t<!-- ko if: $parent._isAllowEdit() && ($data.actionType === 'edit') -->\n" +
                    "\t\t\t\t\t\t<!-- ko ifnot: $data.templateId -->\n" +
                    "\t\t\t\t\t\t<a data-bind=\"attr: attrs, click: $root._rowAction.bind($data, $parent)\"></a>\n" +
                    "\t\t\t\t\t\t<!-- /ko -->\n" +
                    "\t\n" +
                    "\t\t\t\t\t\t<!-- ko if: $data.templateId -->\n" +
                    "\t\t\t\t\t\t<!-- ko template: { name: templateId, data: $parent } --> <!-- /ko -->\n" +
                    "\t\t\t\t\t\t<!-- /ko -->\n" +
                    "\t\t\t\t\t<!-- /ko -->\n" +
                    "\t\t\t\t<!-- /ko -->\n" +
                    "\t\t\t\t<a class=\"icon icon-lock-small-active action\" title=\"");
            // In tableBodyTemplate, an unlocked row shows every action except edit when
            // _isAllowEdit() is false. A locked row shows only edit actions, and only when editing
            // is allowed, followed by a lock icon whose title is this Locked text.
            __output.Write(I18N.Shared.Locked);
            // Row checkboxes submit under $root.checkboxesName with row[$root.rowId] as their
            // value. A column with a templateId renders that template with the row as data;
            // otherwise the html binding inserts row[name] as markup, not text.
            // tableGroupsTemplate writes one header row per group spanning $root.columnsCount
            // cells and then applies tableBodyTemplate to the group, so each group must carry its
            // own rows. The paging links show separators as "..." and every other entry as a
            // numbered link bound to paging.select.
            __output.Write("\"></a>\n" +
                    "\t\t\t</td>\n" +
                    "\t\t\t<!-- /ko -->\n" +
                    "\t\t<!-- /ko -->\n" +
                    "\t\n" +
                    "\t\t<!-- ko if: $root.checkboxes -->\n" +
                    "\t\t\t<td class=\"checkbox\">\n" +
                    "\t\t\t\t<input type=\"checkbox\" data-bind=\"\n" +
                    "\t\t\t\t\tattr: { name: $root.checkboxesName, value: $data[$root.rowId] }, \t\t\t\t\t\n" +
                    "\t\t\t\t\tchecked: _checked\" />\n" +
                    "\t\t\t</td>\n" +
                    "\t\t<!-- /ko  -->\n" +
                    "\t\n" +
                    "\t\t<!-- ko foreach: $root.columns -->\n" +
                    "\t\t\t<!-- ko if: $data.templateId -->\n" +
                    "\t\t\t\t<td data-bind=\"template: { name: templateId, data: $parent}\"></td>\n" +
                    "\t\t\t<!-- /ko -->\n" +
                    "\t\n" +
                    "\t\t\t<!-- ko ifnot: $data.templateId -->\t\t\t\t\t\n" +
                    "\t\t\t\t<td data-bind=\"html: $parent[$data.name]\"></td>\n" +
                    "\t\t\t<!-- /ko -->\n" +
                    "\t\t<!-- /ko -->\n" +
                    "\t</tr>\n" +
                    "\t<!-- /ko -->\t\n" +
                    "</script>\t\n" +
                    "\n" +
                    "<script id=\"tableGroupsTemplate\" type=\"text/html\">\t\t\n" +
                    "\t<!-- ko foreach: groups -->\n" +
                    "\t\t<tr class=\"odd\">\n" +
                    "\t\t\t<td class=\"grouping\" data-bind=\"attr: { colSpan: $root.columnsCount }, text: name\"></td>\t\t\n" +
                    "\t\t</tr>\n" +
                    "\t\t<!-- ko template: { name: 'tableBodyTemplate', data: $data } -->\t\n" +
                    "\t\t<!-- /ko -->\t\n" +
                    "\t<!-- /ko -->\n" +
                    "</script>\t\t\n" +
                    "\n" +
                    "<script id=\"tablePagingTemplate\" type=\"text/html\">\t\n" +
                    "\t<div class=\"pages\">\n" +
                    "\t\t<a href=\"#\" class=\"icon icon-left\" data-bind=\"click: paging.leftPage\"></a>\n" +
                    "\t\t<div class=\"links\">\n" +
                    "\t\t\t<!-- ko foreach: paging.pages -->\t\t\t\t\n" +
                    "\t\t\t\t<!-- ko if: isSeparator -->\n" +
                    "\t\t\t\t<span class=\"separator\">...</span>\n" +
                    "\t\t\t\t<!-- /ko -->\n" +
                    "\t\n" +
                    "\t\t\t\t<!-- ko ifnot: isSeparator -->\n" +
                    "\t\t\t\t<a href=\"#\" data-bind=\"text: number, attr: { 'class': selectedClass }, click: $root.paging.select\"></a>\n" +
                    "\t\t\t\t<!-- /ko -->\t\n" +
                    "\t\t\t<!-- /ko -->\n" +
                    "\t\t</div>\n" +
                    "\t\t<a href=\"#\" class=\"icon icon-right\" data-bind=\"click: paging.rightPage\"></a>\t\n" +
                    "\t</div>\n" +
                    "\t<div class=\"total\">\n" +
                    "\t\t<span>на странице:</span>\n" +
                    "\t\t<select data-bind=\"\n" +
                    "\t\t\toptionsText: function(item) { return item === 99999 ? '");
            // An option equal to 99999 is labelled with the TableShowAll text and any other option
            // shows its own value, so rowAmounts of [10, 50, 99999] give "10", "50" and the
            // TableShowAll text. The text lands inside a single-quoted JavaScript string within
            // the binding.
            __output.Write(I18N.Shared.TableShowAll);
            // The status line shows paging.rowsSpan next to rowsCount. The button template shows
            // the adding button only when adding is set, then one button per tableActions entry,
            // each calling $root._tableAction. In tableTemplate, the paging block appears only
            // when paging is truthy and calls paging.reset after each render, and the buttons
            // block appears only when buttons is truthy.
            __output.Write("' : item },\n" +
                    "\t\t\toptions: paging.rowAmounts, \n" +
                    "\t\t\tvalue: paging.size\">\t\t\t\t\n" +
                    "\t\t</select>\n" +
                    "\t</div>\n" +
                    "\t<div class=\"status\">\n" +
                    "\t\t<span>результаты</span>\n" +
                    "\t\t<span data-bind=\"text: paging.rowsSpan\"></span><span>&nbsp;из</span>\n" +
                    "\t\t<span data-bind=\"text: rowsCount\"></span>\n" +
                    "\t</div>\t\n" +
                    "</script>\t\n" +
                    "\n" +
                    "<script id=\"tableButtonsTemplate\" type=\"text/html\">\t\t\n" +
                    "\t<!-- ko if: adding -->\n" +
                    "\t<button type=\"button\" data-bind=\"text: adding.text, click: adding.action\"></button>\t\t\t\n" +
                    "\t<!-- /ko -->\n" +
                    "\t\t\n" +
                    "\t<!-- ko foreach: tableActions -->\n" +
                    "\t<button type=\"button\" data-bind=\"text: text, style: style, click: $root._tableAction.bind($data)\"></button>\t\t\t\n" +
                    "\t<!-- /ko -->\t\n" +
                    "</script>\t\n" +
                    "\n" +
                    "<script id=\"tableTemplate\" type=\"text/html\">\n" +
                    "\t<div class=\"body\">\n" +
                    "\t\t<table cellpadding=\"0\" cellspacing=\"0\">\n" +
                    "\t\t\t<thead data-bind=\"template: { name: 'tableHeadTemplate', data: $data }\"></thead>\n" +
                    "\t\t\t<tbody data-bind=\"template: { name: $root.tbodyTemplate, data: $data, templateEngine: $root.tbodyEngine }\"></tbody>\n" +
                    "\t\t</table>\n" +
                    "\t</div>\n" +
                    "\t\n" +
                    "\t<!-- ko if: paging -->\n" +
                    "\t<div class=\"paging\" data-bind=\"template: { name: 'tablePagingTemplate', data: $data, afterRender: paging.reset }\"></div>\n" +
                    "\t<!-- /ko -->\n" +
                    "\t\n" +
                    "\t<!-- ko if: buttons -->\n" +
                    "\t<div class=\"buttons\" data-bind=\"template: { name: 'tableButtonsTemplate', data: $data }\"></div>\n" +
                    "\t<!-- /ko -->\n" +
                    "\t\n" +
                    "</script>\t\n" +
                    "\n");
        }
        
        /// <summary>
        /// Only sets the render delegate; with no child controls, all output comes from
        /// __RenderTree.
        /// </summary>
        private void __BuildControlTree(TableTemplatesUserControl __ctrl)
        {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderTree));
        }
        
        /// <summary>
        /// The tree is built right after base initialization, so the delegate is already in place
        /// when the control renders.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(TableTemplatesUserControl.__stringResource, 0);
            this.__BuildControlTree(this);
        }
        

        #region Static initializer

        /// <summary>
        /// Empty, so the static fields keep their default values until code sets them.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Machine generated code")]
        static TableTemplatesUserControl()
        {
        }

        #endregion
    }
}
