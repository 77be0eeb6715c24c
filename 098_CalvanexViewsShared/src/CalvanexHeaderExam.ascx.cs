/*
 * Renders the exam page header in one pass: an inline style block for wide and narrow screens, a
 * jQuery script that opens and closes the narrow-screen menu, and the navbar markup. The logo
 * markup depends on the integration authorization state and the product edition, and two localized
 * captions are inserted. FrameworkInitialize installs __RenderTree as the render delegate, so
 * these choices are made again on every render. The style, the script and the markup work together
 * only through shared class names: .navbar-toggle, .navbar-toggle-close, .user-container and the
 * toggle-/user-container- state classes. A change to one of them must be made in all three parts.
 */
namespace Calvanex.Views.Shared
{
	using System;
	using Calvanex;

	#region User Control
	
    /// <summary>
    /// The base class supplies IntegrationContext, whose IntegrationState decides below whether the
    /// logo is a link.
    /// </summary>
    public class CalvanexHeaderExamUserControl : Calvanex.Web.Controllers.Learning.IntegratableUserControl<object>
    {
		private static bool __initialized;
		private static object __stringResource;
		private static int __autoHandlers;

		#region .ctor

        public CalvanexHeaderExamUserControl()
        {
            // Relative URLs and the template source directory of this control are resolved against
            // this view path.
            this.AppRelativeVirtualPath = "~/Views/Shared/CalvanexHeaderExam.ascx";
            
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
            // The value is backed by a static field, so one value is shared by every instance of
            // this header.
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
        /// Reads the application object through the current request's Context, so it is only usable
        /// while a request is being handled.
        /// </summary>
        protected System.Web.HttpApplication ApplicationInstance
		{
			get
			{
				return this.Context.ApplicationInstance;
			}
        }

		/// <summary>
		/// A direct cast: if the configured profile is not a DefaultProfile, reading this property
		/// throws InvalidCastException instead of returning null.
		/// </summary>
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

		/// <summary>
		/// Writes strictly in document order: style, then script, then nav. The script runs when
		/// the parser reaches it, so jQuery's $ must already be defined at that point. Its handlers
		/// are bound inside the ready callback, which is why it can find the toggle and container
		/// elements written after it.
		/// </summary>
		private void __RenderTree(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer)
		{
			// Above 961px, both toggle icons stay hidden, and .user-container shows as a flex row
			// even when it carries user-container-hide. At 961px and below, the container becomes
			// an absolutely positioned panel under the navbar, hidden until it gets
			// user-container-show. In that range .navbar-toggle is shown, and .navbar-toggle-close
			// stays hidden until it gets toggle-show. For example, at 800px the initial markup has
			// no state classes, so only the hamburger shows. After a click, the hamburger carries
			// toggle-hide, the close icon carries toggle-show, the panel carries
			// user-container-show, and the panel and close icon appear.
			__output.Write("<style>\n" +
					"    .user-container {\n" +
					"        display: flex;\n" +
					"        align-items: center;\n" +
					"        flex-grow: 1;\n" +
					"    }\n" +
					"    \n" +
					"    .navbar-toggle,\n" +
					"    .navbar-toggle-close {\n" +
					"        display: none;\n" +
					"    }\n" +
					"\n" +
					"    .toggle-show {\n" +
					"        display: none;\n" +
					"    }\n" +
					"\n" +
					"    .toggle-show {\n" +
					"        display: block;\n" +
					"    }\n" +
					"\n" +
					"    .toggle-hide {\n" +
					"        display: none;\n" +
					"    }\n" +
					"\n" +
					"    .navbar-toggle.toggle-show,\n" +
					"    .navbar-toggle-close.toggle-show {\n" +
					"        display: none;\n" +
					"    }\n" +
					"\n" +
					"    .user-container-show {\n" +
					"        display: flex;\n" +
					"    }\n" +
					"    \n" +
					"    .user-container-hide {\n" +
					"        display: none;\n" +
					"    }\n" +
					"\n" +
					"    .user-container.user-container-hide {\n" +
					"        display: flex;\n" +
					"    }\n" +
					"\n" +
					"    @media screen and (max-width: 961px) {\n" +
					"        #employee-name {\n" +
					"            font-family: Roboto;\n" +
					"            font-size: 17px;\n" +
					"            color: #212529;\n" +
					"            padding-right: 0;\n" +
					"            padding-bottom: 20px;\n" +
					"            line-height: 24px;\n" +
					"            letter-spacing: 0;\n" +
					"            font-weight: 500;\n" +
					"        }\n" +
					"\n" +
					"        .user-container {\n" +
					"            width: 100%;\n" +
					"            padding-left: 30px;\n" +
					"            align-items: flex-start;\n" +
					"            position: absolute;\n" +
					"            display: none;\n" +
					"            flex-direction: column-reverse !important;\n" +
					"            background-color: #fff;\n" +
					"            left: 0;\n" +
					"            top: 100%;\n" +
					"        }\n" +
					"\n" +
					"        .user-container.user-container-show {\n" +
					"            display: flex;\n" +
					"        }\n" +
					"\n" +
					"        .user-container.user-container-hide {\n" +
					"            display: none;\n" +
					"        }\n" +
					"\n" +
					"        .navbar-toggle, .navbar-toggle-close {\n" +
					"            cursor: pointer;\n" +
					"        }\n" +
					"\n" +
					"        .navbar-toggle-close.toggle-hide,\n" +
					"        .navbar-toggle.toggle-hide {\n" +
					"            display: none;\n" +
					"        }\n" +
					"\n" +
					"        .navbar-toggle.toggle-show,\n" +
					"        .navbar-toggle-close.toggle-show {\n" +
					"            display: block;\n" +
					"        }\n" +
					"\n" +
					"        .navbar-toggle {\n" +
					"            display: block;\n" +
					"        }\n" +
					"\n" +
					"        .employee-container {\n" +
					"            width: 100%;\n" +
					"            padding-top: 33px;\n" +
					"            padding-bottom: 0;\n" +
					"        }\n" +
					"\n" +
					"        .employee-container .nav-item {\n" +
					"            width: 100%;\n" +
					"        }\n" +
					"\n" +
					"        .finish-btn {\n" +
					"            width: 93%;\n" +
					"            padding-top: 20px;\n" +
					"            padding-bottom: 21px;\n" +
					"            margin-left: 0 !important;\n" +
					"            border-top: 1px solid #eceff1;\n" +
					"        }\n" +
					"\n" +
					"        .finish-btn .nav-item-custom {\n" +
					"            width: 100%;\n" +
					"        }\n" +
					"\n" +
					"        .nav-item-custom:hover {\n" +
					"            background-color: transparent !important;\n" +
					"        }\n" +
					"\n" +
					"        #onFinishExam {\n" +
					"            text-align: left;\n" +
					"            color: #555454;\n" +
					"        }\n" +
					"        \n" +
					"        #onFinishExam svg #Rectangle_4985,\n" +
					"        #onFinishExam svg #Path_16356,\n" +
					"        #onFinishExam svg #Path_16357 {\n" +
					"            fill: #37475f !important;\n" +
					"        }\n" +
					"    }\n" +
					"</style>\n" +
					"\n" +
					"<script>\n" +
					"    $(function () {\n" +
					"        var navbarToggle = $('.navbar-toggle');\n" +
					"        var navbarToggleClose = $('.navbar-toggle-close');\n" +
					"        var userContainer = $('.user-container');\n" +
					"\n" +
					"        navbarToggle.on('click', function () {\n" +
					"            navbarToggle.removeClass('toggle-show');\n" +
					"            navbarToggle.addClass('toggle-hide');\n" +
					"\n" +
					"            navbarToggleClose.removeClass('toggle-hide');\n" +
					"            navbarToggleClose.addClass('toggle-show');\n" +
					"            \n" +
					"            userContainer.removeClass('user-container-hide');\n" +
					"            userContainer.addClass('user-container-show');\n" +
					"\n" +
					"            $('.wrapper').append(\"<div class='calvanex-overlay' ></div>\");\n" +
					"        });\n" +
					"\n" +
					"        navbarToggleClose.on('click', function () {\n" +
					"            navbarToggle.removeClass('toggle-hide');\n" +
					"            navbarToggle.addClass('toggle-show');\n" +
					"\n" +
					"            navbarToggleClose.removeClass('toggle-show');\n" +
					"            navbarToggleClose.addClass('toggle-hide');\n" +
					"\n" +
					"            userContainer.addClass('user-container-hide');\n" +
					"            userContainer.removeClass('user-container-show');\n" +
					"\n" +
					"            $('.calvanex-overlay').remove();\n" +
					"        });\n" +
					"    })\n" +
					"</script>\n" +
					"\n" +
					"<div id=\"calvanex-header-exam\" class=\"calvanex-header\">\n" +
					"    <nav class=\"navbar navbar-expand-lg navbar-light bg-light mb-auto px-0\">\n" +
					"        <div class=\"container-fluid header-main-container px-8\">\n" +
					"            ");
			// An Authorized integration session gets a logo with no href, so it is not a link.
			// Every other state links the logo to Splash/Index. Inside each branch, IsEnterprise
			// only switches the class between logo-enterprise and logo-calvanex.
			if ((this.IntegrationContext.IntegrationState == Calvanex.Domain.Exam.NHibernate.Auth.IntegrationAuthorizationContextState.Authorized))
			{
				if (Calvanex.ProductInfo.IsEnterprise())
				{
					__output.Write("<a class=\"navbar-brand logo-enterprise me-5\"></a>\n            ");
				}
				else
				{
					__output.Write("<a class=\"navbar-brand logo-calvanex me-5\"></a>\n            ");
				}
			}
			else
			{
				// This branch covers any IntegrationState other than Authorized. Its two edition
				// cases emit the same href and differ only in the logo class.
				if (Calvanex.ProductInfo.IsEnterprise())
				{
					__output.Write("<a href=\"");
					// Builds the URL from the route named Default with these controller and action
					// values, and writes it into the href attribute.
					__output.Write(this.Url.RouteUrl("Default", new {controller="Splash", action="Index", id=""}));
					__output.Write("\" class=\"navbar-brand logo-enterprise me-5\"></a>\n            ");
				}
				else
				{
					__output.Write("<a href=\"");
					__output.Write(this.Url.RouteUrl("Default", new {controller="Splash", action="Index", id=""}));
					__output.Write("\" class=\"navbar-brand logo-calvanex me-5\"></a>\n            ");
				}
			}
			// The open handler hides the hamburger icon, so the overlay is normally appended once.
			// The close handler removes every .calvanex-overlay, so any extra overlays go as well.
			__output.Write("<div class=\"navbar-toggle\">\n" +
					"                <svg xmlns=\"http://www.w3.org/2000/svg\" width=\"21\" height=\"13\" viewBox=\"0 0 21 13\">\n" +
					"                    <g data-name=\"Component 23–96\">\n" +
					"                        <path data-name=\"Line 528\" style=\"fill: none; stroke: #fff; stroke-linecap: round; stroke-width: 3px\" d=\"M0 0h18\" transform=\"translate(1.5 1.5)\" />\n" +
					"                        <path data-name=\"Line 529\" transform=\"translate(1.5 6.5)\" style=\"fill: none; stroke: #fff; stroke-linecap: round; stroke-width: 3px\" d=\"M0 0h18\" />\n" +
					"                        <path data-name=\"Line 530\" transform=\"translate(1.5 11.5)\" style=\"fill: none; stroke: #fff; stroke-linecap: round; stroke-width: 3px\" d=\"M0 0h18\" />\n" +
					"                    </g>\n" +
					"                </svg>\n" +
					"            </div>\n" +
					"            <div class=\"navbar-toggle-close\">\n" +
					"                <svg xmlns=\"http://www.w3.org/2000/svg\" width=\"20.235\" height=\"22.235\" viewBox=\"0 0 20.235 22.235\">\n" +
					"                    <g data-name=\"Component 25–10\">\n" +
					"                        <path data-name=\"Line 528\" style=\"fill: none; stroke: #fff; stroke-linecap: round; stroke-width: 3px\" d=\"M0 18 16 0\" transform=\"translate(2.118 2.118)\" />\n" +
					"                        <path data-name=\"Line 529\" style=\"fill: none; stroke: #fff; stroke-linecap: round; stroke-width: 3px\" d=\"m0 0 16 18\" transform=\"translate(2.118 2.118)\" />\n" +
					"                    </g>\n" +
					"                </svg>\n" +
					"            </div>\n" +
					"            <div class=\"user-container flex-row-reverse justify-content-start flex-wrap\">\n" +
					"                <ul class=\"finish-btn nav nav-pills flex-column mb-auto ml-16\">\n" +
					"                    <li class=\"nav-item nav-item-custom\">\n" +
					"                        <a id=\"onFinishExam\" href=\"#\" class=\"nav-link nav-link-custom\" aria-current=\"page\">\n" +
					"                            <svg xmlns=\"http://www.w3.org/2000/svg\" width=\"32\" height=\"32\" viewBox=\"0 0 32 32\">\n" +
					"                                <defs>\n" +
					"                                    <style>\n" +
					"                                        .cls-1,\n" +
					"                                        .cls-2 {\n" +
					"                                            fill: #fff;\n" +
					"                                        }\n" +
					"\n" +
					"                                        .cls-1 {\n" +
					"                                            opacity: 0;\n" +
					"                                        }\n" +
					"                                    </style>\n" +
					"                                </defs>\n" +
					"                                <g id=\"logout_btn_icon_hover\" transform=\"translate(16 16)\">\n" +
					"                                    <g id=\"logout_btn_icon_hover-2\" data-name=\"logout_btn_icon_hover\" transform=\"translate(-16 -16)\">\n" +
					"                                        <path id=\"Rectangle_4985\" d=\"M0 0h32v32H0z\" class=\"cls-1\" data-name=\"Rectangle 4985\" />\n" +
					"                                        <g id=\"Group_3033\" data-name=\"Group 3033\">\n" +
					"                                            <path id=\"Path_16356\"\r\n" +
					"                                                d=\"M23.9 15.7l-3.2-3.9a.6.6 0 0 0-.9.7l2.5 3H11.9a.6.6 0 0 0 0 1.1h10.4l-2.5 3a.6.6 0 0 0 .1.8h.4l.4-.2 3.2-3.9a.6.6 0 0 0 0-.6z\"\r\n" +
					"                                                class=\"cls-2\" data-name=\"Path 16356\" />\n" +
					"                                            <path id=\"Path_16357\" d=\"M8.5 23a.5.5 0 0 1-.5-.5V9.6a.55.55 0 1 1 1.1 0v12.8a.5.5 0 0 1-.6.6z\"\r\n" +
					"                                                class=\"cls-2\" data-name=\"Path 16357\" />\n" +
					"                                        </g>\n" +
					"                                    </g>\n" +
					"                                </g>\n" +
					"                            </svg>\n" +
					"                            ");
			// The localized finish caption goes inside the #onFinishExam anchor, after its icon.
			// That anchor has href="#", and the script in this output attaches no handler to it.
			// At 961px and below, the media rule left-aligns this link and recolors its icon
			// through the SVG ids Rectangle_4985, Path_16356 and Path_16357, so renaming those ids
			// drops the recolor.
			__output.Write(Calvanex.I18N.Calvanex.Exam.FinishExam);
			// The heatmap switch list carries d-none and is hidden when first rendered. The style
			// blocks inside these SVGs are not scoped: .cls-1, .cls-2, .cls-22 and .cls-33 apply
			// to the whole document, so any other element using those class names picks up these
			// fills and strokes.
			__output.Write("\n" +
					"                        </a>\n" +
					"                    </li>\n" +
					"                </ul>\n" +
					"                <ul id=\"switch-heatmap-button\" class=\"nav nav-pills flex-column mb-auto ml-16 d-none\">\n" +
					"                    <li class=\"nav-item nav-item-custom\">\n" +
					"                        <a id=\"on-heatmap\" href=\"#\" class=\"nav-link nav-link-custom\" aria-current=\"page\">\n" +
					"                            <svg xmlns=\"http://www.w3.org/2000/svg\" width=\"32\" height=\"32\">\n" +
					"                                <defs>\n" +
					"                                    <style>\n" +
					"                                        .cls-33{fill:none}.cls-22{fill:transparent}.cls-22,.cls-33{stroke:#fff;stroke-linecap:round;stroke-linejoin:round}\n" +
					"                                    </style>\n" +
					"                                </defs>\n" +
					"                                <g id=\"certificate_icon\" data-name=\"certificate icon\" transform=\"translate(-1370 -24)\">\n" +
					"                                    <path id=\"Rectangle_6888\" data-name=\"Rectangle 6888\" transform=\"translate(1370 24)\" style=\"fill:none\" d=\"M0 0h32v32H0z\"/>\n" +
					"                                    <rect id=\"Rectangle_6889\" data-name=\"Rectangle 6889\" class=\"cls-22\" width=\"16\" height=\"15\" rx=\"1.106\" transform=\"translate(1378 32.5)\"/>\n" +
					"                                    <path id=\"Line_632\" data-name=\"Line 632\" class=\"cls-33\" transform=\"translate(1380.399 35.05)\" d=\"M0 0h11.2\"/>\n" +
					"                                    <path id=\"Line_633\" data-name=\"Line 633\" class=\"cls-33\" transform=\"translate(1380.399 37.122)\" d=\"M0 0h4.003\"/>\n" +
					"                                    <path id=\"Path_21316\" data-name=\"Path 21316\" class=\"cls-22\" d=\"m37.9 108.831-2.3.819.067-2.444-1.491-1.937 2.345-.691 1.382-2.016 1.382 2.016 2.345.691-1.491 1.937.067 2.444z\" transform=\"translate(1349.977 -64.699)\"/>\n" +
					"                                </g>\n" +
					"                            </svg>\n" +
					"                            <span id=\"heatmap-button-text\">");
			// The caption sits alone in the #heatmap-button-text span, apart from the icon in the
			// same anchor.
			__output.Write(Calvanex.I18N.Calvanex.Exam.ShowHeatmap);
			// The employee name div and the tooltip span are written empty, and the tooltip
			// wrapper starts with d-none. At 961px and below, #employee-name takes the font, color
			// and bottom padding set in the media rule above.
			__output.Write("</span>\n" +
					"                        </a>\n" +
					"                    </li>\n" +
					"                </ul>\n" +
					"                <ul class=\"employee-container nav nav-pills flex-column\">\n" +
					"                    <li class=\"nav-item d-flex\">\n" +
					"                        <div id=\"employee-name\" class=\"navbar-text nav-user-name\"></div>\n" +
					"                        <div id=\"show-employee-name-tooltip\" class=\"calvanex-tooltip d-none\">\n" +
					"                            <div class=\"more-user-name\">\n" +
					"                                <div class=\"more-user-name-target\"></div>\n" +
					"                                <span id=\"employee-name-tooltip\" class=\"more-user-name-content\"></span>\n" +
					"                            </div>\n" +
					"                        </div>\n" +
					"                    </li>\n" +
					"                </ul>\n" +
					"            </div>\n" +
					"        </div>\n" +
					"    </nav>\n" +
					"</div>\n");
		}

		#endregion
		
		private void __BuildControlTree(Calvanex.Views.Shared.CalvanexHeaderExamUserControl __ctrl)
		{
			// Without this delegate the control would render its empty child list and produce no
			// output. With it, __RenderTree runs each time the control renders.
			__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderTree));
		}

		protected override void FrameworkInitialize()
		{
			// Base initialization runs first, and the delegate is installed afterward. Because
			// this happens in FrameworkInitialize, the delegate is already in place before any
			// rendering can start.
			base.FrameworkInitialize();
			base.SetStringResourcePointer(__stringResource, 0);
			this.__BuildControlTree(this);
		}

		#endregion
	}
	
	#endregion
}
