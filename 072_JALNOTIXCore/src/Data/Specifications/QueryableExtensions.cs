/*
 * Filters queryables with specifications written for a property's type.
 * AnonymousTypeSpecificationBuilder rewrites each one onto the source type before it reaches
 * Where.
 */
using System;
using System.Linq;
using System.Linq.Expressions;

namespace JALNOTIX.Core.Data.Specifications
{
    public static class QueryableExtensions
    {
        /// <summary>
        /// Работает только с 1 уровнем вложенности
        /// </summary>
        /// <typeparam name="TSource">Тип запроса</typeparam>
        /// <typeparam name="TSpecification"></typeparam>
        /// <typeparam name="TResult">Тип свойства, по которому идет проверка</typeparam>
        /// <param name="source"></param>
        /// <param name="propertyExpr">Свойство, по которому идет проверка</param>
        /// <param name="spec"></param>
        /// <returns></returns>
        public static IQueryable<TSource> WhereSpecification<TSource, TSpecification, TResult>(this IQueryable<TSource> source, Expression<Func<TSource, TResult>> propertyExpr,
            TSpecification spec)
            where TSource : class
            where TSpecification : Specification<TResult>
            where TResult : class
        {
            var spb = new AnonymousTypeSpecificationBuilder<TSource>();

            // The rewritten specification converts implicitly to the expression that
            // Queryable.Where takes, so the provider translates it like a handwritten lambda.
            return source.Where(spb.Spec(propertyExpr, spec));
        }

        public static IQueryable<TSource> WhereAnySpecification<TSource>(this IQueryable<TSource> source,
            Func<AnonymousTypeSpecificationBuilder<TSource>, System.Collections.Generic.IEnumerable<Specification<TSource>>> getSpecs)
            where TSource : class
        {
            var spb = new AnonymousTypeSpecificationBuilder<TSource>();

            // getSpecs is called once, and its sequence is enumerated once.
            var specs = getSpecs(spb);
            Specification<TSource> spec = null;
            foreach (var sp in specs)
            {
                if (spec == null)
                {
                    spec = sp;
                }
                else
                {
                    // The | operator nests two-way OrSpecifications. A, B and C become Or(Or(A,
                    // B), C), so a row matching any of them is kept.
                    spec |= sp;
                }
            }
            
            // An empty set of specifications filters everything out, so the result is empty rather
            // than the unfiltered source.
            if (spec == null)
                return source.Where(x => false);

            return source.Where(spec);
        }
    }
}
