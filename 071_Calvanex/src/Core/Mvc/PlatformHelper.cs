/*
 * Generic form of PlatformHelper that only carries the model type and passes its context to the
 * base.
 */
using System.Web.Mvc;

namespace Calvanex.Core.Mvc
{
	public class PlatformHelper<TModel> : PlatformHelper
	{
		public PlatformHelper(ViewContext context, IViewDataContainer viewDataContainer)
			: base(context, viewDataContainer) { }
	}
}
