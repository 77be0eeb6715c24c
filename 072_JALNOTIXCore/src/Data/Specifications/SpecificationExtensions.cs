/*
 * Builds combined specifications by merging expression trees into one lambda, so the result stays
 * translatable by query providers.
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
            var condition = (Expression<Func<T, bool>>)spec;
            // Keeps the original parameters and negates only the body.
            return new ProxySpecification<T>(Expression.Lambda<Func<T, bool>>(Expression.Not(condition.Body), condition.Parameters));
        }

        public static Specification<T> And<T>(this Specification<T> first, Specification<T> second) where T : class
        {
            return first.Compose(second, Expression.AndAlso);
        }

        public static Specification<T> Or<T>(this Specification<T> first, Specification<T> second) where T : class
        {
            return first.Compose(second, Expression.OrElse);
        }

        public static Specification<T> Compose<T>(this Specification<T> first, Specification<T> second, Func<Expression, Expression, Expression> expressionType) where T : class
        {
            var firstExpr = (Expression<Func<T, bool>>)first;
            var secondExpr = (Expression<Func<T, bool>>)second;

            // Each lambda has its own parameter objects. The second one's parameters are mapped by
            // position onto the first's, so the second body can live under the first lambda.
            var map = firstExpr.Parameters.Select((f, i) => new { f, s = secondExpr.Parameters[i] })
                .ToDictionary(p => p.s, p => p.f);
            var secondBody = ParameterRewriter.ReplaceParameters(map, secondExpr.Body);

            // For a => a.X > 0 and b => b.Y, And gives a => a.X > 0 && a.Y. AndAlso and OrElse
            // short-circuit.
            return new ProxySpecification<T>(
                Expression.Lambda<Func<T, bool>>(expressionType(firstExpr.Body, secondBody), firstExpr.Parameters)
            );
        }
    }
}
