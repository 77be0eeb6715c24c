/*
 * Rewrites an expression tree so that each parameter found in the map is replaced by the parameter
 * it maps to. Every other node is handled by the base visitor, and ReplaceParameters does the
 * whole rewrite in one call.
 */
using System.Collections.Generic;
using System.Linq.Expressions;

namespace JALNOTIX.Core.Data.Specifications
{
    /// <summary>
    /// Replaces the parameters of an expression by the ones they are mapped to.
    /// </summary>
    public class ParameterRewriter : JALNOTIX.Core.Extensions.ExpressionVisitor
    {
        private readonly Dictionary<ParameterExpression, ParameterExpression> _map;

        public ParameterRewriter(Dictionary<ParameterExpression, ParameterExpression> map)
        {
            // A null map becomes an empty one, so the rewrite then replaces no parameter.
            _map = map ?? new Dictionary<ParameterExpression, ParameterExpression>();
        }

        public static Expression ReplaceParameters(Dictionary<ParameterExpression, ParameterExpression> map, Expression expression)
        {
            return new ParameterRewriter(map).Visit(expression);
        }

        protected override Expression VisitParameter(ParameterExpression parameterExpression)
        {
            ParameterExpression replacement;
            // The lookup uses reference equality, so a different parameter with the same name and
            // type is not replaced.
            if (_map.TryGetValue(parameterExpression, out replacement))
                parameterExpression = replacement;
            return base.VisitParameter(parameterExpression);
        }
    }
}
