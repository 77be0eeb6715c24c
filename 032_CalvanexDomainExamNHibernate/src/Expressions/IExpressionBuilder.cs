using System.Linq.Expressions;

namespace Calvanex.Domain.Exam.NHibernate.Expressions
{
    /// <summary>
    /// Предоставляет методы для построения выражения, получаемого лямбда-выражения
    /// </summary>
    public interface IExpressionBuilder
    {
        /// <summary>
        /// Создаёт выражения
        /// </summary>
        LambdaExpression Build();
    }
}
