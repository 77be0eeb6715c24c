/*
 * Writes the doT template switch-presence-in-media-store-action. If the row Exists but is not
 * IsCached, it shows an upload-on link bound to addInMediaStore; if IsCached, an upload-off link
 * bound to removeFromMediaStore; otherwise the cell stays empty. The ScormCourses index page
 * defines both functions and names this template for its IsCached column.
 */
namespace Calvanex.MaterialsManagement.Views.Private
{
    using System.Web.Mvc;
    using System.Web.UI;
    using Calvanex.I18N;
    using MaterialsManagementResources = global::Calvanex.I18N.Calvanex.MaterialsManagement;

    public class ToggleStoredActionTemplateUserControl : ViewUserControl
    {
        protected override void Render(HtmlTextWriter writer)
        {
            // The outer div starts at the cell's midpoint and the inner one pulls back 8px, which
            // centers the icon.
            writer.Write(
                "<script type=\"text/html\" id=\"switch-presence-in-media-store-action\">\n" +
                "    <div style=\"margin-left: 50%;\">\n" +
                "        <div style=\"margin-left: -8px;\">\n" +
                "    \t    {{? ko.utils.unwrapObservable(it.$data.Exists) && !ko.utils.unwrapObservable(it.$data.IsCached) }}\t\n" +
                "    \t\t    <a class=\"icon action icon-upload-on -has-dot-binding\" title=\"");
            writer.Write(MaterialsManagementResources.AddMediaContent);
            writer.Write(
                "\" href=\"#\" data-dot-bind=\"click: addInMediaStore\" data-dot-context=\"{{= it.$$contextId }}\"></a>\n" +
                "    \t    {{?? ko.utils.unwrapObservable(it.$data.IsCached) }}\n" +
                "    \t\t    <a class=\"icon action icon-upload-off -has-dot-binding\" title=\"");
            writer.Write(MaterialsManagementResources.RemoveMediaContent);
            writer.Write(
                "\" href=\"#\" data-dot-bind=\"click: removeFromMediaStore\" data-dot-context=\"{{= it.$$contextId }}\"></a>\n" +
                "    \t    {{?}}\n" +
                "        </div>\n" +
                "    </div>\n" +
                "</script>");
        }
    }
}
