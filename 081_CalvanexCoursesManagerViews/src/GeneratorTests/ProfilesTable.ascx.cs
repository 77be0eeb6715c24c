/*
 * Renders a collapsible profile search form above a single-choice profiles table and connects the
 * two with an inline script. The name and tags fields are bound to a Knockout model. Its
 * applyFilter and clearFilter pass the search values to the table view model through requestData
 * and then call load, which fetches rows from the GetProfiles action. The tags box is a
 * multiselect that looks up tags from LookupProfileTags.
 */
using System.Web.UI;
using Calvanex.Core.Mvc;
using Calvanex.UI.Helpers;

namespace Calvanex.CoursesManager.Views.GeneratorTests
{
    public class ProfilesTableUserControl : CalvanexViewUserControl
    {
        public ProfilesTableUserControl()
        {
            AppRelativeVirtualPath = "~/Views/GeneratorTests/ProfilesTable.ascx";
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write(@"<div>
    <div id=""profiles-table-block"">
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
            // Radio-type selection, together with multiselect = false in the script, limits the
            // choice to one profile. Rows sort by Name by default, and the single Name column uses
            // the same localized title as the search field.
            var options = new TableOptions
            {
                DeferredInitializationScriptRendering = true,
                DefaultSortColumn = "Name",
                RowsHighlighting = true,
                Checkboxes = true,
                TypeRadio = true,
                PagingAllowAll = true,
                Columns = new[]
                {
                    new ColumnOptions("Name", Calvanex.I18N.Calvanex.Appointment.ProfileNameTitle, null, true, null)
                },
                ManualLoad = true
            };
            // The table and its initialization script are emitted with the id profiles-table. The
            // script below reads the table's view model through that id with data('viewModel'), so
            // both must change together.
            TableHelpers.Table(Html, options, new { id = "profiles-table" });
            TableHelpers.TableInitializationScript(Html, "profiles-table");
            writer.Write(@"</div>
</div>

<script type=""text/javascript"">
    $(function () {

        $('#profiles-table-block').collapsibleBlock({ headerText: """);
            writer.Write(Calvanex.I18N.Calvanex.Appointment.SearchSettingsTitle);
            writer.Write(@""", initialyExpanded: false });

        $(""#profiles-table-block button"").olimpbutton();

        $('#profiles-tags-list').multiselect({
            createOnEnter: false,
            separator: ""#**#"",
            url: '");
            // Tag suggestions come from LookupProfileTags, tags are separated by '#**#', and
            // createOnEnter is off.
            writer.Write(Url.Action("LookupProfileTags"));
            writer.Write(@"'
        });

        // table
        var table = $('#profiles-table').data('viewModel');
        table.setUrl('");
            // applyFilter reads the tags as text from the multiselect widget before mapping, so
            // the request carries the widget's current tags, and it adds updateCachedTableData =
            // true. clearFilter empties the name, the widget and the tags value, then reloads
            // without that flag.
            writer.Write(Url.Action("GetProfiles"));
            writer.Write(@"');
        table.multiselect = false;

        var profileTableModel = {
            searchData: {
                ProfileName: ko.observable(''),
                ProfileTags: ko.observable('')
            },
            applyFilter: function () {
                this.searchData.ProfileTags = $('#profiles-tags-list').data('ui-multiselect').getInputValueAsText();
                var data = ko.mapping.toJS(this.searchData);
                data.updateCachedTableData = true;
                table.requestData(data);
                table.load();
            },
            clearFilter: function () {
                this.searchData.ProfileName('');
                $('#profiles-tags-list').data('ui-multiselect').clear();
                this.searchData.ProfileTags = '';

                var data = ko.mapping.toJS(this.searchData);
                table.requestData(data);
                table.load();
            }
        };

        ko.applyBindings(profileTableModel, $('#profiles-table-form')[0]);
    });
</script>");
        }
    }
}
