/*
 * Builds new specifications by rewriting expression trees. Not negates a specification's body. And
 * and Or go through Compose, which maps the second expression's parameters onto the first's and
 * joins the two bodies. The result is a single lambda over the first specification's parameters.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using JALNOTIX.Core.Extensions;

namespace JALNOTIX.Core.Data.Specifications
{
    public static class SpecificationExtensions
    {
        public static Specification<T> Not<T>(this Specification<T> spec) where T : class
        {
            // The specification converts to its expression, which supplies the body and parameters
            // reused in the negated lambda.
            Expression<Func<T, bool>> expr = spec;
            return new ProxySpecification<T>(
                Expression.Lambda<Func<T, bool>>(
                    Expression.Not(expr.Body), expr.Parameters));
        }

        public static Specification<T> And<T>(this Specification<T> first, Specification<T> second) where T : class
        {
            return first.Compose(second, Expression.AndAlso);
        }

        public static Specification<T> Or<T>(this Specification<T> first, Specification<T> second) where T : class
        {
            return first.Compose(second, Expression.OrElse);
        }

        public static Specification<T> Compose<T>(
            this Specification<T> first,
            Specification<T> second,
            Func<Expression, Expression, Expression> expressionType) where T : class
        {
            Expression<Func<T, bool>> firstExpr = first;
            Expression<Func<T, bool>> secondExpr = second;
            var secondParameters = secondExpr.Parameters;

            // Parameters are paired by position: if the first uses o and the second x, then x.Age
            // in the second body becomes o.Age.
            var map = firstExpr.Parameters
                .Select((f, i) => new {f, s = secondParameters[i]})
                .ToDictionary(p => p.s, p => p.f);
            Expression newBody = ParameterRewriter.ReplaceParameters(map, secondExpr.Body);

            // And passes Expression.AndAlso and Or passes Expression.OrElse, so the joined
            // conditions short-circuit.
            return new ProxySpecification<T>(Expression.Lambda<Func<T, bool>>(expressionType(firstExpr.Body, newBody), firstExpr.Parameters));
        }
    }
}
