using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Calvanex.Reporting.Orl.Expressions
{
	/// <summary>
	/// Описывает выражение объявления переменной по провадйеру
	/// </summary>
	public class ProviderVariableDeclarationStatement : VariableDeclarationStatement
	{
		/// <summary>
		/// Создания экземпляр класса
		/// </summary>
		/// <param name="cell">Описывает ячейку</param>
		/// <param name="isInternal">Указывает, является ли переменная внутренней</param>
		/// <param name="name">Наименование</param>
		/// <param name="typeName">Имя типа</param>
		/// <param name="provider">Провайдер</param>
		/// <param name="statementMode">Способ установки значения</param>
		/// <param name="defaultValue">Значение по умолчанию</param>
		/// <param name="caption">Заголовок</param>
		/// <param name="functions">Функции</param>
		/// <param name="parameters">Параметры</param>
		public ProviderVariableDeclarationStatement(XElement cell, bool isInternal, string name, string typeName,
			Func<object> provider, DeclarationStatementMode statementMode, OrlExpression defaultValue,
			OrlExpression caption, List<string> functions, List<string> parameters)
			: base(cell, isInternal, name, typeof(object), typeName, defaultValue, caption, statementMode, functions, parameters)
		{
			// The declared type is always object, and the real type exists only as the typeName
			// text. The provider delegate is stored as given and is not invoked here.
			Provider = provider;
		}

		/// <summary>
		/// Возвращает провайдер
		/// </summary>
		public Func<object> Provider { get; private set; }
	}
}
