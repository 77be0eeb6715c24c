/*
 * Builds an Employee sort key from the placement name. It falls back to an empty string when
 * Placement is null or its name is null, empty or whitespace.
 */
using System;
using System.Linq.Expressions;
using Calvanex.Domain.LearningCenter.Entities;

namespace Calvanex.UI.LearningCenter
{
    public class SortEmployeesByPlacementBuilder : ViewModels.IExpressionBuilder
    {
        public LambdaExpression Build()
        {
            Expression<Func<Employee, string>> placementFieldName = e => e.Placement == null ? "" : string.IsNullOrWhiteSpace(e.Placement.Name) ? "" : e.Placement.Name;
            return placementFieldName;
        }
    }
}
