/*
 * Writes a single h1 holding the MobileSubscriptionIsOver resource string, with an empty class
 * attribute; nothing from the model is read.
 */
using System.Web.UI;
using Calvanex.Core.Mvc;
using Calvanex.Prepare.ViewModels.Content;
using PrepareResources = Calvanex.I18N.Calvanex.Prepare;

namespace Calvanex.Prepare.Views.Content
{
	public class PartialNoMobileCoursesAccessSplashUserControl : CalvanexViewUserControl<MobileAppViewModel>
	{
		protected override void Render(HtmlTextWriter writer)
		{
			writer.Write("<h1 class=\"\">");
			writer.Write(PrepareResources.MobileSubscriptionIsOver);
			writer.Write("</h1>");
		}
	}
}
