/*
 * Emits fixed markup for an iSpring content area: a container whose class comes from a Knockout
 * binding, a pair of navigation buttons and an empty questions-dialog element.
 */
using System.Web.UI;
using Calvanex.Core.Mvc;
using Calvanex.Prepare.ViewModels;

namespace Calvanex.Prepare.Views.Content
{
	public class ISpringContentUserControl : CalvanexViewUserControl<ContentShowDocsViewModel>
	{
		protected override void Render(HtmlTextWriter writer)
		{
			// The server writes nothing from the model here. The previous button starts with class
			// inactive and the next button does not.
			writer.Write(
				"<div id=\"ispring-content\" class=\"full-height\">\n" +
				"    <div id=\"ispring-content-container\" data-bind=\"attr: { 'class': iSpringContentContainerClass }\"></div>\n" +
				"    <div id=\"ispring-navigation-m\">\n" +
				"        <button id=\"ispring-navigation-m-previous\" class=\"inactive\"></button>\n" +
				"        <button id=\"ispring-navigation-m-next\"></button>\n" +
				"    </div>\n" +
				"</div>\n" +
				"\n" +
				"<div id=\"questions-dialog\"></div>");
		}
	}
}
