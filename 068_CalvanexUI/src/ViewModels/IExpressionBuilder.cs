/*
 * A contract for objects that build a lambda expression tree on demand, returned untyped.
 */
using System.Linq.Expressions;

namespace Calvanex.UI.ViewModels
{
    public interface IExpressionBuilder
    {
        LambdaExpression  Build();
    }
}
