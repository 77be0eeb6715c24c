/*
 * Filters HTML-like markup in course text one tag at a time. Each match of a simple tag pattern is
 * kept, stripped of its attributes, rewritten or removed, while the text between tags stays. Img
 * tags always go through ProcessImgTag, which can move inline base64 image data into a dictionary
 * the caller supplies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Calvanex.Courses.Xml
{
	public class QuestionHtmlFilter
	{
		static readonly string[] _allowedTags = new[] { "b", "i", "u", "strong", "img", "sub", "sup", "table", "tbody", "thead", "tfoot", "tr", "th", "td", "col", "colgroup", "caption",
			"p", "br", "div"};
		/// <summary>
		/// The restricted list leaves out the text-styling tags b, i, u and strong.
		/// </summary>
		static readonly string[] _allowedTagsRestricted = new[] { 
			"img", "sub", "sup", "table", "tbody", "thead", "tfoot", "tr", "th", "td", "col", "colgroup", "caption",
			"p", "br", "div"};
		/// <summary>
		/// Group 1 is the tag name and group 2 is everything up to "/&gt;" or "&gt;". So "&lt;p
		/// class=x&gt;" gives "p" and " class=x", and "&lt;/td&gt;" gives "td".
		/// </summary>
		static Regex _filterTags = new Regex(@"</?([^\s/>]+)(.*?)/?>");
		IDictionary<string, Func<string,IDictionary<string, string>,string>> _special;
		QuestionHtmlTransformer _transformer;

		public QuestionHtmlFilter(QuestionHtmlTransformer transformer) {
			_transformer = transformer;
			_special = new Dictionary<string, Func<string, IDictionary<string, string>, string>>() {
				{ "img", ProcessImgTag }
			};
		}

		private string ProcessImgTag(string xml, IDictionary<string, string> images) {
			XElement el = XElement.Parse(xml);
			XAttribute src = el.Attribute(XName.Get("src"));
			if (src == null) {
				src = new XAttribute("src", "");
				el.Add(src);
			}
			XAttribute shapes = el.Attribute(XName.Get("shapes", XmlCourseDomParser.V));
			if (shapes != null) shapes.Remove();
			XAttribute inline = el.Attribute(XName.Get("inline", XmlCourseDomParser.Xd));
			string imageBase64 = null;
			if (inline != null) {
				imageBase64 = inline.Value;
				inline.Remove();
			}
			if (imageBase64 != null) {
				if (images != null) {
					// Names follow the dictionary size: with two images stored, the next is
					// "3.jpg", and src gets the transformer's form of that name. Without a
					// dictionary, the data goes straight into a data URI.
					string newFileName = string.Format("{0}.jpg", images.Count + 1);
					src.SetValue(_transformer.DoImgSrcTransform(newFileName));
					images.Add(newFileName, imageBase64);
				} else {
					src.SetValue(string.Format("data:image;base64,{0}", imageBase64));
				}
			}
			return el.ToString();
		}

		string MatchEvaluator(Match m, IDictionary<string, string> images, bool restricted) {
			var value = m.Groups[1].ToString();
			var allowedTags = restricted ? _allowedTagsRestricted : _allowedTags;
			Func<string, IDictionary<string, string>, string> formatter;
			// The img handler runs before the allow check, so img attributes survive even in
			// restricted mode.
			if (_special.TryGetValue(value, out formatter)) return formatter(m.ToString(), images);
			if (allowedTags.Contains(value)) {
				if (restricted) {
					var attributes = m.Groups[2].ToString();
					if (!string.IsNullOrWhiteSpace(attributes))
						return m.ToString().Replace(attributes, "");
				}
				return m.ToString();
			}
			// Returning null makes Replace insert nothing, so a tag that is not listed is removed
			// while its inner text remains.
			return null;
		}

		public string FilterTags(string text, IDictionary<string, string> images, bool restricted) {
			return _filterTags.Replace(text, (m) => MatchEvaluator(m, images, restricted));
		}

	}
}
