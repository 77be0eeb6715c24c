/*
 * Renders the profile search form and the checkbox table that the appointment table page shows
 * inside its profiles dialog. The form carries Knockout bindings to searchData, applyFilter and
 * clearFilter, but no model is applied here. The hosting page binds its own model to
 * profiles-table-form, turns profiles-tags-list into a multiselect and supplies the table's data
 * URL.
 */
namespace Calvanex.Appointments.Views.AppointmentTable {
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Profile;
    using System.Web.UI;
    using Calvanex.Core.Mvc;
    using I18N = Calvanex.I18N;
    using Calvanex.UI.Helpers;

    public class ProfilesTableUserControl : CalvanexViewUserControl {
        public ProfilesTableUserControl() {
            AppRelativeVirtualPath = "~/Views/AppointmentTable/ProfilesTable.ascx";
        }

        protected HttpApplication ApplicationInstance {
            get { return Context.ApplicationInstance; }
        }

        protected DefaultProfile Profile {
            get { return (DefaultProfile)Context.Profile; }
        }

        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // The base initialization runs first, then RenderTree is registered so the control
            // writes its markup in one pass.
            SetRenderMethodDelegate(RenderTree);
        }

        private void RenderTree(HtmlTextWriter output, Control container) {
            output.Write(@"<div>
    <div id=""profiles-table-block"">
        <table id=""profiles-table-form"" class=""form-table"">
            <tr>
                <th>");
            output.Write(I18N.Calvanex.Appointment.ProfileNameTitle);
            output.Write(@"</th>
                <td>
                    <input type=""text"" class=""full-width"" data-bind=""value: searchData.ProfileName""/>
                </td>
            </tr>
            <tr>
                <th>");
            output.Write(I18N.Calvanex.Appointment.TagsTitle);
            output.Write(@"</th>
                <td>
                    <input id=""profiles-tags-list"" name=""ScheduleModel.ProfileTags"" type=""text"" data-bind=""value: searchData.ProfileTags""/>
                </td>
            </tr>
            <tr>
                <td colspan=""2"">
                    <button id=""apply-filter"" type=""button"" data-bind=""click: applyFilter"">");
            output.Write(I18N.Calvanex.Appointment.Search);
            output.Write(@"</button>
                    <button id=""clear-filter"" type=""button"" data-bind=""click: clearFilter"">");
            output.Write(I18N.Calvanex.Appointment.Clear);
            output.Write(@"</button>
                </td>
            </tr>
        </table>
    </div>

    <div>
        ");
            // The initialization script is not written here, and the hosting page writes it
            // separately. With ManualLoad the table requests nothing until the host sets its URL
            // and asks for data. Checkboxes provide the selected ids the host's Choose button
            // reads, and PagingAllowAll adds an option to show all rows at once.
            TableHelpers.Table(Html, new TableOptions {
                DeferredInitializationScriptRendering = true,
                DefaultSortColumn = "Name",
                RowsHighlighting = true,
                Checkboxes = true,
                PagingAllowAll = true,
                Columns = new[] { new ColumnOptions("Name", I18N.Calvanex.Appointment.ProfileNameTitle, null, true, null) },
                ManualLoad = true
            }, new { id = "profiles-table" });
            output.Write(@"</div>
</div>");
        }
    }
}
