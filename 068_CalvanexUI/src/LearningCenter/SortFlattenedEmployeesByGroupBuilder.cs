/*
 * Builds a FlattenedEmployee sort key from GroupName as it stands. Null or blank values are not
 * mapped to an empty string.
 */
using Calvanex.Domain.LearningCenter.Entities;
using System;
using System.Linq.Expressions;

namespace Calvanex.UI.LearningCenter
{
    public class SortFlattenedEmployeesByGroupBuilder : ViewModels.IExpressionBuilder
    {
        public LambdaExpression Build()
        {
            Expression<Func<FlattenedEmployee, string>> groupFieldName = e => e.GroupName;
            return groupFieldName;
        }
    }
}
