/*
 * Enums for Word document parts, table cell borders and alignment. Border None is bit 1, not 0, so
 * it combines like a side.
 */
using System;

namespace Calvanex.Courses.Docx {
	public enum DocumentStructureElementType {
		ParagraphItem,
		RunItem,
		Table,
		TableRow,
		TableCell,
		Content,
		ImageReference
	}

	[Flags]
	public enum DocxTableCellBorder {
		None = 1,
		Top = 2,
		Left = 4,
		Bottom = 8,
		Right = 16
	}

	public enum DocxTableCellVerticalAlign {
		Top,
		Middle,
		Bottom
	}

	public enum DocxTextAlign {
		Left,
		Right,
		Center,
		Justify
	}
}
