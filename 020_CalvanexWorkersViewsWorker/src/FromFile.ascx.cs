/*
 * Renders an MVC partial view for uploading a worker CSV file. The form posts multipart data to
 * the Worker controller's FromFile action and holds a labelled file input with its validation
 * message. A hidden iframe receives the post response, so the page does not navigate.
 * FrameworkInitialize registers __RenderTree as the render delegate.
 */
#pragma warning disable 1591

using System.Web.Mvc;
using System.Web.Mvc.Html;

namespace Calvanex.Workers.Views.Worker
{
	public class FromFileUserControl : Calvanex.Core.Mvc.CalvanexViewUserControl<Calvanex.Workers.ViewModels.WorkerFromFileViewModel>
	{
		static bool __initialized;
		static object @__stringResource;
        static int @__autoHandlers;

		public FromFileUserControl()
		{
			this.AppRelativeVirtualPath = "~/Views/Worker/FromFile.ascx";
			if ((__initialized == false))
			{
				__initialized = true;
			}
		}

        [global::System.Obsolete]
	    protected override int AutoHandlers
		{
			get
			{
				return __autoHandlers;
			}
			set
			{
				__autoHandlers = value;
			}
		}
		protected global::System.Web.HttpApplication ApplicationInstance
		{
			get
			{
				return ((global::System.Web.HttpApplication)(Context.ApplicationInstance));
			}
		}

		protected global::System.Web.Profile.DefaultProfile Profile
		{
			get
			{
				return ((global::System.Web.Profile.DefaultProfile)(Context.Profile));
			}
		}
		
		#pragma warning disable 1591
		
		private void @__RenderTree(global::System.Web.UI.HtmlTextWriter @__output, global::System.Web.UI.Control parameterContainer)
		{
			// Called before BeginForm so that, when the form is disposed, it can emit client
			// validation metadata for CsvFile.
			Html.EnableClientValidation();
			
			// The target matches the name of the hidden iframe written below. The multipart
			// enctype is what makes the browser send the file contents.
			using (Html.BeginForm("FromFile", "Worker", FormMethod.Post, new{id="worker-csv-from", target="worker-csv-fake-frame", enctype="multipart/form-data"})) {
				@__output.Write("<table id=\"csv-import-form\" class=\"form-table\">\n        <tr class=\"first last\">\n            <th>");
				@__output.Write(Html.LabelFor(m => m.CsvFile));
				@__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
				@__output.Write(Html.ValidationMessageFor(m => m.CsvFile));
				@__output.Write("</div>\n                <div>");
				// Setting type to "file" overrides the text box's default type, so the browser
				// shows a file picker.
				@__output.Write(Html.TextBoxFor(m => m.CsvFile, new {type = "file", style="width:100%"}));
				@__output.Write("</div>\n            </td>\n        </tr>\n    </table>\n");
			} // End Using Html.BeginForm
			// This is written after the form closes. Its name must equal the form's target,
			// otherwise the response would replace the page.
			@__output.Write("<iframe id=\"worker-csv-fake-frame\" name=\"worker-csv-fake-frame\" style=\"display: none\"></iframe>");
		}
		
		#line default
		
		private void @__BuildControlTree(global::Calvanex.Workers.Views.Worker.FromFileUserControl @__ctrl)
		{
			// At render time this delegate calls __RenderTree with the output writer.
			@__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(@__RenderTree));
		}
		protected override void FrameworkInitialize()
		{
			base.FrameworkInitialize();
			SetStringResourcePointer(__stringResource, 0);
			@__BuildControlTree(this);
		}
	}
}
