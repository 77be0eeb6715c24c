/*
 * Provides the table body and group templates again in doT syntax, as one literal string. Each
 * loop creates a child context for each group, row, action or templated column. It writes that
 * context's $$contextId and a binding expression into data-dot-context and data-dot-bind on
 * elements marked -has-dot-binding. Nested templates are rendered through the matching context's
 * renderTemplate. FrameworkInitialize adds the string as the control's only child, and that
 * literal is what renders.
 */
#pragma warning disable 1591

namespace Calvanex.Views.Shared
{
    
    public class TableTemplates_doTUserControl : System.Web.Mvc.ViewUserControl
    {
        public TableTemplates_doTUserControl()
        {
            AppRelativeVirtualPath = "~/Views/Shared/TableTemplates_doT.ascx";
        }
        protected new virtual System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return ((System.Web.HttpApplication)(Context.ApplicationInstance));
            }
        }
        protected virtual System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((System.Web.Profile.DefaultProfile)(Context.Profile));
            }
        }
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            // The markup holds no per-request values, so one literal child is enough and no render
            // delegate is needed, unlike the Knockout templates.
            BuildControlTree();
        }
        private void BuildControlTree()
        {
            // Adding through IParserAccessor appends the literal the same way parsed markup is
            // added to a control.
            System.Web.UI.IParserAccessor parser = this;
            // Unlike the Knockout body, cells are built once as HTML strings, and there is no
            // radio mode and no confirm or delete-action handling. Group names pass through the
            // encoding {{! }} form, while plain column values go in unencoded through {{= }}.
            // row[col.name]() calls the field, so each plain column field must be a function.
            parser.AddParsedSubObject(new System.Web.UI.LiteralControl("<script id=\"tableGroupsTemplate_doTEngine\" type=\"text/html\">\t\t\n\t{{~ it.$data.groups() :group:gi }}\n\t\t{{ var groupContext = it.createChildContext(group); }}\n\t\t<tr class=\"odd\">\n\t\t\t<td class=\"grouping -has-dot-binding\" data-dot-context=\"{{= groupContext.$$contextId }}\" data-dot-bind=\"attr: { colSpan: $root.columnsCount }\">{{! ko.utils.unwrapObservable(group.name) }}</td>\t\t\n\t\t</tr>\n\t\n\t\t{{= groupContext.renderTemplate('tableBodyTemplate_doTEngine', group) }}\t\n\t{{~}}\n</script>\n\n<script id=\"tableBodyTemplate_doTEngine\" type=\"text/html\">\n\t{{~ it.$data.rows() :row:ri }}\t\t\n\t\t{{ var rowContext = it.createChildContext(row); }}\n\t\t<tr class=\"-has-dot-binding\" data-dot-context=\"{{= rowContext.$$contextId }}\" data-dot-bind=\"click: $root._rowHighlight.bind($data), attr: { 'class': _className }\">\n            {{? it.$root.rowHighlighting }}\n                <td class=\"highlight\"></td>\n            {{?}}\n\t\t\t{{? it.$root.actions().length }}\t\t\t\n\t\t\t\t{{? !row._isLocked() }}\t\t\t\n\t\t\t\t<td class=\"actions\">\t\t\t\t\n\t\t\t\t\t{{~ it.$root.actions() :action:ai }}\n\t\t\t\t\t\t{{ var actionContext = rowContext.createChildContext(action); }}\n\t\t\t\t\t\t{{? !action.templateId }}\t\t\t\t\n\t\t\t\t\t\t\t<a class=\"-has-dot-binding\" data-dot-context=\"{{= actionContext.$$contextId }}\" data-dot-bind=\"attr: attrs, click: $root._rowAction.bind($data, $parent)\"></a>\n\t\t\t\t\t\t{{??}}\t\t\n\t\t\t\t\t\t\t{{= actionContext.renderTemplate(action.templateId, row) }}\t\t\t\t\t\t\t\t\t\t\n\t\t\t\t\t\t{{?}}\n\t\t\t\t\t{{~}}\n\t\t\t\t</td>\n\t\t\t\t{{??}}\n\t\t\t\t<td class=\"actions\">\n\t\t\t\t\t{{= rowContext.renderTemplate(it.$root.rowLockedTemplate, row) }}\n\t\t\t\t</td>\n\t\t\t\t{{?}}\n\t\t\t{{?}}\n\t\n\t\t\t{{? it.$root.checkboxes }}\n\t\t\t\t<td class=\"checkbox\">\n\t\t\t\t\t<input class=\"-has-dot-binding\" data-dot-context=\"{{= rowContext.$$contextId }}\" type=\"checkbox\" data-dot-bind=\"checked: _checked, enable: !_isLocked()\" />\n\t\t\t\t</td>\n\t\t\t{{?}}\n\t\t\n\t\t{{~ it.$root.columns() :col:ci }}\t\t\t\n\t\t\t{{? col.templateId }}\n\t\t\t\t{{ var colContext = rowContext.createChildContext(col); }}\n\t\t\t\t<td>{{= colContext.renderTemplate(col.templateId, row) }}</td>\t\t\t\t\n\t\t\t{{??}}\t\t\t\t\t\n\t\t\t\t<td>{{= row[col.name]() }}</td>\n\t\t\t{{?}}\n\t\t{{~}}\n\t</tr>\n\t{{~}}\t\n</script>\t"));
        }
    }
}
#pragma warning restore 1591
