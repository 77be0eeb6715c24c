/*
 * Renders a fixed-bottom footer whose inner content comes from the VersionFooter child action of
 * the Layout controller. FrameworkInitialize installs __RenderTree as the render delegate. The
 * footer markup is therefore written, and the child action run, each time the control renders, not
 * built once as a stored child tree.
 */
namespace Calvanex.Views.Shared
{
	using System;
	using Calvanex;

	#region User Control
	
    public class CalvanexFooterUserControl : Calvanex.Web.Controllers.Learning.IntegratableUserControl<object>
    {
		private static bool __initialized;
		private static object __stringResource;
		private static int __autoHandlers;

		#region .ctor

        public CalvanexFooterUserControl()
        {
            this.AppRelativeVirtualPath = "~/Views/Shared/CalvanexFooter.ascx";
            
			if (!__initialized)
			{
				__initialized = true;
			}
        }	
        
		#endregion
		
		#region Properties

		/// <summary>
		/// Устанавливает и получает обработчики событий реализованных вручную
		/// </summary>
		[Obsolete]
        protected override int AutoHandlers
        {
            get
            {
                return __autoHandlers;
            }
            set
            {
                __autoHandlers = value;
            }
        }
        
        /// <summary>
        /// Returns the HttpApplication of the current request, so it needs a live Context; outside
        /// a request there is none to read.
        /// </summary>
        protected System.Web.HttpApplication ApplicationInstance
		{
			get
			{
				return this.Context.ApplicationInstance;
			}
        }

		protected System.Web.Profile.DefaultProfile Profile
		{
			get
			{
				return (System.Web.Profile.DefaultProfile)this.Context.Profile;
			}
        }

		#endregion

		#region Methods
		
		#region Render Method #1

		private void __RenderTree(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer)
		{
			__output.Write("<footer class=\"footer mt-auto py-3 bg-footer fixed-bottom mt-auto\">\n    <div class=\"container text-c" +
					"enter text-footer\">\n        ");
			// RenderAction writes the child action's output straight to the response instead of
			// returning a string. The cast to the non-generic HtmlHelper is the type the extension
			// method takes.
			System.Web.Mvc.Html.ChildActionExtensions.RenderAction(((System.Web.Mvc.HtmlHelper)(((System.Web.Mvc.HtmlHelper<object>)(this.Html)))), "VersionFooter", "Layout");
			__output.Write("</div>\n</footer>\n");
		}

		#endregion
		
		private void __BuildControlTree(Calvanex.Views.Shared.CalvanexFooterUserControl __ctrl)
		{
			// A render delegate takes the place of rendering child controls, so this control
			// creates no children, and its whole output comes from __RenderTree.
			__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderTree));
		}

		protected override void FrameworkInitialize()
		{
			base.FrameworkInitialize();
			base.SetStringResourcePointer(__stringResource, 0);
			this.__BuildControlTree(this);
		}

		#endregion
	}
	
	#endregion
}
