/*
 * Reads table cell borders and vertical alignment from Open XML into the library's values.
 */
using Calvanex.Docx.Styles;
using DocumentFormat.OpenXml.Wordprocessing;

namespace Calvanex.Docx.Helpers
{
    public static class TableCellHelper
    {
        public static bool HasBorder(BorderType border)
        {
            // A border with no Val counts as absent, as do Nil and None; any other value is a
            // visible border.
            return border?.Val != null && border.Val.Value != BorderValues.Nil && border.Val.Value != BorderValues.None;
        }

        public static DocxTableCellVerticalAlign GetVerticalAlign(TableCellVerticalAlignment alignment)
        {
            // A missing alignment reads as Top, the same as an explicit top.
            if (alignment?.Val == null)
            {
                return DocxTableCellVerticalAlign.Top;
            }

            switch (alignment.Val.Value)
            {
                case TableVerticalAlignmentValues.Center:
                    return DocxTableCellVerticalAlign.Middle;
                case TableVerticalAlignmentValues.Bottom:
                    return DocxTableCellVerticalAlign.Bottom;
                default:
                    return DocxTableCellVerticalAlign.Top;
            }
        }
    }
}
