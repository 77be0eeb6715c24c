/*
 * Renders the client-side table templates as two script blocks of type text/html in doT syntax,
 * which are markup for later rendering rather than script to run. The group template loops over
 * groups, writes a header row for each, and then calls the body template for that group's rows.
 * The body template writes one table row per data row: an actions cell (or a lock icon for locked
 * rows), an optional checkbox cell, then one cell per column. FrameworkInitialize registers
 * __RenderTree as the render delegate, so rendering the control writes this markup.
 */
namespace Calvanex.Views.Shared {
    using System;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.Profile;
    
    
    /// <summary>
    ///TableTemplates_doTUserControl 
    ///</summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class TableTemplates_doTUserControl : System.Web.Mvc.ViewUserControl {
        
        /// <summary>
        /// Static, so every instance shares it; the first constructor call sets it and later calls
        /// leave it true.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Static and handed to SetStringResourcePointer with offset 0 during FrameworkInitialize.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Static backing store for AutoHandlers, so a value set through one instance is seen by
        /// all instances.
        /// </summary>
        private static int __autoHandlers;

        public TableTemplates_doTUserControl() {
            this.AppRelativeVirtualPath = "~/Views/Shared/TableTemplates_doT.ascx";
            if ((@__initialized == false)) {
                @__initialized = true;
            }
        }
        
        [Obsolete()]
        protected override int AutoHandlers {
            get {
                return __autoHandlers;
            }
            set {
                __autoHandlers = value;
            }
        }
        
        /// <summary>
        /// Reads through Context, so it is only usable while a request is being handled.
        /// </summary>
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        /// The cast throws InvalidCastException if Context.Profile is not a DefaultProfile.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// parameterContainer is not used. In the doT markup, {{~ list :item:index}} loops, {{?}}
        /// and {{??}} are if and else, {{=}} inserts a value and {{!}} inserts it encoded.
        /// </summary>
        private void @__RenderTree(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
            @__output.Write("<script id=\"tableGroupsTemplate_doTEngine\" type=\"text/html\">\t\t\n\t{{~ it.$data.groups(" +
                    ") :group:gi }}\n\t\t{{ var groupContext = it.createChildContext(group); }}\n\t\t<" +
                    "tr class=\"odd\">\n\t\t\t<td class=\"grouping -has-dot-binding\" data-dot-context=\"{{" +
                    "= groupContext.$$contextId }}\" data-dot-bind=\"attr: { colSpan: $root.columnsCoun" +
                    "t }\">{{! group.name() }}</td>\t\t\n\t\t</tr>\n\t\n\t\t{{= groupContext.renderTemplat" +
                    "e(\'tableBodyTemplate_doTEngine\', group) }}\t\n\t{{~}}\n</script>\n\n<script id=" +
                    "\"tableBodyTemplate_doTEngine\" type=\"text/html\">\n\t{{~ it.$data.rows() :row:ri }}" +
                    "\t\t\n\t\t{{ var rowContext = it.createChildContext(row); }}\n\t\t<tr class=\"{{" +
                    "= row._className() }}\">\n\t\t\t{{? it.$root.actions().length }}\t\t\t\n\t\t\t\t{{? !" +
                    "row._isLocked() }}\t\t\t\n\t\t\t\t<td class=\"actions\">\t\t\t\t\n\t\t\t\t\t{{~ it.$root." +
                    "actions() :action:ai }}\n\t\t\t\t\t\t{{ var actionContext = rowContext.createChildCo" +
                    "ntext(action); }}\n\t\t\t\t\t\t{{? !action.templateId }}\t\t\t\t\n\t\t\t\t\t\t\t<a class=" +
                    "\"-has-dot-binding\" data-dot-context=\"{{= actionContext.$$contextId }}\" data-dot-" +
                    "bind=\"attr: attrs, click: $root._rowAction.bind($data, $parent)\"></a>\n\t\t\t\t\t\t{{?" +
                    "?}}\t\t\n\t\t\t\t\t\t\t{{= actionContext.renderTemplate(action.templateId, row) }}\t\t\t" +
                    "\t\t\t\t\t\t\t\n\t\t\t\t\t\t{{?}}\n\t\t\t\t\t{{~}}\n\t\t\t\t</td>\n\t\t\t\t{{??}}\n\t\t\t\t<td " +
                    "class=\"actions\">\n\t\t\t\t\t<a class=\"icon icon-lock-small-active action\" title=\"");
            // Written between the two literal blocks because the first block ends inside an open
            // title attribute; the localized text becomes the lock icon's tooltip.
            @__output.Write(global::Calvanex.I18N.Shared.Locked);
            // The checkbox cell appears only when $root.checkboxes is truthy. A column with a
            // templateId is rendered through that template; otherwise the cell shows the row
            // property named by col.name, called as a function.
            @__output.Write("\"></a>\n\t\t\t\t</td>\n\t\t\t\t{{?}}\n\t\t\t{{?}}\n\t\n\t\t\t{{? it.$root.checkbox" +
                    "es }}\n\t\t\t\t<td class=\"checkbox\">\n\t\t\t\t\t<input class=\"-has-dot-binding\" dat" +
                    "a-dot-context=\"{{= rowContext.$$contextId }}\" type=\"checkbox\" data-dot-bind=\"\n\t\t\t\t" +
                    "\t\tattr: { name: $root.checkboxesName, value: $data[$root.rowId] }, \t\t\t\t\t\n\t\t\t\t" +
                    "\t\tchecked: _checked\" />\n\t\t\t\t</td>\n\t\t\t{{?}}\n\t\t\n\t\t{{~ it.$root.colu" +
                    "mns() :col:ci }}\t\t\t\n\t\t\t{{? col.templateId }}\n\t\t\t\t{{ var colContext = row" +
                    "Context.createChildContext(col); }}\n\t\t\t\t<td>{{= colContext.renderTemplate(co" +
                    "l.templateId, row) }}</td>\t\t\t\t\n\t\t\t{{??}}\t\t\t\t\t\n\t\t\t\t<td>{{= row[col.na" +
                    "me]() }}</td>\n\t\t\t{{?}}\n\t\t{{~}}\n\t</tr>\n\t{{~}}\t\n</script>\t");
        }
        
        private void @__BuildControlTree(Calvanex.Views.Shared.TableTemplates_doTUserControl @__ctrl) {
            // With this delegate set, the control renders through __RenderTree instead of
            // rendering a child control tree.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderTree));
        }

        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Runs after base.FrameworkInitialize and before the render delegate is registered.
            SetStringResourcePointer(@__stringResource, 0);
            this.@__BuildControlTree(this);
        }
    }
}
