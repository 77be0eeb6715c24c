/*
 * Renders a fixed dropdown shell, a toggle button and an empty menu container, as one literal
 * child control. The constructor records the view path, and FrameworkInitialize runs the base
 * setup and then adds the literal. After that, normal control rendering writes the same markup on
 * every request, with no per-request values.
 */
namespace Calvanex.Views.Shared
{
	using System;
	using Calvanex;

	#region User Control
	
	/// <summary>
	/// Элемент управления 
	/// </summary>
    public class CalvanexDropdownMenuUserControl : System.Web.Mvc.ViewUserControl
    {
		private static bool __initialized;
		private static object __stringResource;
		private static int __autoHandlers;

		#region .ctor

        public CalvanexDropdownMenuUserControl()
        {
            // Relative URLs and the template source directory of this control are resolved against
            // this view path.
            this.AppRelativeVirtualPath = "~/Views/Shared/CalvanexDropdownMenu.ascx";
            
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
		
		private void __BuildControlTree(Calvanex.Views.Shared.CalvanexDropdownMenuUserControl __ctrl)
		{
			System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
			// The {{currentSelection?.name}} text reaches the browser literally, because this
			// control never fills it. The dropdown-menu div is emitted with no items.
			__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("<div class=\"calvanex-dropdown dropdown navbar-nav me-auto nav-select-list\">\n  <button class=\"form-select-custom btn\" type=\"button\" id=\"dropdownMenuButton1\"" +
					"\r\n    data-toggle=\"dropdown\" aria-expanded=\"false\">\n    {{currentSelection?.name}}\n  </button>\n " +
					" <div class=\"dropdown-menu\" aria-labelledby=\"dropdownMenuButton1\">\n    \n    \n  </div>\n</div>\n"));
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
