/*
 * Shows anonymous visitors a single button leading to exam self-preparation questions on a
 * separate site. The button's URL joins the configured site base with a relative template filled
 * with the URL-encoded redirect address from the model. Page script then turns the button's click
 * into a POST through a hidden empty form.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using System.Web.SessionState;
using System.Web.UI;
using Calvanex.Briefing.Configuration;
using Calvanex.Briefing.UI;
using Calvanex.Cabinet.Properties;
using Calvanex.Cabinet.ViewModels;

namespace Calvanex.Cabinet.Views.Cabinet
{
	/// <summary>
	/// Страница экзаменов.
	/// </summary>
	public class ExamsForAnonymousPage : ViewPage<CabinetExamsViewModel>, IRequiresSessionState, IHttpHandler
	{
		/// <summary>
		/// Подключает страницу к мастер-странице и задаёт её содержимое.
		/// </summary>
		protected override void FrameworkInitialize()
		{
			base.FrameworkInitialize();
			MasterPageFile = "/Views/Shared/CabinetLayout.master";
			// The form is shrunk to zero size and pinned to the top-left rather than removed,
			// since the script needs it in the page to submit.
			AddContentTemplate("Briefing_Css", new CompiledTemplateBuilder(c => c.Controls.Add(new LiteralControl(
				"\n\t<style>\n\t\t#examForm\n\t\t{\n\t\t\theight: 0;\n\t\t\twidth: 0;\n\t\t\tposition: absolute;\n\t\t\tleft: 0;\n\t\t\ttop: 0;\n\t\t}\n\t</style>\n"))));
			AddContentTemplate("Briefing_Content", new CompiledTemplateBuilder(c => c.SetRenderMethodDelegate(RenderContent)));
		}

		/// <summary>
		/// Выводит содержимое страницы со ссылкой на самоподготовку к экзаменам.
		/// </summary>
		private void RenderContent(HtmlTextWriter output, Control container)
		{
			output.Write("\n\t<form id=\"examForm\" action=\"#\" method=\"post\" accept-charset=\"utf-8\"></form>\n\t<div id=\"items\">\t\n\t\t");
			var config = new BriefingReadonlyXmlConfig();
			var items = new[] { "Перейти к вопросам для самоподготовки" };
			// TrimEnd and TrimStart drop the slashes at the join, so a base ending in "/" and a
			// template result starting with "/" still meet with exactly one slash.
			Html.ButtonsList(items,
				examItem => String.Format("{0}/{1}", config.CalvanexOKSWebSiteBaseUri.TrimEnd('/'),
					String.Format(Settings.Default.CalvanexWebExamPrepareRelativeUriTemplate, HttpUtility.UrlEncode(Model.RedirectUrl)).TrimStart('/')),
				ButtonListType.Carousel,
				new Dictionary<string, object> { { "id", "exam-list" }, { "data-items-per-page", 5 }, { "column-count", 1 } });
			// Clicking a button copies its href into examForm's action and submits that form, so
			// the target opens by POST instead of GET; every .panel element is hidden once the
			// document is ready.
			output.Write("</div>\n\t<script type=\"text/javascript\">\n" +
				"\t    $(function () {\n" +
				"\t        $(\"#items .items-container a.briefing-button\").click(function (event) {\n" +
				"\t            event.preventDefault();\n" +
				"\t            var form = $(\"#examForm\");\n" +
				"\t            form.attr(\"action\", $(this).attr(\"href\"));\n" +
				"\t            form.submit();\n" +
				"\t            return false;\n" +
				"\t        });\n\n" +
				"\t\t    $(\".panel\").addClass(\"hidden\");\n" +
				"\t\t});\n" +
				"\t</script>\n");
		}
	}
}
