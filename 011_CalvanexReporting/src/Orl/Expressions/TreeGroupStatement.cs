using System;
using System.Xml.Linq;

namespace Calvanex.Reporting.Orl.Expressions
{
	/// <summary>
	/// Описывает выражение для группы
	/// </summary>
	public class TreeGroupStatement : VariableDeclarationStatement
	{
		/// <summary>
		/// Создает экземпляр класса
		/// </summary>
		/// <param name="cell">Описывает ячейку</param>
		/// <param name="singleSelect">Указывает, нужно ли выбрать только одну группу</param>
		/// <param name="isInternal">Указывает, является ли переменная внутренней</param>
		/// <param name="name">Наименование</param>
		/// <param name="type">Тип</param>
		/// <param name="defaultValue">Значение по умолчанию</param>
		/// <param name="caption">Заголовок</param>
		/// <param name="statementMode">Способ установки значения</param>
		public TreeGroupStatement(XElement cell, bool singleSelect, bool isInternal, string name, Type type, OrlExpression defaultValue,
			OrlExpression caption, DeclarationStatementMode statementMode)
			: base(cell, isInternal, name, type, string.Empty, defaultValue, caption, statementMode, null, null)
		{
			// The base gets an empty type name and null functions and parameters. SingleSelect is
			// the only state added, and only this constructor can set it.
			SingleSelect = singleSelect;
		}

		/// <summary>
		/// Возвращает или задает признак, указывающий, нужно ли выбрать только одну группу
		/// </summary>
		public bool SingleSelect { get; private set; }
	}
}
