/*
 * Renders the splash shown without a mobile subscription inside the MobileApp master. The sidebar
 * holds two navigation links, and the content is drawn by the PartialNoMobileSubscriptionSplash
 * partial with the page's model.
 */
using System.Web.Mvc.Html;
using System.Web.SessionState;
using System.Web.UI;
using Calvanex.Core.Mvc;
using Calvanex.Prepare.ViewModels.Content;
using PrepareResources = Calvanex.I18N.Calvanex.Prepare;

namespace Calvanex.Prepare.Views.Content
{
	public class NoMobileSubscriptionSplashPage : CalvanexViewPage<MobileAppViewModel>, IRequiresSessionState
	{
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
		/// Unlike the other two splash pages, both links here carry ConcreteEmployeeId alongside
		/// MaterialBranchId. Both target actions therefore receive the employee id as a route
		/// value.
		/// </summary>
		private void RenderSidebar(HtmlTextWriter writer, Control container)
		{
			writer.Write("\n\t<div class=\"links\">\n        ");
			writer.Write(Html.ActionLink(PrepareResources.MobileApp, "ShowMobileApp",
				new { controller = "Content", concreteEmployeeId = Model.ConcreteEmployeeId, materialBranchId = Model.MaterialBranchId },
				new { @class = "navigation-link active" }));
			writer.Write("\n\t\t");
			writer.Write(Html.ActionLink(PrepareResources.BackToCoursesList, "Index",
				new { controller = "StHome", concreteEmployeeId = Model.ConcreteEmployeeId, materialBranchId = Model.MaterialBranchId },
				new { @class = "navigation-link" }));
			writer.Write("\t\n    </div>\n");
		}

		/// <summary>
		/// CompiledTemplateBuilder calls this with the placeholder's container.
		/// SetRenderMethodDelegate then makes that container render through RenderContent rather
		/// than through its child controls.
		/// </summary>
		private void BuildContent(Control container)
		{
			container.SetRenderMethodDelegate(RenderContent);
		}

		private void RenderContent(HtmlTextWriter writer, Control container)
		{
			writer.Write("\n    ");
			Html.RenderPartial("PartialNoMobileSubscriptionSplash", Model);
		}
	}
}
