/*
 * Writes, at render time, the client code for switching a material on or off. A script defines
 * global switchOn and switchOff functions that post the row's Id to the SwitchOn and SwitchOff
 * actions. The doT template switch-material-action shows an enable link when the row Exists and is
 * not IsActive, a disable link when IsActive, and nothing otherwise. Each link's data-dot-bind
 * names one of those functions, and they read the row through this.Id(), so they run with the row
 * view model as this.
 */
namespace Calvanex.MaterialsManagement.Views.Private
{
    using System.Web.Mvc;
    using System.Web.UI;
    using Calvanex.I18N;
    using MaterialsManagementResources = global::Calvanex.I18N.Calvanex.MaterialsManagement;

    public class SwitchMaterialActionTemplateUserControl : ViewUserControl
    {
        protected override void Render(HtmlTextWriter writer)
        {
            // Null when ViewData holds no string under this key; Url.Action then falls back to the
            // current request's controller.
            var controller = ViewData["controller"] as string;

            writer.Write(
                "<script type=\"text/javascript\">\n" +
                "\tfunction switchOn() {\n" +
                "\t\t$.post('");
            writer.Write(Url.Action("SwitchOn", controller));
            writer.Write(
                "', { id: this.Id() }, function(json) {\n" +
                "\t\t    json.result && $('#materials-table').data('viewModel').reload();\n" +
                "\t\t}, 'json')\n" +
                "\t\t\n" +
                "\t\treturn false;\n" +
                "\t}\n" +
                "\tfunction switchOff(o) {\n" +
                "\t\tvar self = this;\n" +
                "\t\t$.post('");
            // On success switchOn reloads the whole table, whereas switchOff only sets this row's
            // IsActive to false; it keeps the row as self because this changes inside the
            // callback.
            writer.Write(Url.Action("SwitchOff", controller));
            writer.Write(
                "', { id: this.Id() }, function(json) {\n" +
                "\t\t\tjson.result && self.IsActive(false);\n" +
                "\t\t}, 'json')\n" +
                "\t\t\n" +
                "\t\treturn false;\n" +
                "\t}\n" +
                "</script>\n" +
                "\n" +
                "<script type=\"text/html\" id=\"switch-material-action\">\n" +
                "\t{{? ko.utils.unwrapObservable(it.$data.Exists) && !ko.utils.unwrapObservable(it.$data.IsActive) }}\t\n" +
                "\t\t<a class=\"icon icon-turnon -has-dot-binding\" title=\"");
            writer.Write(MaterialsManagementResources.EnableTitle);
            writer.Write(
                "\" href=\"#\"\n" +
                "\t\t\tdata-dot-bind=\"click: switchOn\"\n" +
                "\t\t\tdata-dot-context=\"{{= it.$$contextId }}\">\n" +
                "\t\t</a>\n" +
                "\t{{?? ko.utils.unwrapObservable(it.$data.IsActive) }}\n" +
                "\t\t<a class=\"icon icon-turnoff -has-dot-binding\" title=\"");
            writer.Write(MaterialsManagementResources.DisableTitle);
            writer.Write(
                "\" href=\"#\"\n" +
                "\t\t\tdata-dot-bind=\"click: switchOff\"\n" +
                "\t\t\tdata-dot-context=\"{{= it.$$contextId }}\">\n" +
                "\t\t</a>\n" +
                "\t{{?}}\n" +
                "</script>\t\t\n");
        }
    }
}
