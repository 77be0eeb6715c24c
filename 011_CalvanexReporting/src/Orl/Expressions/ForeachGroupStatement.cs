using System.Xml.Linq;

namespace Calvanex.Reporting.Orl.Expressions
{
	/// <summary>
	/// Описывает выражение для перечисления группы
	/// </summary>
	public class ForeachGroupStatement : ForeachStatementBase
	{
		/// <summary>
		/// Создает экземпляр класса
		/// </summary>
		/// <param name="row">Описывает строку</param>
		/// <param name="collection">Описывает коллекцию</param>
		/// <param name="alias">Описывает алиас</param>
		/// <param name="level">Описывает уровень</param>
		/// <param name="groupBy">Описывает группировку</param>
		/// <param name="mode">Описывает режим работы</param>
		public ForeachGroupStatement(XElement row, OrlExpression collection, string alias, string groupBy, int level, string mode)
			: base(row, collection, alias, level, mode)
		{
			// GroupBy is a dynamic LINQ expression over Alias, parsed later against the element
			// type of the collection.
			GroupBy = groupBy;
		}

		/// <summary>
		/// Возвращает выборку группы
		/// </summary>
		public string GroupBy { get; }

		/// <summary>
		/// Преобразует в перечисляемое выражение
		/// </summary>
		/// <returns>Перечисляемое выражение</returns>
		public override ForeachStatement ToForeachStatement()
		{
			// The copy keeps row, collection, alias, level and mode, but passes null as the fourth
			// argument and leaves out GroupBy. ForeachStep.GroupCollection applies the grouping
			// afterwards.
			return new ForeachStatement(Row, Collection, Alias, null, Level, Mode);
		}

		/// <summary>
		/// Преобразует в строку
		/// </summary>
		/// <returns>Представление в виде строки</returns>
		public override string ToString()
		{
			return string.Format("[Foreach {0} in {1} Group By {2}]", Alias, Collection, GroupBy);
		}
	}
}
