/*
 * Renders a collapsible profile search form, a sortable profiles table with checkboxes, and a
 * startup script, all as one user control. FrameworkInitialize installs RenderTree as the render
 * delegate. RenderTree then writes the form, the table and the script in that order, and the
 * closing tags after the table finish the divs the form opened. The script binds a Knockout model
 * to the form, points the table at the GetProfiles action and reloads it with the search fields
 * when the filter is applied or cleared. Element ids in the markup and in the script strings must
 * agree, or the bindings find no targets.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Profile;

using Calvanex.Core.Mvc;
using Calvanex.UI.Helpers;

using I18N=Calvanex.I18N;

namespace Calvanex.Activity.Views.Shared
{
    public partial class ProfilesTableUserControl : CalvanexViewUserControl
    {
        /// <summary>
        /// Must match the '#profiles-table' selector written into RenderScript; changing only one
        /// of them makes the script's lookup of the table's view model fail.
        /// </summary>
        private const string TableId = "profiles-table";

        /// <summary>
        /// Static, so it is shared by every instance in the application domain; the constructor
        /// sets it on the first construction and nothing shown reads it.
        /// </summary>
        private static bool __initialized;
        private static object __stringResource;
        /// <summary>
        /// Static backing for AutoHandlers, so a value set through one instance is seen by every
        /// instance.
        /// </summary>
        private static int __autoHandlers;

        public ProfilesTableUserControl()
        {
            AppRelativeVirtualPath = "~/Views/Shared/ProfilesTable.ascx";
            if (!__initialized)
            {
                __initialized = true;
            }
        }

        [System.Obsolete]
        protected override int AutoHandlers
        {
            get { return __autoHandlers; }
            set { __autoHandlers = value; }
        }

        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }

        /// <summary>
        /// A cast rather than 'as', so a configured profile of another type throws
        /// InvalidCastException here instead of yielding null.
        /// </summary>
        protected DefaultProfile Profile
        {
            get
            {
                return ((DefaultProfile)(this.Context.Profile));
            }
        }

        protected override void FrameworkInitialize()
        {
            // Base initialization runs first, then BuildControlTree replaces child-control
            // rendering with RenderTree, so all markup of this control comes from the Write calls
            // in this class.
            base.FrameworkInitialize();
            SetStringResourcePointer(__stringResource, 0);
            BuildControlTree(this);
        }

        private void BuildControlTree(ProfilesTableUserControl control)
        {
            control.SetRenderMethodDelegate(new RenderMethod(RenderTree));
        }

        private void RenderTree(HtmlTextWriter output, Control parameterContainer)
        {
            RenderSearchForm(output);

            // Opens a div that the first '</div>' written after the table closes; the second
            // '</div>' closes the outer wrapper opened in RenderSearchForm.
            output.Write("    <div>\n" +
                         "        ");
            RenderProfilesTable();
            output.Write("</div>\n" +
                         "</div>\n" +
                         "\n");

            RenderScript(output);
        }

        private void RenderSearchForm(HtmlTextWriter output)
        {
            // Opens an outer wrapper div and the profiles-table-block div; only the inner block is
            // closed at the end of this method, and RenderTree closes the wrapper.
            output.Write("<div>\n" +
                         "    <div id=\"profiles-table-block\">\n" +
                         "        <table id=\"profiles-table-form\" class=\"form-table\">\n" +
                         "            <tr>\n" +
                         "                <th>");
            output.Write(I18N.Calvanex.Appointment.ProfileNameTitle);
            output.Write("</th>\n" +
                         "                <td>\n" +
                         "                    <input type=\"text\" class=\"full-width\" data-bind=\"value: searchData.ProfileName\"/>\n" +
                         "                </td>\n" +
                         "            </tr>\n" +
                         "            <tr>\n" +
                         "                <th>");
            output.Write(I18N.Calvanex.Appointment.TagsTitle);
            // The tags input id is used by the multiselect widget and by both filter handlers in
            // the script; applyFilter overwrites the bound ProfileTags value from the widget
            // before sending.
            output.Write("</th>\n" +
                         "                <td>\n" +
                         "                    <input id=\"profiles-tags-list\" name=\"ScheduleModel.ProfileTags\" type=\"text\" data-bind=\"value: searchData.ProfileTags\"/>\n" +
                         "                </td>\n" +
                         "            </tr>\n" +
                         "            <tr>\n" +
                         "                <td colspan=\"2\">\n" +
                         "                    <button id=\"apply-filter\" type=\"button\" data-bind=\"click: applyFilter\">");
            output.Write(I18N.Calvanex.Appointment.Search);
            output.Write("</button>\n" +
                         "                    <button id=\"clear-filter\" type=\"button\" data-bind=\"click: clearFilter\">");
            output.Write(I18N.Calvanex.Appointment.Clear);
            output.Write("</button>\n" +
                         "                </td>\n" +
                         "            </tr>\n" +
                         "        </table>\n" +
                         "    </div>\n" +
                         "\n");
        }

        private void RenderProfilesTable()
        {
            // The single Name column is also the default sort. ManualLoad is set, and the shown
            // script calls load only from applyFilter and clearFilter.
            var tableOptions = new TableOptions
            {
                DeferredInitializationScriptRendering = true,
                DefaultSortColumn = "Name",
                RowsHighlighting = true,
                Checkboxes = true,
                PagingAllowAll = true,
                Columns = new[]
                {
                    new ColumnOptions("Name", I18N.Calvanex.Appointment.ProfileNameTitle, null, true, null)
                },
                ManualLoad = true
            };

            // Both helpers get the view's Html helper rather than the writer, and the same TableId
            // that the script relies on.
            TableHelpers.Table(Html, tableOptions, new { id = TableId });
            TableHelpers.TableInitializationScript(Html, TableId);
        }

        private void RenderScript(HtmlTextWriter output)
        {
            output.Write("<script type=\"text/javascript\">\n" +
                         "    $(function () {\n" +
                         "\n" +
                         "        $('#profiles-table-block').collapsibleBlock({ headerText: \"");
            output.Write(I18N.Calvanex.Appointment.SearchSettingsTitle);
            output.Write("\", initialyExpanded: false });\n" +
                         "\n" +
                         "        $(\"#profiles-table-block button\").olimpbutton();\n" +
                         "\n" +
                         "        $('#profiles-tags-list').multiselect({\n" +
                         "            createOnEnter: false,\n" +
                         "            separator: \"#**#\",\n" +
                         "            url: '");
            // Action URLs are written unescaped inside single-quoted JavaScript strings.
            output.Write(Url.Action("LookupProfileTags", "Monitoring"));
            output.Write("'\n" +
                         "        });\n" +
                         "\n" +
                         "        var table = $('#profiles-table').data('viewModel');\n" +
                         "        table.setUrl('");
            // The data URL is set in the same ready callback that defines the handlers, so it is
            // in place before either handler can call load.
            output.Write(Url.Action("GetProfiles", "AppointmentTable"));
            // applyFilter copies the widget's tag text into ProfileTags and sends both search
            // fields plus updateCachedTableData. It copies the selected ids before requestData and
            // puts them back afterwards, so the selection survives a filtered reload. clearFilter
            // empties both fields and the widget but sends neither the flag nor a restored
            // selection.
            output.Write("');\n" +
                         "        table.multiselect = true;\n" +
                         "\n" +
                         "        var profileTableModel = {\n" +
                         "            searchData: {\n" +
                         "                ProfileName: ko.observable(''),\n" +
                         "                ProfileTags: ko.observable('')\n" +
                         "            },\n" +
                         "            applyFilter: function () {\n" +
                         "                this.searchData.ProfileTags($('#profiles-tags-list').data('ui-multiselect').getInputValueAsText());\n" +
                         "                var data = ko.mapping.toJS(this.searchData);\n" +
                         "                data.updateCachedTableData = true;\n" +
                         "                var selected = table.selectedIds().slice(0);\n" +
                         "                table.requestData(data);\n" +
                         "                table.selectedIds(selected);\n" +
                         "                table.load();\n" +
                         "            },\n" +
                         "            clearFilter: function () {\n" +
                         "                this.searchData.ProfileName('');\n" +
                         "                this.searchData.ProfileTags('');\n" +
                         "                $('#profiles-tags-list').data('ui-multiselect').clear();\n" +
                         "\n" +
                         "                var data = ko.mapping.toJS(this.searchData);\n" +
                         "                table.requestData(data);\n" +
                         "                table.load();\n" +
                         "            }\n" +
                         "        };\n" +
                         "\n" +
                         "        ko.applyBindings(profileTableModel, $('#profiles-table-form')[0]);\n" +
                         "    });\n" +
                         "</script>");
        }
    }
}
