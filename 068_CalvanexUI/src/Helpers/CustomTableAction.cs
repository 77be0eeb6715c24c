/*
 * Builds a JavaScript constructor call, new TableAction(handler, confirm, text, options), as a
 * string from C# settings. The constructors turn anonymous objects for style and HTML attributes
 * into dictionaries. ToString then serializes them into an options object literal holding attrs,
 * style and disabled, in that order. Confirm, Text and dictionary values are
 * JavaScript-string-encoded, while Handler and dictionary keys are written as given.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace Calvanex.UI.Helpers
{
    public class CustomTableAction : TableAction
    {
        /// <summary>
        /// Written unquoted into the script, so it must be a JavaScript expression such as a
        /// function name.
        /// </summary>
        public string Handler { get; private set; }
        public string Confirm { get; private set; }
        public string Text { get; private set; }
        public IDictionary<string, object> Style { get; private set; }
        /// <summary>
        /// Only the five-argument constructor sets this; otherwise it stays null and GetAttributes
        /// omits attrs.
        /// </summary>
        protected IDictionary<string, object> Attributes { get; private set; }
        
        public bool Disabled { get; set; }

        public CustomTableAction(string handler, string confirm = null, string text = null, object style = null)
        {
            Handler = handler;
            Confirm = confirm;
            Text = text;
            // MVC turns underscores in property names into hyphens, so new { data_id = 1 } yields
            // key "data-id". A null style gives an empty dictionary, which GetStyles skips.
            Style = HtmlHelper.AnonymousObjectToHtmlAttributes(style);
        }

        /// <summary>
        /// Chains to the primary constructor with a null style, leaving Style empty.
        /// </summary>
        public CustomTableAction(string handler, string confirm, string text)
            : this(handler, confirm, text, null)
        {
        }

        public CustomTableAction(string handler, string confirm, string text, object style, object htmlAttributes)
            : this(handler, confirm, text, style)
        {
            Attributes = HtmlHelper.AnonymousObjectToHtmlAttributes(htmlAttributes);
        }

        public override string ToString()
        {
            var attrs = GetAttributes();
            var style = GetStyles();

            var opts = new List<string>();
            if (!string.IsNullOrWhiteSpace(attrs))
                opts.Add(attrs);

            if (!string.IsNullOrWhiteSpace(style))
                opts.Add(style);

            // Always appended, so the options literal is never empty: with no attrs or style it is
            // {disabled:false}.
            opts.Add("disabled:" + Disabled.ToString().ToLower());

            // Example: handler onEdit, confirm "Sure?", text "Edit" and style color red give new
            // TableAction(onEdit, 'Sure?', 'Edit', {style:{'color':'red'},disabled:false}).
            return string.Format("new TableAction({0}, {1}, '{2}', {3})",
                Handler,
                string.IsNullOrEmpty(Confirm) ? "null" : "'" + JsEncode(Confirm) + "'",
                JsEncode(Text),
                "{"+string.Join(",", opts)+"}");
        }

        private string GetAttributes()
        {
            if (Attributes != null && Attributes.Count > 0)
                return "attrs:{" + string.Join(",", Attributes.Select(p => string.Format("'{0}':'{1}'", p.Key, JsEncode(p.Value)))) + "}";

            return null;
        }

        private string GetStyles()
        {
            if (Style != null && Style.Count > 0)
                return "style:{" + string.Join(",", Style.Select(p => string.Format("'{0}':'{1}'", p.Key, JsEncode(p.Value)))) + "}";

            return null;
        }

        /// <summary>
        /// A null value is passed on as null, which the encoder turns into an empty string, so a
        /// null Text renders as ''.
        /// </summary>
        private static string JsEncode(object value)
        {
            return HttpUtility.JavaScriptStringEncode(value == null ? null : value.ToString());
        }
    }
}
