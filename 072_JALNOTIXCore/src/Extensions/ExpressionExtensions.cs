using System;
using System.Linq.Expressions;

namespace JALNOTIX.Core.Extensions
{
    public static class ExpressionExtensions
    {
        #region Method(s)

        /// <summary>
        /// Creates an Expression[Action[TEntity,TProperty]] that assigns a value to a property.
        /// </summary>
        /// <typeparam name="TEntity">The type of the 1st param of the resulting action.</typeparam>
        /// <typeparam name="TProperty">The type of the 2nd param of the resulting action.</typeparam>
        /// <param name="sourceExpression">An expression that extracts a MemberExpression from the entity (1st argument).</param>
        public static Expression<Action<TEntity, TProperty>> CreateAssignExpression<TEntity, TProperty>(this Expression<Func<TEntity, TProperty>> sourceExpression)
        {
            // Only a direct member access such as x => x.Name is accepted. A body wrapped in a
            // conversion throws InvalidOperationException instead.
            MemberExpression memberExpression = sourceExpression.Body.ExtractMemberExpression();
            if (memberExpression == null)
            {
                return null;
            }

            // Builds (entity, value) => entity.Member = value. The member expression still refers
            // to the source lambda's parameter, so that same parameter must be reused as the first
            // argument. The member must be writable or Expression.Assign throws.
            ParameterExpression parameterExpression = Expression.Parameter(typeof(TProperty), "value"); 
            return Expression.Lambda<Action<TEntity, TProperty>>(Expression.Assign(memberExpression, parameterExpression), sourceExpression.Parameters[0], parameterExpression);
        }

        private static MemberExpression ExtractMemberExpression(this Expression expression)
        {
            if (expression == null)
            {
                throw new ArgumentNullException("expression");
            }

            MemberExpression memberExpression = expression as MemberExpression;
            if (memberExpression != null)
            {
                return memberExpression;
            }

            throw new InvalidOperationException(string.Format("Specified expression is not of type {0}", typeof(MemberExpression).FullName));
        }

        #endregion Method(s)
    }
}
