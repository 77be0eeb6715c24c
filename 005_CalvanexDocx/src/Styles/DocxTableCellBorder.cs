/*
 * Bit flags naming which cell sides get a border; combine them with |.
 */
using System;

namespace Calvanex.Docx.Styles
{
    [Flags]
    public enum DocxTableCellBorder
    {
        None = 1,
        Top = 2,
        Left = 4,
        Bottom = 8,
        Right = 16
    }
}
