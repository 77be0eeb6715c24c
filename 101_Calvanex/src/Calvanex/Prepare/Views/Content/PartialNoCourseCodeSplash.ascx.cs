/*
 * Writes the no-course-code message as a heading, two dividers around a help text, and a centred
 * mobile menu image. All visible text comes from Prepare resources.
 */
using System.Web.UI;
using Calvanex.Core.Mvc;
using Calvanex.Prepare.ViewModels.Content;
using PrepareResources = Calvanex.I18N.Calvanex.Prepare;

namespace Calvanex.Prepare.Views.Content
{
	public class PartialNoCourseCodeSplashUserControl : CalvanexViewUserControl<MobileAppViewModel>
	{
		protected override void Render(HtmlTextWriter writer)
		{
			writer.Write("<h1>");
			writer.Write(PrepareResources.NoCodeMessage);
			writer.Write("</h1>\n\n<div class=\"calvanex-card-divider-horizontal\"></div>\n\n<div>");
			writer.Write(PrepareResources.MobileAppHelpMessage);
			writer.Write("</div>\n\n<div class=\"calvanex-card-divider-horizontal\"></div>\n\n<center>\n\t<img src=\"");
			// Url.Content turns the ~ path into one rooted at the application's virtual path. This
			// keeps the image resolving when the site is not hosted at the server root.
			writer.Write(Url.Content("~/Content/Images/MobileMenu.png"));
			writer.Write("\" \r\n\t\talt=\"");
			writer.Write(PrepareResources.MobileApp);
			writer.Write("\"\r\n\t\tclass=\"mobile-app-img\" />\n</center>");
		}
	}
}
