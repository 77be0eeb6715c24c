/*
 * Builds a FlattenedEmployee sort key from PlacementName as it stands. Null or blank values are
 * not mapped to an empty string here.
 */
using Calvanex.Domain.LearningCenter.Entities;
using System;
using System.Linq.Expressions;

namespace Calvanex.UI.LearningCenter
{
    public class SortFlattenedEmployeesByPlacementBuilder : ViewModels.IExpressionBuilder
    {
        public LambdaExpression Build()
        {
            Expression<Func<FlattenedEmployee, string>> placementFieldName = e => e.PlacementName;
            return placementFieldName;
        }
    }
}
