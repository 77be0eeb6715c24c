/*
 * Renders a full-screen loading overlay. It writes an inline style block, a panel with a spinner
 * image over a translucent backdrop, and a script. The script defines a global spinner object
 * whose acquire and release show and hide that panel through jQuery. The whole output is one
 * literal added in FrameworkInitialize, and no request data goes into it.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.Profile;
using System.Web.Mvc;


namespace Calvanex.Views.Shared
{
	public class SpinnerUserControl : ViewUserControl
	{
        /// <summary>
        /// Backed by a static field shared by every instance of this control.
        /// </summary>
        [global::System.Obsolete]
        protected override Int32 AutoHandlers { get {  return __autoHandlers; } set {  __autoHandlers = value; } }
        protected global::System.Web.HttpApplication ApplicationInstance { get { return Context.ApplicationInstance; } }
        protected new global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        public SpinnerUserControl()
		{
			this.AppRelativeVirtualPath = "~/Views/Shared/Spinner.ascx";
			if (!__initialized)
			{
				__initialized = true;
			}
		}
		/// <summary>
		/// The script calls spinner.release() right after defining it, so the panel is hidden as
		/// soon as the script runs; jQuery's $ must already be loaded by then. The image src is
		/// relative to the requesting page's URL, not the application root. A z-index of 10000
		/// keeps the image above its 9999 backdrop.
		/// </summary>
		private void __InitializeControl(global::System.Web.UI.Control @__ctrl, object __stringResource, int @__autoHandlers)
		{
			((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("<style>\n    .load-spinner {\n        position: fixed;\n        top: calc(50vh - 100px);\n        left: calc(50vw - 100px);\n        z-index: 10000;\n    }\n\n    .load-spinner-bg {\n        background-color: #dcdcdc;\n        background-color: rgba(220, 220, 220, 0.5);\n        position: fixed;\n        top: 0;\n        bottom: 0;\n        left: 0;\n        right: 0;\n        z-index: 9999;\n    }\n</style>\n\n<div id=\"loading-panel\">\n    <img class=\"load-spinner\" src=\"../../Content/Images/gears.gif\" alt=\"Пожалуйста, подождите\">\n    <div class=\"load-spinner-bg\"></div>\n</div>\n\n<script type=\"text/javascript\">\n    spinner = {\n        acquire: function () {\n            $('#loading-panel').show();\n        },\n        release: function () {\n            $('#loading-panel').hide();\n        }\n    }\n    spinner.release();\n</script>\n"));
		}

        /// <summary>
        /// Base setup runs first, then the string resource pointer is set, then the single literal
        /// is added.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(__stringResource, 0);
            this.__InitializeControl(this, __stringResource, __autoHandlers);
        }
        static global::System.Object __stringResource;
        static global::System.Int32 __autoHandlers;

        static private bool __initialized;
	}
}
