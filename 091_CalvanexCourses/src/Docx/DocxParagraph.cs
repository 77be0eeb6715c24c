/*
 * Renders a paragraph as an HTML p or heading element, built from a style and a list of child
 * elements. The constructor copies any first-line indent from the paragraph style onto the first
 * text run. GetTagName is called for both the opening and the closing tag, so the two always
 * match. The contents are the concatenated HTML of every run, in order.
 */
using System.Collections.Generic;
using System.Linq;

namespace Calvanex.Courses.Docx
{
    public class DocxParagraph : DocxElementBase
    {
        public DocxParagraph(DocxStyle style
            , IList<IDocxElement> runs
            , bool outlineFromRun)
        {
            Runs = runs;
            Style = style;
            // text indent cannot be possibly applied as a style, we need to enforce it at the run level
            if (Style != null && Style.FirstLineIndent.HasValue)
            {
                // Only the first DocxTextRun gets the indent, and a missing run style is created
                // for it. If the runs hold no text run, for example only images, the indent is not
                // applied anywhere.
                var firstLine = Runs.OfType<DocxTextRun>().FirstOrDefault();
                if (firstLine != null)
                {
                    if (firstLine.Style == null) firstLine.Style = new DocxPresentedStyle();
                    firstLine.Style.FirstLineIndent = Style.FirstLineIndent;
                }
            }
            OutlineFromRun = outlineFromRun;
        }


        public DocxStyle Style { get; private set; }
        public bool OutlineFromRun { get; private set; }
        public IEnumerable<IDocxElement> Runs { get; private set; }

        protected virtual string GetTagName()
        {
            // Outline level 0 gives h1, and levels above 5 are clamped, so level 7 gives h6. When
            // OutlineFromRun is true, a plain p is used even if a level is set.
            if (Style == null || !Style.OutlineLevel.HasValue || OutlineFromRun)
                return "p";
            // h1-h6 are supported
            var level = (int)System.Math.Min(Style.OutlineLevel.Value, 5);
            return string.Format(@"h{0}", level + 1);
        }

        protected virtual string GetAttributes()
        {
            // With a null Style the attribute is still written, as an empty style="".
            return string.Format(" style=\"{0}\"", Style != null ? Style.ToStyleDescription(false) : "");
        }

        public override string GetOpeningTagHtml()
        {
            return string.Format(@"<{0}{1}>", GetTagName(), GetAttributes());
        }

        public override string GetContentsHtml()
        {
            return string.Concat(Runs.Select(r => r.ToHtml()));
        }

        public override string GetClosingTagHtml()
        {
            return string.Format(@"</{0}>", GetTagName());
        }
    }
}
