/*
 * Sanitizes question HTML by rewriting each tag a regex finds. The tag name is looked up first in
 * a per-instance map of special handlers, then in one of two static allow-lists chosen by the
 * restricted flag, and unlisted tags are removed while the text between tags stays. Image tags go
 * to a handler that parses them as XML, strips event and urn:v shapes attributes, and moves inline
 * base64 data either into a caller-supplied dictionary, with a src produced by the shared
 * QuestionHtmlTransformer, or into a data URI.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Text.RegularExpressions;

namespace Calvanex.Courses.Generation.Html
{
    public class QuestionHtmlFilter
    {
        private static string[] _allowedTags;
        private static string[] _allowedTagsRestricted;
        private static Regex _filterTags;
        private static Regex _attrTags;
        private const string XmlnsXhtmlTag = "xmlns:xhtml=\"http://www.w3.org/1999/xhtml\"";

        private IDictionary<string, Func<string, IDictionary<string, string>, string>> _special;
        private QuestionHtmlTransformer _transformer;

        static QuestionHtmlFilter()
        {
            // Full list, used when restricted is false; names are compared case-sensitively, so
            // "B" is not allowed.
            _allowedTags = new []
            {
                // full
                "b", "i", "u", "strong", "em", "img", "sub", "sup", 
                "table", "tbody", "thead", "tfoot", "tr", "th", "td",
                "col", "colgroup", "caption", "p", "br", "div", "span",
                "ol", "ul", "li"
            };

            // The restricted list is the full list without the inline formatting tags b, i, u,
            // strong, em and span.
            _allowedTagsRestricted = new[]
            {
                "img", "sub", "sup",
                "table", "tbody", "thead", "tfoot", "tr", "th", "td",
                "col", "colgroup", "caption", "p", "br", "div", 
                "ol", "ul", "li"
            };

            // Group 1 is the tag name up to whitespace, "/" or ">", and group 2 is the lazily
            // matched rest before an optional "/" and ">"; opening, closing and self-closing tags
            // all match, so "</b>" yields the name "b".
            _filterTags = new Regex(@"</?([^\s/>]+)(.*?)/?>");

            // Group 1 is an attribute name; the value may be double-quoted, single-quoted or bare,
            // and a name with no value also matches.
            _attrTags = new Regex(@"([^\s=/>""']+)(?:\s*=\s*(?:""[^""]*""|'[^']*'|[^\s""'>]+))?");

        }

        public QuestionHtmlFilter(QuestionHtmlTransformer transformer)
        {
            _transformer = transformer;

            // Special handlers are checked before the allow-lists and run in both modes, so every
            // lowercase img tag is rewritten by ProcessImgTag.
            _special = new Dictionary<string, Func<string, IDictionary<string, string>, string>>()
            {
                { "img", ProcessImgTag }
            };
        }

        private string ProcessImgTag(string xml, IDictionary<string, string> images)
        {
            // The namespace declaration is removed as plain text so XElement.Parse sees the bare
            // tag; the tag must still be a well-formed standalone element or Parse throws.
            var tag = xml.Replace(XmlnsXhtmlTag, "");
            var doc = XElement.Parse(tag);
            var src = doc.Attribute(XName.Get("src"));
            if (src == null)
            {
                // A src attribute is always present after this, so the inline-image branch below
                // can set it.
                src = new XAttribute("src", "");
                doc.Add(src);
            }

            var shapes = doc.Attribute(XName.Get("shapes", "urn:v"));
            if (shapes != null)
            {
                shapes.Remove();
            }

            doc.Attributes().Where(a => IsEventAttribute(a.Name.LocalName)).ToList().ForEach(a => a.Remove());

            // The extension defaults to jpg, and only a content-type of exactly "svg+xml" switches
            // it to svg.
            var ext = "jpg";
            var ctype = doc.Attribute(XName.Get("content-type", "http://schemas.microsoft.com/office/infopath/2003"));
            if (ctype != null)
            {
                if (ctype.Value == "svg+xml")
                {
                    ext = "svg";
                }
            }

            var inline = doc.Attribute(XName.Get("inline", "http://schemas.microsoft.com/office/infopath/2003"));
            string imageBase64 = null;
            if (inline != null)
            {
                imageBase64 = inline.Value;
                inline.Remove();
            }

            if (imageBase64 != null)
            {
                if (images != null)
                {
                    // Names are sequential per dictionary: with two images already stored, this
                    // one becomes "3.jpg" or "3.svg"; Add throws if that key already exists.
                    var name = string.Format("{0}.{1}", images.Count + 1, ext);
                    src.SetValue(_transformer.DoImgSrcTransform(name));
                    images.Add(name, imageBase64);
                }
                else
                {
                    // Without a dictionary the data is embedded as "data:image/svg+xml;base64,…"
                    // for svg, otherwise as "data:image;base64,…".
                    src.SetValue(string.Format("data:{0};base64,{1}", ext == "svg" ? "image/svg+xml" : "image", imageBase64));
                }
            }

            // The element is re-serialized, so quoting and self-closing form follow XElement
            // rather than the source text.
            return doc.ToString();
        }

        /// <summary>
        /// Returns the replacement for one matched tag; a null result makes Regex.Replace drop the
        /// tag entirely.
        /// </summary>
        private string MatchEvaluatorTags(Match m, IDictionary<string, string> images, bool restricted)
        {
            var tag = m.Groups[1].ToString();
            var allowedTags = restricted ? _allowedTagsRestricted : _allowedTags;
            Func<string, IDictionary<string, string>, string> formatter;
            if (_special.TryGetValue(tag, out formatter))
            {
                return formatter(m.ToString(), images);
            }
            else if (allowedTags.Contains(tag))
            {
                if (restricted)
                {
                    // Every attribute except border is replaced by null and so removed, while the
                    // whitespace between attributes remains: ' class="x" border="1"' becomes '
                    // border="1"'.
                    var rest = m.Groups[2].ToString();
                    if (!string.IsNullOrWhiteSpace(rest))
                    {
                        rest = _attrTags.Replace(rest, (a) => MatchEvaluatorAttr(a));
                        // If no attribute survives, the tag is rebuilt bare, so '<td class="x">'
                        // becomes '<td>'.
                        if (string.IsNullOrWhiteSpace(rest))
                        {
                            return "<" + tag + ">";
                        }
                        else
                        {
                            return "<" + tag + " " + rest + ">";
                        }
                    }
                }
                else
                {
                    var attributes = m.Groups[2];
                    if (attributes.Length > 0)
                    {
                        var value = m.ToString();
                        // This is the offset of the attribute text inside the matched tag, so the
                        // name part and the closing ">" or "/>" are copied unchanged around the
                        // filtered attributes.
                        var start = attributes.Index - m.Index;
                        return value.Substring(0, start) + RemoveEventAttributes(attributes.Value) + value.Substring(start + attributes.Length);
                    }
                }
                // Reached for allowed tags with no attribute text or only whitespace, which pass
                // through exactly as matched.
                return m.ToString();
            }
            return null;
        }

        /// <summary>
        /// If images is null, inline image data becomes data URIs instead of dictionary entries.
        /// </summary>
        public string FilterTags(string text, IDictionary<string, string> images, bool restricted)
        {
            return _filterTags.Replace(text, (m) => MatchEvaluatorTags(m, images, restricted));
        }

        private static string RemoveEventAttributes(string attributes)
        {
            // Attributes that are not event attributes are re-emitted exactly as matched.
            return _attrTags.Replace(attributes, a => IsEventAttribute(a.Groups[1].ToString()) ? "" : a.ToString());
        }

        private static bool IsEventAttribute(string name)
        {
            // Only the part after the last ':' is tested, so prefixed names such as "x:onclick"
            // also count, and the case-insensitive test catches "ONLOAD".
            var localName = name.Substring(name.LastIndexOf(':') + 1);
            return localName.StartsWith("on", StringComparison.OrdinalIgnoreCase);
        }

        private string MatchEvaluatorAttr(Match m)
        {
            var at = m.Groups[1].ToString();
            if (at == "border")
            {
                return m.ToString();
            }
            else
            {
                return null;
            }
        }
    }
}
