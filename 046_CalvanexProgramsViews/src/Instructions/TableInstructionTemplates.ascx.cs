/*
 * Emits a Knockout template, tableInstructionBodyTemplate, that draws one table row for each item
 * in the bound rows array. A row may get an actions cell, a checkbox cell and one cell for each
 * configured column. Rows flagged _isLocked show a narrower set of actions plus a lock icon.
 */
namespace Calvanex.Programs.Views.Instructions
{
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
	using System.Web.Mvc;

	using Calvanex.Programs.I18N;

	/// <summary>
	/// Not bound to a model; all of its output is static markup except the localized lock tooltip.
	/// </summary>
	public class TableInstructionTemplatesUserControl : ViewUserControl
	{
        protected override void Render(HtmlTextWriter output)
        {
            // type="text/html" keeps the browser from running the script body, so Knockout can
            // read it as a template. Unlocked rows show every action except edit, download and
            // upload when _isAllowEdit() is false. Locked rows show only those three actions, and
            // only when editing is allowed. A column with a templateId renders that template; any
            // other column inserts the row's field of the same name as HTML.
            output.Write("<script id=\"tableInstructionBodyTemplate\" type=\"text/html\">\n\t<!-- ko foreach: rows -->\n\t<tr data-bind=\"attr: { 'class': _className }\">\n\t\t<!-- ko if: $root.actions().length -->\n\n\t\t\t<!-- ko ifnot: _isLocked -->\n\t\t\t<td class=\"actions\" data-bind=\"foreach: $root.actions\">\n\t\t\t\t<!-- ko ifnot: !$parent._isAllowEdit() && ($data.actionType === 'edit' || $data.templateId === 'download-action' || $data.templateId === 'upload-action') -->\n\t\t\t\t\t<!-- ko ifnot: $data.templateId -->\n\t\t\t\t\t<a data-bind=\"attr: attrs, click: $root._rowAction.bind($data, $parent)\"></a>\n\t\t\t\t\t<!-- /ko -->\n\t\n\t\t\t\t\t<!-- ko if: $data.templateId -->\n\t\t\t\t\t<!-- ko template: { name: templateId, data: $parent } --> <!-- /ko -->\n\t\t\t\t\t<!-- /ko -->\n\t\t\t\t<!-- /ko -->\n\t\t\t</td>\n\t\t\t<!-- /ko -->\n\t\n\t\t\t<!-- ko if: _isLocked -->\n\t\t\t<td class=\"actions\">\n\t\t\t\t<!-- ko foreach: $root.actions -->\n\t\t\t\t\t<!-- ko if: $parent._isAllowEdit() && ($data.actionType === 'edit' || $data.templateId === 'download-action' || $data.templateId === 'upload-action') -->\n\t\t\t\t\t\t<!-- ko ifnot: $data.templateId -->\n\t\t\t\t\t\t<a data-bind=\"attr: attrs, click: $root._rowAction.bind($data, $parent)\"></a>\n\t\t\t\t\t\t<!-- /ko -->\n\t\n\t\t\t\t\t\t<!-- ko if: $data.templateId -->\n\t\t\t\t\t\t<!-- ko template: { name: templateId, data: $parent } --> <!-- /ko -->\n\t\t\t\t\t\t<!-- /ko -->\n\t\t\t\t\t<!-- /ko -->\n\t\t\t\t<!-- /ko -->\n\t\t\t\t<a class=\"icon icon-lock-small-active action\" title=\"");
            // The Locked text from MaterialSettings becomes the lock icon's tooltip.
            output.Write(MaterialSettings.Locked);
            output.Write("\"></a>\n\t\t\t</td>\n\t\t\t<!-- /ko -->\n\t\t<!-- /ko -->\n\t\n\t\t<!-- ko if: $root.checkboxes -->\n\t\t\t<td class=\"checkbox\">\n\t\t\t\t<input type=\"checkbox\" data-bind=\"\n\t\t\t\t\tattr: { name: $root.checkboxesName, value: $data[$root.rowId] },\n\t\t\t\t\tchecked: _checked\" />\n\t\t\t</td>\n\t\t<!-- /ko  -->\n\t\n\t\t<!-- ko foreach: $root.columns -->\n\t\t\t<!-- ko if: $data.templateId -->\n\t\t\t\t<td data-bind=\"template: { name: templateId, data: $parent}\"></td>\n\t\t\t<!-- /ko -->\n\t\n\t\t\t<!-- ko ifnot: $data.templateId -->\n\t\t\t\t<td data-bind=\"html: $parent[$data.name]\"></td>\n\t\t\t<!-- /ko -->\n\t\t<!-- /ko -->\n\t</tr>\n\t<!-- /ko -->\t\n</script>\t\n\n");
        }
	}
}
