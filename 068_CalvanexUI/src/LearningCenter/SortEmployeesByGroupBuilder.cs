/*
 * Builds an Employee sort key read straight from Group.Name. Unlike the company and placement
 * builders, it does not map a missing value to an empty string.
 */
using System;
using System.Linq.Expressions;
using Calvanex.Domain.LearningCenter.Entities;

namespace Calvanex.UI.LearningCenter
{
    public class SortEmployeesByGroupBuilder : ViewModels.IExpressionBuilder
    {
        public LambdaExpression Build()
        {
            Expression<Func<Employee, string>> groupFieldName = g => g.Group.Name;
            return groupFieldName;
        }
    }
}
