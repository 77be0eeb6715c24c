#pragma warning disable 1591

namespace Calvanex.Monitoring.Views.ProfileArchive {
    using Calvanex.UI.Helpers;

    public class ProfilesTableUserControl : Calvanex.Core.Mvc.CalvanexViewUserControl {
        static ProfilesTableUserControl() {
        }

        public ProfilesTableUserControl() {
            this.AppRelativeVirtualPath = "~/Views/ProfileArchive/ProfilesTable.ascx";
            if (!@__initialized) {
                @__initialized = true;
            }
        }
        private static object @__stringResource;
        private static bool @__initialized;
        private static int @__autoHandlers;

        [global::System.Obsolete()]
        protected override int AutoHandlers {
            get {
                return @__autoHandlers;
            }
            set {
                @__autoHandlers = value;
            }
        }

        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return ((global::System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }

        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        private void @__RenderTree(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control @parameterContainer) {
            @__output.Write("<div>\n    <div id=\"profiles-table-block\">\n        <table id=\"profiles-table-form\" class=\"form-table\">\n            <tr>\n                <th>");
            @__output.Write(Calvanex.I18N.Calvanex.Appointment.ProfileNameTitle);
            @__output.Write("</th>\n                <td>\n                    <input type=\"text\" class=\"full-width\" data-bind=\"value: searchData.ProfileName\"/>\n                </td>\n            </tr>\n            <tr>\n                <th>");
            @__output.Write(Calvanex.I18N.Calvanex.Appointment.TagsTitle);
            @__output.Write("</th>\n                <td>\n                    <input id=\"profiles-tags-list\" name=\"ScheduleModel.ProfileTags\" type=\"text\" data-bind=\"value: searchData.ProfileTags\"/>\n                </td>\n            </tr>\n            <tr>\n                <td colspan=\"2\">\n                    <button id=\"apply-filter\" type=\"button\" data-bind=\"click: applyFilter\">");
            @__output.Write(Calvanex.I18N.Calvanex.Appointment.Search);
            @__output.Write("</button>\n                    <button id=\"clear-filter\" type=\"button\" data-bind=\"click: clearFilter\">");
            @__output.Write(Calvanex.I18N.Calvanex.Appointment.Clear);
            @__output.Write("</button>\n                </td>\n            </tr>\n        </table>\n    </div>\n\n    <div>\n        ");
            Html.Table(new Calvanex.UI.Helpers.TableOptions
                      {
                          DeferredInitializationScriptRendering = true,
                          DefaultSortColumn = "Name",
                          RowId = "Name",
                          RowsHighlighting = true,
                          Checkboxes = true,
                          PagingAllowAll = true,
                          Columns = new[] { new Calvanex.UI.Helpers.ColumnOptions("Name", Calvanex.I18N.Calvanex.Appointment.ProfileNameTitle) },
                          ManualLoad = true,
                      }, new { id = "profiles-table" });
            Html.TableInitializationScript("profiles-table");
            @__output.Write("</div>\n</div>\n\n<script type=\"text/javascript\">\n    $(function () {\n\n        $('#profiles-table-block').collapsibleBlock({ headerText: \"");
            @__output.Write(Calvanex.I18N.Calvanex.Appointment.SearchSettingsTitle);
            @__output.Write("\", initialyExpanded: false });\n\n        $(\"#profiles-table-block button\").olimpbutton();\n\n        $('#profiles-tags-list').multiselect({\n            createOnEnter: false,\n            separator: \"#**#\",\n            url: '");
            @__output.Write(Url.Action("LookupProfileTags", "Monitoring"));
            @__output.Write("'\n        });\n\n        var table = $('#profiles-table').data('viewModel');\n        table.setUrl('");
            @__output.Write(Url.Action("GetProfiles", "AppointmentTable"));
            @__output.Write("');\n        table.multiselect = true;\n\n        var profileTableModel = {\n            searchData: {\n                ProfileName: ko.observable(''),\n                ProfileTags: ko.observable('')\n            },\n            applyFilter: function () {\n                this.searchData.ProfileTags($('#profiles-tags-list').data('ui-multiselect').getInputValueAsText());\n                var data = ko.mapping.toJS(this.searchData);\n                data.updateCachedTableData = true;\n                var selected = table.selectedIds().slice(0);\n                table.requestData(data);\n                table.selectedIds(selected);\n                table.load();\n            },\n            clearFilter: function () {\n                this.searchData.ProfileName('');\n                this.searchData.ProfileTags('');\n                $('#profiles-tags-list').data('ui-multiselect').clear();\n\n                var data = ko.mapping.toJS(this.searchData);\n                table.requestData(data);\n                table.load();\n            }\n        };\n\n        ko.applyBindings(profileTableModel, $('#profiles-table-form')[0]);\n    });\n</script>");
        }

        private void @__BuildControlTree(global::Calvanex.Monitoring.Views.ProfileArchive.ProfilesTableUserControl @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(@__RenderTree));
        }

        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(__stringResource, 0);
            this.@__BuildControlTree(this);
        }
    }
}

#pragma warning restore 1591
