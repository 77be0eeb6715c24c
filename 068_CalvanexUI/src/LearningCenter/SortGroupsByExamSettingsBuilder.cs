/*
 * Builds a Group sort key read straight from ExamSettings.Name. Nothing maps a missing value to an
 * empty string.
 */
using Calvanex.Domain.LearningCenter.Entities;
using System;
using System.Linq.Expressions;

namespace Calvanex.UI.LearningCenter
{
    public class SortGroupsByExamSettingsBuilder : ViewModels.IExpressionBuilder
    {
        public LambdaExpression Build()
        {
            Expression<Func<Group, string>> examSettings = g => g.ExamSettings.Name;
            return examSettings;
        }
    }
}
