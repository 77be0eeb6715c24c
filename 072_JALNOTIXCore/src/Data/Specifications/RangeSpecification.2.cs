/*
 * Specification that tests whether a property of the entity lies between two bounds, each one
 * strict or inclusive. The constructor accepts only a property access as the lambda body. It
 * rebuilds that access on a new parameter and joins the two comparisons with AndAlso, and the
 * stored expression is returned as the condition.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;

namespace JALNOTIX.Core.Data.Specifications
{
    public class RangeSpecification<TEntity, TValue> : Specification<TEntity> where TEntity : class where TValue : struct
    {
        private Expression<Func<TEntity, bool>> _expression;

        public RangeSpecification(Expression<Func<TEntity, TValue>> valueExpression, TValue leftBound, TValue rightBound, bool leftStrict = true, bool rightStrict = true)
        {
            // A body that is not a member access, such as a method call or a conversion, is
            // rejected here; a field access is rejected below.
            var memberExpression = valueExpression.Body as MemberExpression ;
            if (memberExpression == null)
            {
                throw new ArgumentException("Should be property expression", "valueExpression");
            }

            var propertyInfo = memberExpression.Member as PropertyInfo;
            if (propertyInfo == null)
            {
                throw new ArgumentException("Should be property expression", "valueExpression");
            }

            ParameterExpression parameter = Expression.Parameter(typeof (TEntity), "o");
            var propertyAccesExpression = Expression.Property(parameter, propertyInfo);
            // The bounds are taken from closures, so they appear in the tree as accesses to
            // captured variables, not constants.
            var leftBoundExpression = ((Expression<Func<TValue>>) (() => leftBound)).Body;
            var rightBoundExpression = ((Expression<Func<TValue>>)(() => rightBound)).Body;

            // With bounds 1 and 5 and the defaults, the condition is o.P > 1 && o.P < 5; with
            // leftStrict false it becomes o.P >= 1 && o.P < 5.
            var gt = leftStrict ? Expression.GreaterThan(propertyAccesExpression, leftBoundExpression) : Expression.GreaterThanOrEqual(propertyAccesExpression, leftBoundExpression);
            var lt = rightStrict ? Expression.LessThan(propertyAccesExpression, rightBoundExpression) : Expression.LessThanOrEqual(propertyAccesExpression, rightBoundExpression);
            _expression = Expression.Lambda<Func<TEntity, bool>>(Expression.AndAlso(gt, lt), parameter);
        }
        protected override Expression<Func<TEntity, bool>> Condition
        {
            get
            {
                // Each read returns the same expression built once by the constructor.
                return _expression;
            }
        }
    }
}
