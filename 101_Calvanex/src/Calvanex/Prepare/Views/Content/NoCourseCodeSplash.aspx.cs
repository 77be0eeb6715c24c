/*
 * Builds a splash page for the no-course-code case inside the MobileApp master. A sidebar template
 * writes two navigation links, and a content template hands the model to the
 * PartialNoCourseCodeSplash partial.
 */
using System.Web.Mvc.Html;
using System.Web.SessionState;
using System.Web.UI;
using Calvanex.Core.Mvc;
using Calvanex.Prepare.ViewModels.Content;
using PrepareResources = Calvanex.I18N.Calvanex.Prepare;

namespace Calvanex.Prepare.Views.Content
{
	public class NoCourseCodeSplashPage : CalvanexViewPage<MobileAppViewModel>, IRequiresSessionState
	{
		/// <summary>
		/// MasterPageFile is set here, which runs before PreInit, the last point where Web Forms
		/// accepts it. Each template key has to match a ContentPlaceHolder id in that master.
		/// </summary>
		protected override void FrameworkInitialize()
		{
			base.FrameworkInitialize();
			MasterPageFile = "/Views/Shared/MobileApp.master";
			InitializeCulture();
			AddContentTemplate("Calvanex_Prepare_MobileApp_Sidebar", new CompiledTemplateBuilder(BuildSidebar));
			AddContentTemplate("Calvanex_Prepare_MobileApp_Content", new CompiledTemplateBuilder(BuildContent));
			Request.ValidateInput();
		}

		private void BuildSidebar(Control container)
		{
			container.SetRenderMethodDelegate(RenderSidebar);
		}

		/// <summary>
		/// The active link goes to Content.ShowMobileApp and the other goes to StHome.Index. Both
		/// forward Model.MaterialBranchId as a route value.
		/// </summary>
		private void RenderSidebar(HtmlTextWriter writer, Control container)
		{
			writer.Write("\n\t<div class=\"links\">\n        ");
			writer.Write(Html.ActionLink(PrepareResources.MobileApp, "ShowMobileApp",
				new { controller = "Content", materialBranchId = Model.MaterialBranchId },
				new { @class = "navigation-link active" }));
			writer.Write("\n\t\t");
			writer.Write(Html.ActionLink(PrepareResources.BackToCoursesList, "Index",
				new { controller = "StHome", materialBranchId = Model.MaterialBranchId },
				new { @class = "navigation-link" }));
			writer.Write("\t\n    </div>\n");
		}

		private void BuildContent(Control container)
		{
			container.SetRenderMethodDelegate(RenderContent);
		}

		private void RenderContent(HtmlTextWriter writer, Control container)
		{
			writer.Write("\n    ");
			Html.RenderPartial("PartialNoCourseCodeSplash", Model);
		}
	}
}
