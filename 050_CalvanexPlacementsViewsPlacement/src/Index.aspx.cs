/*
 * Renders the placements list page inside the Register.master layout: a delete confirmation modal,
 * a hidden edit dialog holding the Edit partial, a name filter, a data table fed by the
 * GetPlacements action, a success notification and a script that links the filter to the table.
 * The first construction stores the master and page files as static dependencies. Each
 * FrameworkInitialize then sets the master page, registers the content template whose render
 * delegate writes all the markup, attaches those dependencies and turns on request validation.
 * After that, filtering, editing and deleting run in the browser through knockout view models and
 * the controller URLs written into the page.
 */
namespace Calvanex.Placements.Views.Placement {
    using System.Web;
    using System.Web.UI;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    
    
    /// <summary>
    /// IRequiresSessionState gives requests to this page read and write access to session state.
    /// </summary>
    public class IndexPage : global::Calvanex.Core.Mvc.CalvanexViewPage, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        static bool @__initialized;
        
        void PageInit0() {
            // Both the master page and the page itself are listed, so both files are registered as
            // dependencies of this page.
            string[] deps = new string[2];
            deps[0] = "/Views/Shared/Register.master";
            deps[1] = "~/Views/Placement/Index.aspx";
            __fileDependencies = this.GetWrappedFileDependencies(deps);
        }
        
        public IndexPage() {
            this.AppRelativeVirtualPath = "~/Views/Placement/Index.aspx";
            // PageInit0 runs only on the first construction, and every later instance reuses the
            // dependencies stored in the static __fileDependencies.
            if ((@__initialized == false)) {
                PageInit0();
                @__initialized = true;
            }
        }
        
        private static object @__stringResource;
        
        private static object @__fileDependencies;
        
        private static int @__autoHandlers;
        
        [global::System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                return global::Calvanex.Placements.Views.Placement.IndexPage.@__autoHandlers;
            }
            set {
                global::Calvanex.Placements.Views.Placement.IndexPage.@__autoHandlers = value;
            }
        }
        
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        private void @__BuildControlTree(global::Calvanex.Placements.Views.Placement.IndexPage @__ctrl) {
            // The master page is set before the content template is added.
            // "Calvanex_Register_Content" must match a placeholder id in Register.master.
            this.MasterPageFile = "/Views/Shared/Register.master";
            this.InitializeCulture();
            // The template's build method only installs __Render__bctrl_2 as the render delegate,
            // so that method writes the placeholder's whole content.
            this.AddContentTemplate("Calvanex_Register_Content", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_2)));
        }
        
        private void @__Render__bctrl_2(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
            @__output.Write("\n    ");
            Calvanex.UI.Helpers.PlatformExtensions.RenderExtensions(this.Platform, "/valritia-webcomponents");
            // The DeleteAction below names this same modal-id in its ConfirmModalId.
            @__output.Write("<calvanex-modal-confirm\r\n        id=\"modalDeletePlacementConfirmWrapper\"\r\n        modal-id=\"modalDeletePlacementConfirm\"\r\n        message=\"");
            @__output.Write(Calvanex.I18N.Calvanex.Placement.ConfirmDelete);
            @__output.Write("\"\r\n        optional-message=\"");
            @__output.Write(Calvanex.I18N.PlatformShared.ConfirmAction);
            @__output.Write("\"\r\n        locale=\"");
            // The culture name, for example en-US, is passed to the modal as its locale.
            @__output.Write(global::System.Globalization.CultureInfo.CurrentUICulture.Name);
            @__output.Write("\"\r\n        cancel-button-title=\"");
            @__output.Write(Calvanex.I18N.PlatformShared.Back);
            @__output.Write("\"\r\n        confirm-button-title=\"");
            @__output.Write(Calvanex.I18N.PlatformShared.Delete);
            @__output.Write("\">\n    </calvanex-modal-confirm>\n\n    <div id=\"edit-dialog\" style=\"display:none\">\n        ");
            // RenderPartial writes through the Html helper rather than __output, and the Edit form
            // gets a new, empty view model, so its inputs hold no server-side values and rely on
            // their data-bind attributes.
            System.Web.Mvc.Html.RenderPartialExtensions.RenderPartial(this.Html, "Edit", new Calvanex.Placements.ViewModels.PlacementEditViewModel()); 
            // The template shows ProfilesList, a #-separated string, as a comma list, so a#b#c
            // appears as a, b, c; # is also the separator the multiselect in the script below
            // uses.
            @__output.Write("</div>\n\n    <script type=\"text/html\" id=\"profiles-list-template\">\n        <span data-bind=\"text: function() { return $data.ProfilesList().replace(/#/g, \', \'); }()\"></span>\n    </script>\n        \n    <h1>");
            @__output.Write(Calvanex.I18N.Calvanex.Placement.Placements);
            @__output.Write("</h1>\n    <div class=\"block\">\n        <div id=\"filter-block\">\n        <table class=\"form-table\">\n            <tr>\n                <th>");
            @__output.Write(Calvanex.I18N.Domain.Placement.Name);
            @__output.Write("</th>\n                <td>\n                    <input type=\"text\" data-bind=\"value: searchData.Filter\" />\n                </td>\n            </tr>\n            <tr class=\"last\">\n                <td colspan=\"2\">\n                    <button type=\"button\" data-bind=\"click: applyFilter\">");
            @__output.Write(Calvanex.I18N.Calvanex.Placement.Search);
            @__output.Write("</button>\n                    <button type=\"button\" data-bind=\"click: clearFilter\">");
            @__output.Write(Calvanex.I18N.Calvanex.Placement.Clear);
            @__output.Write("</button>\n                </td>\n            </tr>\n        </table>\n    </div>\n        ");
            // The table loads its rows from SelectUrl, sorts by Name by default and allows showing
            // all rows on one page. The New object with Id 0 and an empty Name has the same
            // property names as the Edit form's bindings. EditAction uses the edit-dialog div
            // above. DeleteAction gets the Delete URL and a getData function that picks id and
            // name from a row. In string.Format the doubled braces become single ones, so the
            // notification is a script object literal with the deleted message in place of {0}.
            Calvanex.UI.Helpers.TableHelpers.Table(this.Html, new Calvanex.UI.Helpers.TableOptions { SelectUrl = this.Url.Action("GetPlacements"), DefaultSortColumn = "Name", 
                                                                     Adding = new Calvanex.UI.Helpers.AddingOptions { Text = Calvanex.I18N.Calvanex.Placement.Add, New = new { Id = 0, Name = string.Empty } }, 
                                                                     PagingAllowAll = true,
                                                                     Columns = new[] { 
                                                                          new Calvanex.UI.Helpers.ColumnOptions("Name", Calvanex.I18N.Domain.Placement.Name)
                                                                      }, 
                                                                      Actions = new Calvanex.UI.Helpers.RowAction[] { 
                                                                      new Calvanex.UI.Helpers.EditAction("edit-dialog", new Calvanex.UI.Helpers.DialogOptions { Title = Calvanex.I18N.Calvanex.Placement.Edit, Width = "600px", AddingTitle = Calvanex.I18N.Calvanex.Placement.Create }), 
                                                                      new Calvanex.UI.Helpers.DeleteAction(this.Url.Action("Delete"), Calvanex.I18N.Calvanex.Placement.ConfirmDelete, @"function getData(row){return {id: row.Id(), name: row.Name()}}") {
                                                                          Notification = string.Format(@"{{notufyId:""success-remove-notify"", message: ""{0}"", notifyType: $.Calvanex.messageNotifyType.success,duration: 5000}}", Calvanex.I18N.Calvanex.Placement.PlacementSuccessfullyDeleted), ConfirmModalId = "modalDeletePlacementConfirm"
                                                                      }
                                                                  }}, new { id = "placement-table" });
            // Each time the dialog raises afterApply, tooltips and the #profiles multiselect are
            // set up again, with # as the separator and the LookupProfile action as the lookup
            // URL.
            @__output.Write("</div>\n\n    <calvanex-notify id=\"success-remove-notify\" top=\"20px\" margin=\"0 100px\"></calvanex-notify>\n\n    \n    <script type=\"text/javascript\">\n        $(\'#edit-dialog\').css(\"overflow\", \"hidden\").on(\'afterApply\', function () {\n            $.Calvanex.Tooltip.Init($(\".profile-tooltip\"), \"tooltip\");\n            $(\"#profiles\").multiselect({\n                createOnEnter: false,\n                separator: \"#\",\n                url: \'");
            @__output.Write(this.Url.Action("LookupProfile"));
            @__output.Write("\'\n            });\n        });\n\n        $(function () {\n            $(\'#filter-block\').collapsibleBlock({ headerText: \"");
            @__output.Write(Calvanex.I18N.Calvanex.Placement.FilterParams);
            // The table's view model is read from the data on #placement-table, the id passed to
            // the Table helper above. __callback closes earlier warnings and shows NoResultsFound
            // when rowsCount is zero.
            @__output.Write("\", initialyExpanded: true });\n            $(\'#filter-block button\').olimpbutton();\n\n            var tableModel = $(\'#placement-table\').data(\'viewModel\');\n\n            var filterViewModel = {\n                searchData: {\n                    Filter: ko.observable(\'\'),\n                    __callback: function () {\n                        $.Calvanex.closeWarnings();\n                        if (!tableModel.rowsCount()) {\n                            $.Calvanex.showWarning(\'");
            @__output.Write(Calvanex.I18N.PlatformShared.NoResultsFound);
            // applyFilter sends the Filter value together with __callback, while clearFilter
            // empties Filter and sends only __callback, so the table reloads without a filter.
            // Bindings are applied to #filter-block only.
            @__output.Write("\');\n                        }\n                    }\n                },\n\n                applyFilter: function () {\n                    tableModel.requestData(ko.mapping.toJS(this.searchData));\n                },\n\n                clearFilter: function () {\n                    this.searchData.Filter(\"\");\n                    tableModel.requestData({ __callback: this.searchData.__callback });\n                }\n            };\n\n            ko.applyBindings(filterViewModel, $(\'#filter-block\')[0]);\n        });\n    </script>\n");
        }
        
        private void @__BuildControl__bctrl_2(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__bctrl_2));
        }        

        /// <summary>
        /// The control tree sets MasterPageFile and adds the content template here, before the page
        /// builds its master. The dependencies are then attached and request validation is turned
        /// on, so form and query values read later in the request are checked.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::Calvanex.Placements.Views.Placement.IndexPage.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::Calvanex.Placements.Views.Placement.IndexPage.@__fileDependencies);
            ((global::System.Web.UI.Page)(this)).Request.ValidateInput();
        }

        /// <summary>
        /// Returns the same fixed value for every instance of this page type.
        /// </summary>
        public override int GetTypeHashCode() {
            return 884497596;
        }
    }
}
