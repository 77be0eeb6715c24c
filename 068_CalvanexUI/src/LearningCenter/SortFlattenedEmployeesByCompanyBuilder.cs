/*
 * Builds a FlattenedEmployee sort key from CompanyName as it stands. Nulls and blanks pass through
 * unchanged, with no empty-string mapping.
 */
using Calvanex.Domain.LearningCenter.Entities;
using System;
using System.Linq.Expressions;

namespace Calvanex.UI.LearningCenter
{
    public class SortFlattenedEmployeesByCompanyBuilder : ViewModels.IExpressionBuilder
    {
        public LambdaExpression Build()
        {
            Expression<Func<FlattenedEmployee, string>> companyFieldName = e => e.CompanyName;
            return companyFieldName;
        }
    }
}
