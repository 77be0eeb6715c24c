/*
 * Renders a button that looks like a checkbox straight into the view's writer. Every overload ends
 * in the one taking a renderer, value and attributes, which writes the button start tag, nested
 * divs for the checker and the text, the renderer's output, then the end tag.
 */
extern alias webpages;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Web.Mvc;
// MVC 3 forwards TagBuilder and TagRenderMode to System.Web.WebPages, referenced under this alias.
using TagBuilder = webpages::System.Web.Mvc.TagBuilder;
using TagRenderMode = webpages::System.Web.Mvc.TagRenderMode;

namespace Calvanex.Briefing.UI
{
	public static class CheckboxExtensions
	{
		public static void BriefingCheckbox(
			this HtmlHelper htmlHelper,
			string text,
			object attributes)
		{
			// This overload always renders unchecked.
			BriefingCheckbox(htmlHelper, text, false, HtmlHelper.AnonymousObjectToHtmlAttributes(attributes));
		}

		public static void BriefingCheckbox(
			this HtmlHelper htmlHelper,
			string text,
			bool value,
			IDictionary<string, object> attributes)
		{
			Action<Stream> renderer = s =>
			{
				var writer = new StreamWriter(s);
				writer.Write(text);
				// Flush is needed because the writer is never disposed; StreamWriter's default
				// UTF-8 matches the decoding of the buffer below.
				writer.Flush();
			};

			BriefingCheckbox(htmlHelper, renderer, value, attributes);
		}

		public static void BriefingCheckbox(
			this HtmlHelper htmlHelper,
			Action<Stream> renderer)
		{
			BriefingCheckbox(htmlHelper, renderer, false, null);
		}

		public static void BriefingCheckbox(
			this HtmlHelper htmlHelper,
			Action<Stream> renderer,
			bool value,
			IDictionary<string, object> attributes)
		{
			var writer = htmlHelper.ViewContext.Writer;

			var tag = new TagBuilder("button");
			tag.MergeAttributes(attributes);
			// MergeAttribute does not replace, so a type given in attributes wins over button.
			tag.MergeAttribute("type", "button");

			var newClass = "briefing-checkbox";
			if (!value)
			{
				newClass += " briefing-checkbox-unchecked";
			}

			object @class;
			if (attributes != null && attributes.TryGetValue("class", out @class))
			{
				// Caller classes follow the built ones, e.g. value false and class wide give
				// briefing-checkbox briefing-checkbox-unchecked wide.
				@class = string.Join(" ", newClass, @class);
			}
			else
			{
				@class = newClass;
			}
			tag.MergeAttribute("class", (string)@class, true);

			writer.Write(tag.ToString(TagRenderMode.StartTag));
			writer.Write("<div class=\"briefing-checkbox-main\">");
			writer.Write("<div class=\"briefing-checkbox-splitter\">");

			writer.Write("<div class=\"briefing-checkbox-checker\"></div>");


			writer.Write("<div class=\"briefing-checkbox-text\">");
			using (var buffer = new MemoryStream())
			{
				renderer(buffer);
				writer.Write(Encoding.UTF8.GetString(buffer.ToArray()));
			}
			// Closes the text, splitter and main divs, in that order.
			writer.Write("</div>");
			writer.Write("</div>");
			writer.Write("</div>");

			writer.Write(tag.ToString(TagRenderMode.EndTag));
		}
	}
}
