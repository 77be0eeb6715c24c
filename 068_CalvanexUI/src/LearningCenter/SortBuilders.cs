/*
 * Each class returns a fixed key-selector lambda for one table column, so a TableViewModel can
 * register it in SortingHandlers in place of the reflection fallback that reads a public property
 * by name. Builders over Group and Employee read related names, and the AggregatedAttemptView
 * builders turn the company, or the pass and finish state, into strings.
 */
using System;
using System.Linq.Expressions;
using Calvanex.Core;
using Calvanex.Core.Mvc;
using Calvanex.UI.ViewModels;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Domain.LearningCenter.NotPersisted;
using Calvanex.Domain.LearningCenter.Reporting;

namespace Calvanex.UI.LearningCenter
{
    public class SortGroupsByProfileBuilder : IExpressionBuilder
    {
        public LambdaExpression Build()
        {
            Expression<Func<Group, String>> expression = g => g.Profile.Name;
            return expression;
        }
    }

    public class SortGroupsByLoginTypeBuilder : IExpressionBuilder
    {
        public LambdaExpression Build()
        {
            // The display names are computed once here, outside the lambda, so the expression only
            // captures two ready-made strings. Any LoginType other than SelectFromList sorts under
            // the Password text.
            var selectFromList = HtmlExtensions.EnumValueDisplayName(LoginType.SelectFromList);
            var password = HtmlExtensions.EnumValueDisplayName(LoginType.Password);
            Expression<Func<Group, String>> expression = g => g.LoginType == LoginType.SelectFromList ? selectFromList : password;
            return expression;
        }
    }

    public class SortEmployeesByProfileBuilder : IExpressionBuilder
    {
        public LambdaExpression Build()
        {
            Expression<Func<Employee, String>> expression = g => g.Profile.Name;
            return expression;
        }
    }

    public class SortEmployeesByFullNameBuilder : IExpressionBuilder
    {
        public LambdaExpression Build()
        {
            // The key joins surname, name and given name with single spaces, e.g. "Surname Name
            // GivenName". On the IQueryable path the extension lowercases string keys, so ordering
            // there ignores case.
            Expression<Func<Employee, String>> expression = e => e.Surname + " " + e.Name + " " + e.GivenName;
            return expression;
        }
    }

    public class SortEmployeesByGroupBuilder : IExpressionBuilder
    {
        public LambdaExpression Build()
        {
            Expression<Func<Employee, String>> expression = g => g.Group.Name;
            return expression;
        }
    }

    public class SortAggregatedAttemptByCompany : IExpressionBuilder
    {
        public LambdaExpression Build()
        {
            Expression<Func<AggregatedAttemptView, String>> expression = a => a.Employee.Company.Name;
            return expression;
        }
    }

    public class SortAggregatedAttemptByPassed : IExpressionBuilder
    {
        public LambdaExpression Build()
        {
            var passed = Calvanex.I18N.Domain.Attempt.Passed;
            // The non-breaking-space entity is replaced so the sort key is plain text rather than
            // HTML markup.
            var failed = Calvanex.I18N.Domain.Attempt.Failed.Replace("&nbsp;", " ");

            // Unfinished attempts get an empty key, which sorts before both the passed and the
            // failed text in ascending order.
            Expression<Func<AggregatedAttemptView, String>> expression = a => !a.Finished ? "" : a.Passed ? passed : failed;
            return expression;
        }
    }
}
