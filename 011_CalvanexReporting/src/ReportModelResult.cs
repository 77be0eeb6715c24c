/*
 * An MVC action result that sets the response to HTML and hands rendering to an IReportPresenter.
 * The presenter gets an HtmlHelper built on the parent action's view context, so the result works
 * only when returned from a child action.
 */
namespace Calvanex.Reporting
{
	using System;
	using System.Web.Mvc;

	public class ReportModelResult : ActionResult
	{
		private IReportPresenter _presenter;

		public ReportModelResult(IReportPresenter presenter)
		{
			if (presenter == null)
				throw new ArgumentNullException("presenter");

			_presenter = presenter;
		}

		public override void ExecuteResult(ControllerContext context)
		{
			// html
			context.HttpContext.Response.ContentType = "text/html";

			// рендир
			if (context.ParentActionViewContext == null)
				throw new InvalidOperationException("Can be used only through RenderAction");

			// The helper writes through the parent view's context but gets its own empty ViewData,
			// so nothing from the parent view's data is visible to the presenter.
			var helper = new HtmlHelper<object>(context.ParentActionViewContext, new FakeViewDataContainer());
			_presenter.Render(helper);
		}

		class FakeViewDataContainer : IViewDataContainer
		{
			public FakeViewDataContainer()
			{
				ViewData = new ViewDataDictionary();
			}

			public ViewDataDictionary ViewData { get; set; }
		}
	}
}
