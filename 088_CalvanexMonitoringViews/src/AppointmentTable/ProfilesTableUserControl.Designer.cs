using System.Web.UI;
using Calvanex.Core.Mvc;
using Calvanex.UI.Helpers;

namespace Calvanex.Monitoring.Views.AppointmentTable {

    public class ProfilesTableUserControl : CalvanexViewUserControl {

        protected override void Render(HtmlTextWriter writer) {
            writer.Write(@"<div>
    <div id=""profiles-table-block"" class=""hide-elements"">
        <table id=""profiles-table-form"" class=""form-table"">
            <tr>
                <th>");
            writer.Write(Calvanex.I18N.Calvanex.Appointment.ProfileNameTitle);
            writer.Write(@"</th>
                <td>
                    <input type=""text"" class=""full-width"" data-bind=""value: searchData.ProfileName""/>
                </td>
            </tr>
            <tr>
                <th>");
            writer.Write(Calvanex.I18N.Calvanex.Appointment.TagsTitle);
            writer.Write(@"</th>
                <td>
                    <input id=""profiles-tags-list"" name=""ScheduleModel.ProfileTags"" type=""text"" data-bind=""value: searchData.ProfileTags""/>
                </td>
            </tr>
            <tr>
                <td colspan=""2"">
                    <button id=""apply-filter"" type=""button"" data-bind=""click: applyFilter"">");
            writer.Write(Calvanex.I18N.Calvanex.Appointment.Search);
            writer.Write(@"</button>
                    <button id=""clear-filter"" type=""button"" data-bind=""click: clearFilter"">");
            writer.Write(Calvanex.I18N.Calvanex.Appointment.Clear);
            writer.Write(@"</button>
                </td>
            </tr>
        </table>
    </div>

    <div>
        ");

            var options = new TableOptions {
                DeferredInitializationScriptRendering = true,
                DefaultSortColumn = "Name",
                RowsHighlighting = true,
                Checkboxes = true,
                PagingAllowAll = true,
                Columns = new[] {
                    new ColumnOptions("Name", Calvanex.I18N.Calvanex.Appointment.ProfileNameTitle, null, true, null)
                },
                ManualLoad = true
            };
            TableHelpers.Table(Html, options, new { id = "profiles-table" });

            writer.Write(@"</div>
</div>");
        }
    }
}
