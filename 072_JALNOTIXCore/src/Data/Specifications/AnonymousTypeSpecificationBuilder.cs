/*
 * Lifts a specification written for a property's type onto the type that owns the property. For
 * example, a spec on Address used with x => x.Address becomes a condition on x.
 */
using System;
using System.Linq.Expressions;

namespace JALNOTIX.Core.Data.Specifications
{
    public class AnonymousTypeSpecificationBuilder<TSource> where TSource : class
    {
        public Specification<TSource> Spec<TResult, TSpecification>(Expression<Func<TSource, TResult>> propertyExpr, TSpecification spec) where TResult : class where TSpecification : Specification<TResult>
        {
            return new ProxySpecification<TSource>(ParameterToLambdaRewriter.ReplaceParametersToLambda(propertyExpr, spec));
        }
    }
}
