/*
 * Turns Open XML paragraph formatting into the library's own values. It reads text alignment from
 * a paragraph's or a style's justification, the first-line indent in points, and the outline level
 * through a fallback chain: paragraph, then style, then first text run. Each reader returns null
 * when the property is absent, so callers can tell an unset value from a default one.
 */
using System.Collections.Generic;
using System.Linq;
using Calvanex.Docx.Elements;
using Calvanex.Docx.Styles;
using DocumentFormat.OpenXml.Wordprocessing;

namespace Calvanex.Docx.Helpers
{
    public static class ParagraphHelper
    {
        public static DocxTextAlign? GetTextAlign(Paragraph paragraph)
        {
            return GetTextAlign(paragraph.ParagraphProperties?.Justification);
        }

        public static DocxTextAlign? GetTextAlign(Style style)
        {
            return GetTextAlign(style.StyleParagraphProperties?.Justification);
        }

        /// <summary>
        /// Both public overloads end here. End counts as right and Distribute as justify, while
        /// Left, Start and any other value fall to Left.
        /// </summary>
        private static DocxTextAlign? GetTextAlign(Justification justification)
        {
            if (justification?.Val == null)
            {
                return null;
            }

            switch (justification.Val.Value)
            {
                case JustificationValues.Right:
                case JustificationValues.End:
                    return DocxTextAlign.Right;
                case JustificationValues.Center:
                    return DocxTextAlign.Center;
                case JustificationValues.Both:
                case JustificationValues.Distribute:
                    return DocxTextAlign.Justify;
                default:
                    return DocxTextAlign.Left;
            }
        }

        /// <summary>
        /// The first line indent in points (twentieths of a point in the document); negative for
        /// a hanging indent.
        /// </summary>
        public static int? GetIndentation(Paragraph paragraph)
        {
            var indentation = paragraph.ParagraphProperties?.Indentation;
            // FirstLine wins when both it and Hanging parse. A value that is missing or not
            // numeric fails TryParse and falls through. Integer division truncates toward zero: a
            // first line of 370 gives 18, and a hanging indent of 370 gives -18.
            if (int.TryParse(indentation?.FirstLine?.Value, out var firstLine))
            {
                return firstLine / 20;
            }

            if (int.TryParse(indentation?.Hanging?.Value, out var hanging))
            {
                return -hanging / 20;
            }

            return null;
        }

        /// <summary>
        /// The paragraph's own outline level, else its style's, else that of its first text run
        /// (a run in a heading's character style): then textBelongsToList is set.
        /// </summary>
        public static int? GetOutlineLevel(Paragraph paragraph, DocxStyle style, IEnumerable<IDocxElement> runs, out bool textBelongsToList)
        {
            textBelongsToList = false;
            var own = paragraph.ParagraphProperties?.OutlineLevel?.Val;
            if (own != null)
            {
                return own.Value;
            }

            if (style?.OutlineLevel != null)
            {
                return style.OutlineLevel;
            }

            // Only the first DocxTextRun is checked. If it has no style or no level, the result is
            // null and textBelongsToList stays false. The runs are enumerated only when the
            // paragraph and style give no level.
            var runLevel = runs.OfType<DocxTextRun>().FirstOrDefault()?.Style?.OutlineLevel;
            textBelongsToList = runLevel != null;
            return runLevel;
        }
    }
}
