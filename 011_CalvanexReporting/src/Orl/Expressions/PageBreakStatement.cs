using System;
using System.Xml.Linq;

namespace Calvanex.Reporting.Orl.Expressions
{
	/// <summary>
	/// Описывает выражение для разрыва страницы
	/// </summary>
	public class PageBreakStatement : OrlStatement
	{
		/// <summary>
		/// Создает экземпляр класса
		/// </summary>
		/// <param name="cell">Описывает ячейку</param>
		/// <param name="cellIndex">Номер ячейки</param>
		public PageBreakStatement(XElement cell, int cellIndex) : base(cell)
		{
			CellIndex = cellIndex;
			// A new Guid for each instance tells breaks apart, also in ToString, even when two of
			// them share a cell index.
			PageBreakId = Guid.NewGuid();
		}

		/// <summary>
		/// Возвращает номер ячейки
		/// </summary>
		public int CellIndex { get; private set; }

		/// <summary>
		/// Возвращает номер разрыва страницы
		/// </summary>
		public Guid PageBreakId { get; private set; }

		/// <summary>
		/// Выполняет разрыв страницы
		/// </summary>
		/// <param name="ctx">Описывает контекст выполнения</param>
		/// <param name="cell">Описывает ячейку</param>
		public override void Execute(ExecutionContext ctx, XElement cell)
		{
			ClearValue(cell);
			ctx.InsertPageBreak(this);
		}

		/// <summary>
		/// Выполняет разрыв страницы
		/// </summary>
		/// <param name="ctx">Описывает контекст выполнения</param>
		/// <param name="cell">Описывает ячейку</param>
		/// <returns>Всегда возвращает null</returns>
		public override string ExecuteString(ExecutionContext ctx, XElement cell)
		{
			// Registers the break as Execute does, but without clearing the cell.
			ctx.InsertPageBreak(this);
			return null;
		}

		/// <summary>
		/// Преобразует в строку
		/// </summary>
		/// <returns>Представление в виде строки</returns>
		public override string ToString()
		{
			return string.Format("[PageBreak#{0}]", PageBreakId);
		}
	}
}
