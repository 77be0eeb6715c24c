#pragma warning disable 1591

using System.Web.Mvc.Html;
using System.Web.SessionState;
using System.Web.UI;
using Calvanex.Core.Mvc;
using Calvanex.UI.Helpers;

namespace Calvanex.Profile.Views.AdditionalEvent {
    
    
    /// <summary>
    /// IndexPage control.
    /// </summary>
    public class IndexPage : CalvanexViewPage, IRequiresSessionState, global::System.Web.IHttpHandler {

        private static bool initialized;
        private static object fileDependencies;

        public IndexPage() {
            AppRelativeVirtualPath = "~/Views/AdditionalEvent/Index.aspx";
            if (!initialized) {
                fileDependencies = GetWrappedFileDependencies(new[] {
                    "/Views/Shared/Profile.master",
                    "~/Views/AdditionalEvent/Index.aspx"
                });
                initialized = true;
            }
        }
        
        /// <summary>
        /// ApplicationInstance property.
        /// </summary>
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return ((global::System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Profile property.
        /// </summary>
        protected new global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        private void BuildControlTree(IndexPage control) {
            MasterPageFile = "/Views/Shared/Profile.master";
            InitializeCulture();
            AddContentTemplate("Calvanex_Profile_Content", new CompiledTemplateBuilder(BuildContent));
        }

        private void RenderContent(HtmlTextWriter output, Control parameterContainer) {
            output.Write("\n\t\n\t<h1>");
            output.Write(global::Calvanex.I18N.Calvanex.AdditionalEvent.AdditionalEvents);
            output.Write("</h1>\t\t\n\n\t<div id=\"edit-dialog\" style=\"overflow:hidden; display: none\">\n\t\t");
            Html.RenderPartial("Edit");
            output.Write("</div>\n\t\n\t<div class=\"block\">\n\t\t");
            var options = new TableOptions {
                SelectUrl = Url.Action("GetAdditionalEvents"),
                RowLocked = "IsLocked",
                Adding = new AddingOptions {
                    Text = global::Calvanex.I18N.PlatformShared.Add,
                    New = new { Id = 0, Name = string.Empty }
                },
                DefaultSortColumn = "Name",
                Columns = new[] {
                    new ColumnOptions("Name", global::Calvanex.I18N.Domain.AdditionalEvent.Name, null, true, null)
                },
                Actions = new RowAction[] {
                    new EditAction("edit-dialog", new DialogOptions {
                        Title = global::Calvanex.I18N.Calvanex.AdditionalEvent.Edit,
                        Width = "620px",
                        AddingTitle = global::Calvanex.I18N.Calvanex.AdditionalEvent.Create
                    }, null),
                    new DeleteAction(Url.Action("Delete"), global::Calvanex.I18N.Calvanex.AdditionalEvent.ConfirmDelete, "function getData(row){return {id: row.Id(), name: row.Name()}}", null, null)
                }
            };
            TableHelpers.Table(Html, options);
            output.Write("</div>\n\t\n");
        }

        private void BuildContent(Control control) {
            control.SetRenderMethodDelegate(RenderContent);
        }

        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            BuildControlTree(this);
            AddWrappedFileDependencies(fileDependencies);
            Request.ValidateInput();
        }

        public override int GetTypeHashCode() {
            return 1354059077;
        }
    }
}

#pragma warning restore 1591
