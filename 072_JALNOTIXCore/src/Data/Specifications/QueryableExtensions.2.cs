/*
 * Filters queryables by specifications written for a related type. ParameterToLambdaRewriter fuses
 * a property path such as o => o.Customer with a specification on the customer's type, replacing
 * the specification's parameter with the path. The result is one predicate on the source type,
 * which AnonymousTypeSpecificationBuilder wraps as a specification. WhereAnySpecification joins
 * several such specifications with OR.
 */
using System;
using System.Linq;
using System.Linq.Expressions;

namespace JALNOTIX.Core.Data.Specifications
{
    public static class QueryableExtensions
    {
        public static IQueryable<TSource> WhereSpecification<TSource, TSpecification, TResult>(this IQueryable<TSource> source, Expression<Func<TSource, TResult>> propertyExpr, TSpecification spec)
            where TSource : class
            where TSpecification : Specification<TResult> where TResult : class
        {
            var builder = new AnonymousTypeSpecificationBuilder<TSource>();
            return source.Where(builder.Spec(propertyExpr, spec));
        }

        /// <summary>
        /// The callback receives a builder and returns the specifications to combine; any of them
        /// matching is enough.
        /// </summary>
        public static IQueryable<TSource> WhereAnySpecification<TSource>(this IQueryable<TSource> source, Func<AnonymousTypeSpecificationBuilder<TSource>, System.Collections.Generic.IEnumerable<Specification<TSource>>> getSpecs) where TSource : class
        {
            var builder = new AnonymousTypeSpecificationBuilder<TSource>();
            
            var specs = getSpecs(builder);
            Specification<TSource> composedSpec = null;
            foreach (var spec in specs)
            {
                if (composedSpec == null)
                {
                    composedSpec = spec;
                }
                else
                {
                    // Each further specification is joined to the running result with
                    // Specification's | operator.
                    composedSpec |= spec;
                }
            }

            if (composedSpec == null)
            {
                // An empty list matches nothing: the query gets an always-false filter rather than
                // no filter.
                return source.Where(x => false);
            }

            return source.Where(composedSpec);
        }
    }

    public class ParameterToLambdaRewriter : Extensions.ExpressionVisitor
    {
        private readonly ParameterExpression _parameter;
        private readonly Expression _lambda;

        public ParameterToLambdaRewriter(ParameterExpression parameter, Expression lambda)
        {
            _parameter = parameter;
            _lambda = lambda;
        }

        /// <summary>
        /// Each occurrence of the target parameter is replaced by the stored expression; other
        /// parameters are visited normally.
        /// </summary>
        protected override Expression VisitParameter(ParameterExpression parameterExpression)
        {
            if (!parameterExpression.Equals(_parameter))
            {
                return base.VisitParameter(parameterExpression);
            }

            return _lambda;
        }

        /// <summary>
        /// For lambda o =&gt; o.Customer and expression c =&gt; c.Active, every c becomes
        /// o.Customer, giving o =&gt; o.Customer.Active.
        /// </summary>
        public static Expression<Func<TSource, bool>> ReplaceParametersToLambda<TSource, TProp>(Expression<Func<TSource, TProp>> lambda, Expression<Func<TProp, bool>> expression)
        {
            Expression newExpr = new ParameterToLambdaRewriter(expression.Parameters.First(), lambda.Body).Visit(expression);
            // Only the rewritten body is kept and wrapped again with the property path's first
            // parameter, so the result takes the source type.
            return Expression.Lambda<Func<TSource, bool>>(((LambdaExpression)newExpr).Body, lambda.Parameters.First());
        }
     }

    public class AnonymousTypeSpecificationBuilder<TSource> where TSource : class
    {
        public Specification<TSource> Spec<TResult, TSpecification>(Expression<Func<TSource, TResult>> propertyExpr, TSpecification spec)
            where TResult : class
            where TSpecification : Specification<TResult>
        {
            return new ProxySpecification<TSource>(ParameterToLambdaRewriter.ReplaceParametersToLambda(propertyExpr, spec));
        }
    }

}
