/*
 * Specification that checks a value-type property lies between two bounds. Each bound is exclusive
 * by default and inclusive when its strict flag is false.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;

namespace JALNOTIX.Core.Data.Specifications
{
    public class RangeSpecification<TEntity, TValue> : Specification<TEntity>
        where TEntity : class
        where TValue : struct
    {
        private Expression<Func<TEntity, bool>> _expression;

        public RangeSpecification(Expression<Func<TEntity, TValue>> valueExpression, TValue leftBound, TValue rightBound, bool leftStrict = true, bool rightStrict = true)
        {
            // Only a plain property access is accepted, and fields and computed bodies throw
            // ArgumentException. The property must belong to TEntity, so x => x.Child.Value is
            // rejected.
            var memberExpression = valueExpression.Body as MemberExpression;
            if (memberExpression == null)
            {
                throw new ArgumentException("Should be property expression", "valueExpression");
            }
            var propertyInfo = memberExpression.Member as PropertyInfo;
            if (propertyInfo == null)
            {
                throw new ArgumentException("Should be property expression", "valueExpression");
            }

            // A new parameter is built and the property is read from it, so the caller's lambda
            // contributes only the PropertyInfo.
            var parameter = Expression.Parameter(typeof(TEntity), "o");
            var property = Expression.Property(parameter, propertyInfo);

            // The bounds enter the tree as member accesses on captured variables, taken from these
            // closure bodies, rather than as constants.
            Expression<Func<TValue>> leftExpression = () => leftBound;
            Expression<Func<TValue>> rightExpression = () => rightBound;

            var left = leftExpression.Body;
            var right = rightExpression.Body;

            // With bounds 1 and 10 and the defaults, this builds o.P > 1 && o.P < 10, which
            // excludes both ends. leftStrict false gives o.P >= 1 instead. The bounds are not
            // checked for order, so a left bound above the right matches nothing. TValue needs
            // comparison operators, or Expression throws InvalidOperationException.
            var leftCompare = leftStrict
                ? Expression.GreaterThan(property, left)
                : Expression.GreaterThanOrEqual(property, left);

            var rightCompare = rightStrict
                ? Expression.LessThan(property, right)
                : Expression.LessThanOrEqual(property, right);

            _expression = Expression.Lambda<Func<TEntity, bool>>(
                Expression.AndAlso(leftCompare, rightCompare),
                new[] { parameter });
        }
        protected override Expression<Func<TEntity, bool>> Condition
        {
            get
            {
                return _expression;
            }
        }
    }
}
