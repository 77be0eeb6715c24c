/*
 * Builds the profession list page on top of Normative.master. Each of the two content templates
 * has a render method that writes markup directly: one writes a confirmation modal and a
 * deleteProfession script, the other writes the heading, a hidden edit dialog holding the Edit
 * partial, a row-action template and a configured table. In the browser the table loads rows from
 * GetProfessions. Each row's delete icon binds to deleteProfession, which asks for confirmation,
 * posts the row's Id to Delete and reloads the table. The dependency list is built once per type
 * and attached on every FrameworkInitialize.
 */
namespace Calvanex.Normative.Views.Profession {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Mvc.Ajax;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Linq.Expressions;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using Calvanex.Core.Mvc;
    using Calvanex.I18N;
    using Calvanex.UI.Helpers;
    using Calvanex.Normative.ViewModels;
    
    
    /// <summary>
    /// Profession list page. It supplies content for two placeholders of Normative.master:
    /// Calvanex_Normative_Js and Calvanex_Normative_Content.
    /// </summary>
    public class IndexPage : CalvanexViewPage, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {


        private static bool @__initialized;

        private static object @__stringResource;

        private static object @__fileDependencies;

        private static int @__autoHandlers;
        
        public IndexPage() {
            this.AppRelativeVirtualPath = "~/Views/Profession/Index.aspx";
            // The static flag means only the first instance wraps the dependency array; later
            // instances reuse the stored object.
            if ((@__initialized == false)) {
                string[] dependencies = new string[2];
                dependencies[0] = "/Views/Shared/Normative.master";
                dependencies[1] = "~/Views/Profession/Index.aspx";
                @__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                @__initialized = true;
            }
        }

        [System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                return @__autoHandlers;
            }
            set {
                @__autoHandlers = value;
            }
        }

        #region Code Blocks

		protected System.Web.HttpApplication ApplicationInstance {
			get {
				return this.Context.ApplicationInstance;
			}
		}

		protected new DefaultProfile Profile {
			get {
				return ((DefaultProfile)(base.Context.Profile));
			}
		}
		#endregion Code Blocks

        private void @__BuildControlTree(IndexPage @__ctrl) {
            // The master file is set before the content templates are added; the master later
            // looks the templates up by these exact names.
            this.MasterPageFile = "/Views/Shared/Normative.master";
            this.InitializeCulture();
            this.AddContentTemplate("Calvanex_Normative_Js", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_27)));
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_Normative_Content", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_28)));
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
        }

        private void @__Render__bctrl_27(HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
            // The modal's message, button titles and locale are taken from resource strings and
            // the current UI culture on each request, so the dialog's language follows the
            // request's culture.
            @__output.Write("\n\n    <calvanex-modal-confirm\r\n        id=\"modalDeleteProfessionConfirmWrapper\"\r\n        modal-id=\"modalDeleteProfessionConfirm\"\r\n        image=\"alert\"\r\n        message=\"");

@__output.Write(Calvanex.I18N.Calvanex.Profession.ConfirmDelete);

@__output.Write("\"\r\n        optional-message=\"");

@__output.Write(Calvanex.I18N.PlatformShared.ConfirmAction);

@__output.Write("\"\r\n        locale=\"");

@__output.Write(System.Globalization.CultureInfo.CurrentUICulture.Name);

@__output.Write("\"\r\n        cancel-button-title=\"");

@__output.Write(Calvanex.I18N.PlatformShared.Back);

@__output.Write("\"\r\n        confirm-button-title=\"");

@__output.Write(Calvanex.I18N.Calvanex.Courses.Continue);

// deleteProfession expects this to be the row's model with an Id() function, which the row's click
// binding supplies. The post is sent only once modalDeleteProfessionConfirm is confirmed, and on
// success the view model stored on #professions-table reloads its rows.
@__output.Write(@""">
    </calvanex-modal-confirm>

	<script type=""text/javascript"">
		function deleteProfession() {
            var self = this;
            action = function () {
                $.post('");

// With only an action name, Url.Action resolves against the controller that rendered this page.
@__output.Write(Url.Action("Delete"));

@__output.Write(@"', { id: self.Id() }, function (data) {
                    $('#professions-table').data('viewModel').reload();
                });
            }
            $.Calvanex.showConfirmDialog('modalDeleteProfessionConfirm', action);
		}
    </script>
");
        }

        /// <summary>
        /// The Js content ends up in the master's Calvanex_Normative_Js placeholder.
        /// </summary>
        private void @__BuildControl__bctrl_27(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__bctrl_27));
        }

        private void @__Render__bctrl_28(HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
            @__output.Write("\n\t<h1>");

@__output.Write(Calvanex.I18N.Calvanex.Profession.Professions);

@__output.Write("</h1>\t\t\n\t\n\t<div id=\"edit-dialog\" style=\"display: none\">\n\t\t");
// The Edit partial is written into the hidden edit-dialog div; the EditAction below opens that div
// as a dialog for both editing and adding.
Html.RenderPartial("Edit");@__output.Write("</div>\n\t\n    <script id=\"delete-action\" type=\"text/html\">\n        <a href=\"#\" class=\"icon icon-delete-active action -has-dot-binding\" title=\"");

@__output.Write(Calvanex.I18N.Calvanex.NormativeTest.Delete);

// The delete icon sits in a text/html script block, so the browser does not display it. The
// table's doT body engine expands it once per row, filling data-dot-context with that row's
// context id so the click binding reaches the matching row model.
@__output.Write("\" \n            data-dot-bind=\"click: deleteProfession\"\n            data-dot-context=\"{{= it.$$contextId }}\">\n        </a>\n    </script>\n\n\t<div class=\"block\">\n\t\t");
// Rows get two actions, edit then delete. Adding opens the same dialog with a blank record whose
// Id is 0 and whose Name is empty, titled with the Create string. Rows come from GetProfessions,
// sorted by Name by default, and paging offers an option to show all rows.
var actions = new List<RowAction> { new EditAction("edit-dialog", new DialogOptions { Title = Calvanex.I18N.Calvanex.Profession.Edit, Width = "600px", AddingTitle = Calvanex.I18N.Calvanex.Profession.Create }), new TemplateAction("delete-action") };Html.Table( 
		new TableOptions
		{
		    BodyTemplateEngine = TemplateEngines.DoT,
			SelectUrl = Url.Action("GetProfessions"),
			Adding = new AddingOptions { Text = Calvanex.I18N.Calvanex.Profession.Add, New = new { Id = 0, Name = String.Empty } },
			DefaultSortColumn = "Name",
			PagingAllowAll = true,
			Columns = new[] {
					new ColumnOptions("Name", Calvanex.I18N.Calvanex.Profession.Name),
			},
			Actions = actions.ToArray()
		},new { @id = "professions-table" }
	);@__output.Write("</div>\n");
        }

        private void @__BuildControl__bctrl_28(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__bctrl_28));
        }

        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(@__stringResource, 0);
            // The control tree is built first, then the file dependencies are attached.
            // ValidateInput then turns on request validation, so form, query and cookie values are
            // checked when they are first read.
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(@__fileDependencies);
            this.Request.ValidateInput();
        }

        public override int GetTypeHashCode() {
            return 731948601;
        }
    }
}
