namespace Calvanex.UI.ViewModels
{
    using System.Linq.Expressions;

    public interface IExpressionBuilder
    {
        LambdaExpression Build();
    }
}
