// Stand-in for ServiceStack's HTML tag builder (ServiceStack.Html.TagBuilder), written for this back
// end from what its callers use: a tag name, attributes merged from a dictionary, inner text
// (HTML-encoded) and the rendered element from ToString().
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;

namespace ServiceStack.Html
{
    public class TagBuilder
    {
        public TagBuilder(string tagName)
        {
            if (string.IsNullOrEmpty(tagName)) throw new ArgumentException("tagName");
            TagName = tagName;
            Attributes = new SortedDictionary<string, string>(StringComparer.Ordinal);
        }

        public string TagName { get; private set; }

        public IDictionary<string, string> Attributes { get; private set; }

        public string InnerHtml { get; set; }

        /// <summary>Adds the attributes the tag does not have yet.</summary>
        public void MergeAttributes<TKey, TValue>(IDictionary<TKey, TValue> attributes)
        {
            if (attributes == null) return;
            foreach (var pair in attributes)
            {
                var key = Convert.ToString(pair.Key);
                if (!Attributes.ContainsKey(key))
                    Attributes[key] = Convert.ToString(pair.Value);
            }
        }

        public void SetInnerText(string innerText)
        {
            InnerHtml = HttpUtility.HtmlEncode(innerText);
        }

        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append('<').Append(TagName);
            foreach (var attribute in Attributes)
                sb.Append(' ').Append(attribute.Key).Append("=\"").Append(HttpUtility.HtmlAttributeEncode(attribute.Value)).Append('"');
            sb.Append('>').Append(InnerHtml).Append("</").Append(TagName).Append('>');
            return sb.ToString();
        }
    }
}
