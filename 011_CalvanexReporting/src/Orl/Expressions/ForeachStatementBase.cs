using System.Linq;
using System.Xml.Linq;

namespace Calvanex.Reporting.Orl.Expressions
{
	/// <summary>
	/// Описывает базовое выражение для перечисления коллекции
	/// </summary>
	public abstract class ForeachStatementBase : OrlStatement
	{
		/// <summary>
		/// Преобразует в выражение для перечисления коллекции
		/// </summary>
		/// <returns>Выражение для перечисления коллекции</returns>
		public abstract ForeachStatement ToForeachStatement();

		/// <summary>
		/// Создает экземпляр класса
		/// </summary>
		/// <param name="row">Описывает строку</param>
		/// <param name="collection">Описывает коллекцию</param>
		/// <param name="alias">Описывает алиас</param>
		/// <param name="level">Описывает уровень</param>
		/// <param name="mode">Описывает режим</param>
		protected ForeachStatementBase(XElement row, OrlExpression collection, string alias, int level, string mode)
			: base(row.Elements(XName.Get("Cell", "urn:schemas-microsoft-com:office:spreadsheet")).First())
		{
			// The statement is bound to the row's first Cell element. A row with no cells makes
			// First throw before any of these fields are set.
			Level = level;
			Row = row;
			Collection = collection;
			Alias = alias;
			// Mode is kept as raw text, and ForeachStep.InitializeMods parses it.
			Mode = mode;
		}

		/// <summary>
		/// Возвращает уровень детализации
		/// </summary>
		public int Level { get; private set; }

		/// <summary>
		/// Возвращает повторяемую строку
		/// </summary>
		public System.Xml.Linq.XElement Row { get; private set; }

		/// <summary>
		/// Возвращает коллекцию
		/// </summary>
		public OrlExpression Collection { get; private set; }

		/// <summary>
		/// Возвращает и задает алиас коллекции
		/// </summary>
		public string Alias { get; private set; }

		/// <summary>
		/// Возвращает и задает режим
		/// </summary>
		public string Mode { get; private set; }

		/// <summary>
		/// Выполняет перечисление коллекции
		/// </summary>
		/// <param name="ctx">Описывает контекст выполнения</param>
		/// <param name="cell">Описывает ячейку</param>
		public override void Execute(ExecutionContext ctx, XElement cell)
		{
			// Only this statement's own cell value is cleared. ForeachStep carries out the
			// repetition, not this method.
			ClearValue(cell);
		}

		/// <summary>
		/// Выполняет перечисление коллекции
		/// </summary>
		/// <param name="ctx">Описывает контекст выполнения</param>
		/// <param name="cell">Описывает ячейку</param>
		/// <returns>Всегда возвращает null</returns>
		public override string ExecuteString(ExecutionContext ctx, XElement cell)
		{
			return null;
		}
	}
}
