using System.Xml.Linq;

namespace Calvanex.Reporting.Orl.Expressions
{
	/// <summary>
	/// Пустое выражение
	/// </summary>
	public class EmptyLineStatement : OrlStatement
	{
		/// <summary>
		/// Создает экземпляр класса
		/// </summary>
		/// <param name="cell">Описывает ячейку</param>
		public EmptyLineStatement(XElement cell) : base(cell)
		{
		}

		/// <summary>
		/// Выполняет пустое выражение
		/// </summary>
		/// <param name="ctx">Описывает контекст выполнения</param>
		/// <param name="cell">Описывает ячейку</param>
		public override void Execute(ExecutionContext ctx, XElement cell)
		{
			// The cell is blanked, but a row that starts with this statement still passes
			// XmlHelper.RowHasData. It is written as a deliberate empty line instead of being
			// dropped.
			ClearValue(cell);
		}

		/// <summary>
		/// Выполняет пустое выражение
		/// </summary>
		/// <param name="ctx">Описывает контекст выполнения</param>
		/// <param name="cell">Описывает ячейку</param>
		/// <returns>Всегда возвращает null</returns>
		public override string ExecuteString(ExecutionContext ctx, XElement cell)
		{
			return null;
		}

		/// <summary>
		/// Преобразует в строку
		/// </summary>
		/// <returns>Представление в виде строки</returns>
		public override string ToString()
		{
			return string.Format("[EmptyLine]");
		}
	}
}
