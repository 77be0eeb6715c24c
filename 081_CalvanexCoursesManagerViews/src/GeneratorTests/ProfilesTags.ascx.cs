/*
 * Renders a collapsible tag-name search form above a single-choice tag table and connects the two
 * with an inline script. The TagName box is bound to a Knockout model. Its applyFilter and
 * clearFilter pass the search values to the table view model through requestData and then call
 * load, which fetches rows from the GetTags action.
 */
using System.Web.UI;
using Calvanex.Core.Mvc;
using Calvanex.UI.Helpers;

namespace Calvanex.CoursesManager.Views.GeneratorTests
{
    public class ProfilesTagsUserControl : CalvanexViewUserControl
    {
        public ProfilesTagsUserControl()
        {
            AppRelativeVirtualPath = "~/Views/GeneratorTests/ProfilesTags.ascx";
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write(@"<div>
    <div id=""profiles-tag-table-block"">
        <table id=""profiles-tag-table-form"" class=""form-table"">
            <tr>
                <th>");
            writer.Write(Calvanex.I18N.Calvanex.Courses.TagName);
            writer.Write(@"</th>
                <td>
                    <input type=""text"" class=""full-width"" data-bind=""value: searchData.TagName""/>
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
            // choice to one tag, and rows sort by Name by default.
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
                    new ColumnOptions("Name", Calvanex.I18N.Calvanex.Courses.TagName, null, true, null)
                },
                ManualLoad = true
            };
            // The script reads the table's view model through the id profile-tag, so the id given
            // here must change together with it.
            TableHelpers.Table(Html, options, new { id = "profile-tag" });
            TableHelpers.TableInitializationScript(Html, "profile-tag");
            writer.Write(@"</div>
</div>

<script type=""text/javascript"">
    $(function () {
        $('#profiles-tag-table-block').collapsibleBlock({ headerText: """);
            writer.Write(Calvanex.I18N.Calvanex.Appointment.SearchSettingsTitle);
            writer.Write(@""", initialyExpanded: false });

        $(""#profiles-tag-table-block button"").olimpbutton();
        // table
        var table = $('#profile-tag').data('viewModel');
        table.setUrl('");
            // applyFilter sends the tag name with updateCachedTableData = true. clearFilter sets
            // TagName to '' and reloads without that flag, so the cleared filter is sent as an
            // empty string.
            writer.Write(Url.Action("GetTags"));
            writer.Write(@"');
        table.multiselect = false;

        var profileTagTableModel = {
            searchData: {
                TagName: ko.observable(''),
            },
            applyFilter: function () {
                var data = ko.mapping.toJS(this.searchData);
                data.updateCachedTableData = true;
                table.requestData(data);
                table.load();
            },
            clearFilter: function () {
                this.searchData.TagName('');
                var data = ko.mapping.toJS(this.searchData);
                table.requestData(data);
                table.load();
            }
        };

        ko.applyBindings(profileTagTableModel, $('#profiles-tag-table-form')[0]);
    });
</script>");
        }
    }
}
