/*
 * Builds an Employee sort key from the company name. It falls back to an empty string when Company
 * is null or its name is null, empty or whitespace.
 */
using System;
using System.Linq.Expressions;
using Calvanex.Domain.LearningCenter.Entities;

namespace Calvanex.UI.LearningCenter
{
    public class SortEmployeesByCompanyBuilder : ViewModels.IExpressionBuilder
    {
        public LambdaExpression Build()
        {
            Expression<Func<Employee, string>> companyFieldName = e => e.Company == null ? "" : string.IsNullOrWhiteSpace(e.Company.Name) ? "" : e.Company.Name;
            return companyFieldName;
        }
    }
}
