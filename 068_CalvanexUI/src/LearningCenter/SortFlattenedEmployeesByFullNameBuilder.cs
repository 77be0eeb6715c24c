/*
 * Builds a FlattenedEmployee sort key of Surname, Name and GivenName joined by spaces. When
 * GivenName is null or whitespace-only, the key is just "Surname Name".
 */
using Calvanex.Domain.LearningCenter.Entities;
using System;
using System.Linq.Expressions;

namespace Calvanex.UI.LearningCenter
{
    public class SortFlattenedEmployeesByFullNameBuilder : ViewModels.IExpressionBuilder
    {
        public LambdaExpression Build()
        {
            Expression<Func<FlattenedEmployee, string>> fullNameFieldName = e => e.GivenName == null || e.GivenName.Trim() == string.Empty ? e.Surname + " " + e.Name : e.Surname + " " + e.Name + " " + e.GivenName;
            return fullNameFieldName;
        }
    }
}
