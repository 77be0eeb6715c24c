/*
 * Expression visitor that replaces every occurrence of one parameter with a given expression.
 * ReplaceParametersToLambda uses it to join a selector x => x.Prop with a predicate p => p.Name ==
 * "a" into x => x.Prop.Name == "a".
 */
using System;
using System.Linq;
using System.Linq.Expressions;

namespace JALNOTIX.Core.Data.Specifications
{
    public class ParameterToLambdaRewriter : JALNOTIX.Core.Extensions.ExpressionVisitor
    {
        private readonly ParameterExpression _parameter;
        private readonly Expression _lambda;

        public ParameterToLambdaRewriter(ParameterExpression parameter, Expression lambda)
        {
            _parameter = parameter;
            _lambda = lambda;
        }

        protected override Expression VisitParameter(ParameterExpression parameterExpression)
        {
            // Other parameters, including the outer lambda's own, pass through unchanged.
            if (!parameterExpression.Equals(_parameter))
            {
                return base.VisitParameter(parameterExpression);

            }

            return _lambda;
        }

        public static Expression<Func<TSource, bool>> ReplaceParametersToLambda<TSource, TProp>(Expression<Func<TSource, TProp>> lambda, Expression<Func<TProp, bool>> expression)
        {
            var body = new ParameterToLambdaRewriter(expression.Parameters.First(), lambda.Body)
                .Visit(expression);

            // Takes the body of the rewritten predicate and wraps it in a new lambda over the
            // selector's first parameter, so the result takes TSource.
            return Expression.Lambda<Func<TSource, bool>>(((LambdaExpression) body).Body, lambda.Parameters.First());
        }
    }
}
