/*
 * User control whose Platform helper is resolved on first access and cached. It reuses the hosting
 * page's helper when that page is a platform view page of the same model type. Otherwise it builds
 * a helper from any ViewPage's context, and it throws InvalidOperationException on any other page.
 */
using System;
using System.Web.Mvc;

namespace Calvanex.Core.Mvc
{
	public class CalvanexViewUserControl<TModel> : ViewUserControl<TModel>
	{
		private PlatformHelper<TModel> _platform;
		public PlatformHelper<TModel> Platform
		{
			get
			{
				if (_platform == null)
				{
					CalvanexViewPage<TModel> page = this.Page as CalvanexViewPage<TModel>;
					if (page != null)
					{
						_platform = page.Platform;
					}
					else
					{
						ViewPage viewPage = this.Page as ViewPage;
						if (viewPage == null)
							throw new InvalidOperationException();

						_platform = new PlatformHelper<TModel>(viewPage.ViewContext, viewPage);
					}
				}

				return _platform;
			}
		}
	}
}
