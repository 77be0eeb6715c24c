namespace JALNOTIX.Core.Extensions
{
    /// <summary>
    /// The expression visitor the platform's rewriters derive from: the framework's own.
    /// </summary>
    public abstract class ExpressionVisitor : System.Linq.Expressions.ExpressionVisitor
    {
    }
}
