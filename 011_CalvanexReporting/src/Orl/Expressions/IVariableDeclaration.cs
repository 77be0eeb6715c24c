using System;

namespace Calvanex.Reporting.Orl.Expressions
{
    /// <summary>
    /// Caption and DefaultValue are expressions to evaluate, not fixed values; Type gives the
    /// variable's CLR type.
    /// </summary>
    public interface IVariableDeclaration
    {
        /// <summary>
        /// Выражение получения заголовка
        /// </summary>
        OrlExpression Caption { get; }

        /// <summary>
        /// Значение по умолчанию
        /// </summary>
        OrlExpression DefaultValue { get; }

        /// <summary>
        /// Имя объявленной переменной
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Тип объявленной переменной
        /// </summary>
        Type Type { get; }

        /// <summary>
        /// Переменная является внутренней
        /// </summary>
        bool IsInternal { get; }
    }
}
