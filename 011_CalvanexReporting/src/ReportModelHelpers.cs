/*
 * Lets a view render the parameter form of a report whose GUID it reads from the view model. A
 * GUID that resolves to no presenter renders nothing.
 */
using System;
using System.Linq.Expressions;
using System.Web.Mvc;

namespace Calvanex.Reporting
{
    public static class ReportModelHelpers
    {
        public static void ReportModelFor<TModel>(this HtmlHelper<TModel> html, Expression<Func<TModel, Guid>> expression)
        {
            var guid = expression.Compile().Invoke(html.ViewData.Model);
            var presenter = Reports.Presenter(guid);
            if (presenter != null)
                presenter.Render(html);
        }
    }
}
