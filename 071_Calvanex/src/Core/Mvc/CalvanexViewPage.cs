/*
 * View page that adds a Platform helper, created in InitHelpers after the standard helpers. The
 * non-generic form uses an object model.
 */
using System.Web.Mvc;

namespace Calvanex.Core.Mvc
{
	public class CalvanexViewPage<TModel> : ViewPage<TModel>
	{
		public PlatformHelper<TModel> Platform { get; private set; }

		public override void InitHelpers()
		{
			base.InitHelpers();
			Platform = new PlatformHelper<TModel>(ViewContext, this);
		}
	}

	public class CalvanexViewPage : CalvanexViewPage<object>
	{
	}
}
