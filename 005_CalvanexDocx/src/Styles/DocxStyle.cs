using System.Collections.Generic;

namespace Calvanex.Docx.Styles
{
    /// <summary>
    /// The formatting of a paragraph or a run; unset values (null) are not written.
    /// </summary>
    public class DocxStyle
    {
        public bool? Bold { get; set; }

        public bool? Italic { get; set; }

        public bool? Underline { get; set; }

        public int? OutlineLevel { get; set; }

        public DocxTextAlign? TextAlign { get; set; }

        /// <summary>
        /// In points; negative for a hanging indent.
        /// </summary>
        public int? FirstLineIndent { get; set; }

        /// <summary>
        /// The CSS of the style; alignment only for a paragraph (not a run).
        /// </summary>
        public string ToStyleDescription(bool isRun)
        {
            var result = new List<string>();
            if (Bold == true) result.Add("font-weight:bold");
            if (Italic == true) result.Add("font-style:italic");
            if (Underline == true) result.Add("text-decoration:underline");
            if (!isRun && TextAlign.HasValue) result.Add("text-align:" + TextAlign.Value.ToString().ToLower());
            if (FirstLineIndent.HasValue) result.Add("text-indent:" + FirstLineIndent.Value + "pt");
            return string.Join(";", result);
        }
    }

    /// <summary>
    /// A style made for presentation alone, not read from the document's styles.
    /// </summary>
    public class DocxPresentedStyle : DocxStyle
    {
    }
}
