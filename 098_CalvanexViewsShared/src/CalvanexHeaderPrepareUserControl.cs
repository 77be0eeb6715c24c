/*
 * Renders the header used during preparation, writing a style block, an inline jQuery script and
 * the navbar markup, in that order, to one HtmlTextWriter. FrameworkInitialize installs
 * __RenderTree as the render delegate, the same way as for the main header. Only the logo varies
 * with state, through IntegrationContext.IntegrationState and ProductInfo.IsEnterprise().
 * Everything else is fixed markup plus resource strings, including a finish button and three lists
 * hidden with d-none. The script and the styles rely on the same class names (navbar-toggle,
 * navbar-toggle-close, user-container and the toggle-show, toggle-hide and user-container-show or
 * -hide pairs), and the narrow layout applies at 961 px and below.
 */
#pragma warning disable 1591

namespace Calvanex.Views.Shared
{
    using Calvanex.Web.Controllers.Learning;
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.Profile;
    
    
    /// <summary>
    /// Typed to dynamic. The shown rendering never reads Model, so all output comes from
    /// IntegrationContext, ProductInfo and resource strings.
    /// </summary>
    public class CalvanexHeaderPrepareUserControl : IntegratableUserControl<dynamic>
    {
        
        static bool __initialized = false;

	/// <summary>
	/// Like the main header, backed by a static field, so the value is shared by all instances of
	/// this class.
	/// </summary>
	[System.Obsolete()]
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
        /// Passed to SetStringResourcePointer in FrameworkInitialize with offset 0.
        /// </summary>
        static System.Object __stringResource;
        static int __autoHandlers;



        /// <summary>
        /// Points AppRelativeVirtualPath at the preparation header's .ascx in Views/Shared.
        /// </summary>
        public CalvanexHeaderPrepareUserControl()
        {
            this.AppRelativeVirtualPath = "~/Views/Shared/CalvanexHeaderPrepare.ascx";
            if ((__initialized == false))
            {
                __initialized = true;
            }
        }
        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }
        /// <summary>
        /// A direct cast, so it throws InvalidCastException if Context.Profile is not a
        /// DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        /// <summary>
        /// Writes styles first, then the script, then the header. The script only binds inside a
        /// jQuery ready callback, so the toggles written later in this same method exist by the
        /// time it runs.
        /// </summary>
        private void __RenderTree(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer)
        {
            
            // Above 961 px, .user-container.user-container-hide is set to flex, so a container
            // closed on a narrow screen is still shown after widening. Inside the media query, the
            // same selector is set to none. Both toggles have display none outside the query, and
            // inside it the plain .navbar-toggle is shown. The script moves toggle-show and
            // toggle-hide between the two icons, switches user-container-show and
            // user-container-hide, appends one overlay to .wrapper on each open, and removes all
            // overlays on close.
            __output.Write("<style>\n    .user-container {\n        display: flex;\n        align-items: center;\n        flex-grow: 1;\n    }\n    \n    .navbar-toggle,\n    .navbar-toggle-close {\n        display: none;\n    }\n\n    .toggle-show {\n        display: none;\n    }\n\n    .toggle-show {\n        display: block;\n    }\n\n    .toggle-hide {\n        display: none;\n    }\n\n    .navbar-toggle.toggle-show,\n    .navbar-toggle-close.toggle-show {\n        display: none;\n    }\n\n    .user-container-show {\n        display: flex;\n    }\n    \n    .user-container-hide {\n        display: none;\n    }\n\n    .user-container.user-container-hide {\n        display: flex;\n    }\n\n    @media screen and (max-width: 961px) {\n\n        #employee-name {\n            font-family: Roboto;\n            font-size: 17px;\n            color: #212529;\n            padding-right: 0;\n            padding-bottom: 20px;\n            line-height: 24px;\n            letter-spacing: 0;\n            font-weight: 500;\n        }\n\n        .user-container {\n            width: 100%;\n            padding-left: 20px;\n            padding-right: 20px;\n            align-items: flex-start;\n            position: absolute;\n            display: none;\n            flex-direction: column-reverse !important;\n            background-color: #fff;\n            left: 0;\n            top: 100%;\n        }\n\n        .user-container.user-container-show {\n            display: flex;\n        }\n\n        .user-container.user-container-hide {\n            display: none;\n        }\n\n        .navbar-toggle, .navbar-toggle-close {\n            cursor: pointer;\n        }\n\n        .navbar-toggle-close.toggle-hide,\n        .navbar-toggle.toggle-hide {\n            display: none;\n        }\n\n        .navbar-toggle.toggle-show,\n        .navbar-toggle-close.toggle-show {\n            display: block;\n        }\n\n        .navbar-toggle {\n            display: block;\n        }\n\n        .employee-container {\n            width: 100%;\n            padding-top: 33px;\n            padding-bottom: 0;\n        }\n\n        .employee-container .nav-item {\n            width: 100%;\n        }\n\n        .finish-btn {\n            width: 93%;\n            padding-top: 20px;\n            padding-bottom: 21px;\n            margin-left: 0 !important;\n            border-top: 1px solid #eceff1;\n        }\n\n        .finish-btn .nav-item-custom {\n            width: 100%;\n        }\n\n        .nav-item-custom:hover {\n            background-color: transparent !important;\n        }\n\n        #finish-preparation,\n        #on-digital-card,\n        #on-profile-settings,\n        #on-heatmap,\n        #user-settings {\n            text-align: left;\n            color: #212529;\n            font-weight: 500;\n            font-size: 15px;\n            letter-spacing: 0;\n            line-height: 20px;\n        }\n\n        #digital-card-field,\n        #user-settings {\n            padding-top: 20px;\n            margin-left: 0;\n        }\n\n        #digital-card-field > li {\n            width: auto;\n        }\n\n        #digital-card-field svg,\n        #finish-preparation > svg, \n        #user-settings svg{\n            display: none;\n        }\n    }\n</style>\n\n<script>\n    $(function () {\n        var navbarToggle = $('.navbar-toggle');\n        var navbarToggleClose = $('.navbar-toggle-close');\n        var userContainer = $('.user-container');\n\n        navbarToggle.on('click', function () {\n            navbarToggle.removeClass('toggle-show');\n            navbarToggle.addClass('toggle-hide');\n\n            navbarToggleClose.removeClass('toggle-hide');\n            navbarToggleClose.addClass('toggle-show');\n            \n            userContainer.removeClass('user-container-hide');\n            userContainer.addClass('user-container-show');\n\n            $('.wrapper').append(\"<div class='calvanex-overlay' ></div>\");\n        });\n\n        navbarToggleClose.on('click', function () {\n            navbarToggle.removeClass('toggle-hide');\n            navbarToggle.addClass('toggle-show');\n\n            navbarToggleClose.removeClass('toggle-show');\n            navbarToggleClose.addClass('toggle-hide');\n\n            userContainer.addClass('user-container-hide');\n            userContainer.removeClass('user-container-show');\n\n            $('.calvanex-overlay').remove();\n        });\n    })\n</script>\n\n<div id=\"calvanex-header-prepare\" class=\"calvanex-header\">\n    <nav class=\"navbar navbar-expand-lg navbar-light bg-light mb-auto px-0\">\n        <div class=\"container-fluid header-main-container px-8\">\n            ");
            
            #line 240 "..\..\Views\Shared\CalvanexHeaderPrepare.ascx"
      // Same logo choice as the main header: a plain anchor when logged in, and a link to the
      // splash page otherwise.
      if(this.IntegrationContext.IntegrationState == Calvanex.Domain.Exam.NHibernate.Auth.IntegrationAuthorizationContextState.LoggedIn)
		{
			if(ProductInfo.IsEnterprise()) {
			
            
            #line default
            #line hidden
            __output.Write("<a class=\"navbar-brand logo-enterprise me-5\"></a>\n                ");
            
            #line 242 "..\..\Views\Shared\CalvanexHeaderPrepare.ascx"
}
else
{
			
            
            #line default
            #line hidden
            __output.Write("<a class=\"navbar-brand logo-calvanex me-5\"></a>\n                ");
            
            #line 245 "..\..\Views\Shared\CalvanexHeaderPrepare.ascx"
}
		}
		else
		{
			// Not logged in: both branches write the same splash-page link and differ only in the
			// logo class.
			if(ProductInfo.IsEnterprise())
			{
			
            
            #line default
            #line hidden
            __output.Write("<a href=\"");
            
            #line 251 "..\..\Views\Shared\CalvanexHeaderPrepare.ascx"
// Resolves the splash page through the route named Default, so changes to that route change this
// href.
__output.Write(Url.RouteUrl("Default", new { Controller = "Splash", Action = "Index", Id = string.Empty }));

            
            #line default
            #line hidden
            // Unlike the main header's linked logo, this anchor has no tabindex, so it stays in
            // the keyboard tab order.
            __output.Write("\" class=\"navbar-brand logo-enterprise me-5\"></a>\n                ");
            
            #line 252 "..\..\Views\Shared\CalvanexHeaderPrepare.ascx"
}
			else
			{
			
            
            #line default
            #line hidden
            __output.Write("<a href=\"");
            
            #line 255 "..\..\Views\Shared\CalvanexHeaderPrepare.ascx"
__output.Write(Url.RouteUrl("Default", new { Controller = "Splash", Action = "Index", Id = string.Empty }));

            
            #line default
            #line hidden
            __output.Write("\" class=\"navbar-brand logo-calvanex me-5\"></a>\n                ");
            
            #line 256 "..\..\Views\Shared\CalvanexHeaderPrepare.ascx"
}
		}
		
            
            #line default
            #line hidden
            // The two toggle divs hold inline SVG icons and carry no toggle class at first, so
            // their visibility comes from the media rules until the script adds one. The
            // user-container that follows is the element the script shows and hides. Its
            // flex-row-reverse lays out the lists right to left on wide screens, and the narrow
            // rules switch it to column-reverse.
            __output.Write("<div class=\"navbar-toggle\">\n                <svg xmlns=\"http://www.w3.org/2000/svg\" width=\"21\" height=\"13\" viewBox=\"0 0 21 13\">\n                    <g data-name=\"Component 23–96\">\n                        <path data-name=\"Line 528\" style=\"fill: none; stroke: #fff; stroke-linecap: round; stroke-width: 3px\" d=\"M0 0h18\" transform=\"translate(1.5 1.5)\" />\n                        <path data-name=\"Line 529\" transform=\"translate(1.5 6.5)\" style=\"fill: none; stroke: #fff; stroke-linecap: round; stroke-width: 3px\" d=\"M0 0h18\" />\n                        <path data-name=\"Line 530\" transform=\"translate(1.5 11.5)\" style=\"fill: none; stroke: #fff; stroke-linecap: round; stroke-width: 3px\" d=\"M0 0h18\" />\n                    </g>\n                </svg>\n            </div>\n            <div class=\"navbar-toggle-close\">\n                <svg xmlns=\"http://www.w3.org/2000/svg\" width=\"20.235\" height=\"22.235\" viewBox=\"0 0 20.235 22.235\">\n                    <g data-name=\"Component 25–10\">\n                        <path data-name=\"Line 528\" style=\"fill: none; stroke: #fff; stroke-linecap: round; stroke-width: 3px\" d=\"M0 18 16 0\" transform=\"translate(2.118 2.118)\" />\n                        <path data-name=\"Line 529\" style=\"fill: none; stroke: #fff; stroke-linecap: round; stroke-width: 3px\" d=\"m0 0 16 18\" transform=\"translate(2.118 2.118)\" />\n                    </g>\n                </svg>\n            </div>\n\n            <div class=\"user-container flex-row-reverse justify-content-start flex-wrap\">\n                <ul class=\"finish-btn nav nav-pills flex-column mb-auto ml-16\">\n                    <li class=\"nav-item nav-item-custom\">\n                        <a id=\"finish-preparation\" href=\"#\" class=\"nav-link nav-link-custom\" aria-current=\"page\">\n                            <svg xmlns=\"http://www.w3.org/2000/svg\" width=\"32\" height=\"32\" viewBox=\"0 0 32 32\">\n                                <defs>\n                                    <style>\n                                        .cls-1,\n                                        .cls-2 {\n                                            fill: #fff\n                                        }\n\n                                        .cls-1 {\n                                            opacity: 0\n                                        }\n                                    </style>\n                                </defs>\n                                <g id=\"logout_btn_icon_hover\" transform=\"translate(16 16)\">\n                                    <g id=\"logout_btn_icon_hover-2\" data-name=\"logout_btn_icon_hover\" transform=\"translate(-16 -16)\">\n                                        <path id=\"Rectangle_4985\" d=\"M0 0h32v32H0z\" class=\"cls-1\" data-name=\"Rectangle 4985\" />\n                                        <g id=\"Group_3033\" data-name=\"Group 3033\">\n                                            <path id=\"Path_16356\"\r\n                                                d=\"M23.9 15.7l-3.2-3.9a.6.6 0 0 0-.9.7l2.5 3H11.9a.6.6 0 0 0 0 1.1h10.4l-2.5 3a.6.6 0 0 0 .1.8h.4l.4-.2 3.2-3.9a.6.6 0 0 0 0-.6z\"\r\n                                                class=\"cls-2\" data-name=\"Path 16356\" />\n                                            <path id=\"Path_16357\" d=\"M8.5 23a.5.5 0 0 1-.5-.5V9.6a.55.55 0 1 1 1.1 0v12.8a.5.5 0 0 1-.6.6z\"\r\n                                                class=\"cls-2\" data-name=\"Path 16357\" />\n                                        </g>\n                                    </g>\n                                </g>\n                            </svg>\n                            ");
            
            #line 290 "..\..\Views\Shared\CalvanexHeaderPrepare.ascx"
// The finish button's href is only "#". Its visible text is the FinishPreparation resource,
// written after the SVG icon.
__output.Write(Calvanex.I18N.Calvanex.Prepare.FinishPreparation);

            
            #line default
            #line hidden
            // The digital card list starts with the Bootstrap d-none class, so it is hidden until
            // something removes that class. On narrow screens, its SVG icon is also hidden by the
            // #digital-card-field svg rule.
            __output.Write("\n                        </a>\n                    </li>\n                </ul>\n                <ul id=\"digital-card-field\" class=\"nav nav-pills flex-column mb-auto ml-16 d-none\">\n                    <li class=\"nav-item nav-item-custom\">\n                        <a id=\"on-digital-card\" href=\"#\" class=\"nav-link nav-link-custom\" aria-current=\"page\">\n                            <svg xmlns=\"http://www.w3.org/2000/svg\" width=\"32\" height=\"32\">\n                                <defs>\n                                    <style>\n                                        .cls-33{fill:none}.cls-22{fill:transparent}.cls-22,.cls-33{stroke:#fff;stroke-linecap:round;stroke-linejoin:round}\n                                    </style>\n                                </defs>\n                                <g id=\"certificate_icon\" data-name=\"certificate icon\" transform=\"translate(-1370 -24)\">\n                                    <path id=\"Rectangle_6888\" data-name=\"Rectangle 6888\" transform=\"translate(1370 24)\" style=\"fill:none\" d=\"M0 0h32v32H0z\"/>\n                                    <rect id=\"Rectangle_6889\" data-name=\"Rectangle 6889\" class=\"cls-22\" width=\"16\" height=\"15\" rx=\"1.106\" transform=\"translate(1378 32.5)\"/>\n                                    <path id=\"Line_632\" data-name=\"Line 632\" class=\"cls-33\" transform=\"translate(1380.399 35.05)\" d=\"M0 0h11.2\"/>\n                                    <path id=\"Line_633\" data-name=\"Line 633\" class=\"cls-33\" transform=\"translate(1380.399 37.122)\" d=\"M0 0h4.003\"/>\n                                    <path id=\"Path_21316\" data-name=\"Path 21316\" class=\"cls-22\" d=\"m37.9 108.831-2.3.819.067-2.444-1.491-1.937 2.345-.691 1.382-2.016 1.382 2.016 2.345.691-1.491 1.937.067 2.444z\" transform=\"translate(1349.977 -64.699)\"/>\n                                </g>\n                            </svg>\n                            ");
            
            #line 304 "..\..\Views\Shared\CalvanexHeaderPrepare.ascx"
// The link text comes from the Monitoring resource group, not from Prepare.
__output.Write(Calvanex.I18N.Calvanex.Monitoring.DigitalId);

            
            #line default
            #line hidden
            // The personal settings list also starts hidden with d-none. Its id, user-settings,
            // gets the narrow-screen top padding and has its icon hidden.
            __output.Write("\n                        </a>\n                    </li>\n                </ul>\n                <ul id=\"user-settings\" class=\"nav nav-pills flex-column mb-auto ml-16 d-none\">\n                    <li class=\"nav-item nav-item-custom\">\n                        <a id=\"on-profile-settings\" href=\"#\" class=\"nav-link nav-link-custom\" aria-current=\"page\">\n                            <svg xmlns=\"http://www.w3.org/2000/svg\" width=\"32\" height=\"32\" viewBox=\"0 0 32 32\">\n                                <defs>\n                                    <style>\n                                        .cls-1,\n                                        .cls-2 {\n                                            fill: #fff\n                                        }\n\n                                        .cls-1 {\n                                            opacity: 0\n                                        }\n                                    </style>\n                                </defs>\n                                <g id=\"profile_btn_icon_hover\" transform=\"translate(16 16)\">\n                                    <g id=\"profile_btn_icon_hover-2\" data-name=\"profile_btn_icon_hover\" transform=\"translate(-16 -16)\">\n                                        <path id=\"Rectangle_4984\" d=\"M0 0h32v32H0z\" class=\"cls-1\" data-name=\"Rectangle 4984\" />\n                                        <g id=\"Group_3032\" data-name=\"Group 3032\">\n                                            <path id=\"Path_16354\"\r\n                                                d=\"M16 16.2a7.2 7.2 0 0 0-7.2 7.2.6.6 0 0 0 1.2 0 6.05 6.05 0 1 1 12.1 0 .6.6 0 0 0 1.2 0 7.2 7.2 0 0 0-7.3-7.2z\"\r\n                                                class=\"cls-2\" data-name=\"Path 16354\" />\n                                            <path id=\"Path_16355\"\r\n                                                d=\"M16 8a3.9 3.9 0 0 0-3.8 3.8 3.8 3.8 0 0 0 3.8 3.9A3.85 3.85 0 0 0 16 8zm0 6.5a2.7 2.7 0 1 1 2.7-2.7 2.7 2.7 0 0 1-2.7 2.7z\"\r\n                                                class=\"cls-2\" data-name=\"Path 16355\" />\n                                        </g>\n                                    </g>\n                                </g>\n                            </svg>\n                            ");
            
            #line 319 "..\..\Views\Shared\CalvanexHeaderPrepare.ascx"
// Text for the profile settings link, written after its SVG icon.
__output.Write(Calvanex.I18N.Calvanex.Profile.PersonalSettings);

            
            #line default
            #line hidden
            // The heatmap list starts hidden with d-none. Its label goes into the span with id
            // heatmap-button-text, so the text can be replaced without rebuilding the icon.
            __output.Write("\n                        </a>\n                    </li>\n                </ul>\n                <ul id=\"switch-heatmap-button\" class=\"nav nav-pills flex-column mb-auto ml-16 d-none\">\n                    <li class=\"nav-item nav-item-custom\">\n                        <a id=\"on-heatmap\" href=\"#\" class=\"nav-link nav-link-custom\" aria-current=\"page\">\n                            <svg xmlns=\"http://www.w3.org/2000/svg\" width=\"32\" height=\"32\">\n                                <defs>\n                                    <style>\n                                        .cls-33{fill:none}.cls-22{fill:transparent}.cls-22,.cls-33{stroke:#fff;stroke-linecap:round;stroke-linejoin:round}\n                                    </style>\n                                </defs>\n                                <g id=\"certificate_icon\" data-name=\"certificate icon\" transform=\"translate(-1370 -24)\">\n                                    <path id=\"Rectangle_6888\" data-name=\"Rectangle 6888\" transform=\"translate(1370 24)\" style=\"fill:none\" d=\"M0 0h32v32H0z\"/>\n                                    <rect id=\"Rectangle_6889\" data-name=\"Rectangle 6889\" class=\"cls-22\" width=\"16\" height=\"15\" rx=\"1.106\" transform=\"translate(1378 32.5)\"/>\n                                    <path id=\"Line_632\" data-name=\"Line 632\" class=\"cls-33\" transform=\"translate(1380.399 35.05)\" d=\"M0 0h11.2\"/>\n                                    <path id=\"Line_633\" data-name=\"Line 633\" class=\"cls-33\" transform=\"translate(1380.399 37.122)\" d=\"M0 0h4.003\"/>\n                                    <path id=\"Path_21316\" data-name=\"Path 21316\" class=\"cls-22\" d=\"m37.9 108.831-2.3.819.067-2.444-1.491-1.937 2.345-.691 1.382-2.016 1.382 2.016 2.345.691-1.491 1.937.067 2.444z\" transform=\"translate(1349.977 -64.699)\"/>\n                                </g>\n                            </svg>\n                            <span id=\"heatmap-button-text\">");
            
            #line 333 "..\..\Views\Shared\CalvanexHeaderPrepare.ascx"
// The first label is the ShowHeatmap resource, written once here.
__output.Write(Calvanex.I18N.Calvanex.Prepare.ShowHeatmap);

            
            #line default
            #line hidden
            // The employee name div and its tooltip span are written empty, and the tooltip
            // wrapper starts with d-none. The closing tags end user-container, the inner
            // container, nav and the outer header div, matching the order they were opened.
            __output.Write("</span>\n                        </a>\n                    </li>\n                </ul>\n                <ul class=\"employee-container nav nav-pills flex-column\">\n                    <li class=\"nav-item d-flex\">\n                        <div id=\"employee-name\" class=\"navbar-text nav-user-name\"></div>\n                        <div id=\"show-employee-name-tooltip\" class=\"calvanex-tooltip d-none\">\n                            <div class=\"more-user-name\">\n                                <div class=\"more-user-name-target\"></div>\n                                <span id=\"employee-name-tooltip\" class=\"more-user-name-content\"></span>\n                            </div>\n                        </div>\n                    </li>\n                </ul>\n            </div>\n        </div>\n    </nav>\n</div>\n");
        }
        /// <summary>
        /// Installs __RenderTree as the render delegate, so this control's child rendering goes
        /// through that method.
        /// </summary>
        private void __BuildControlTree(CalvanexHeaderPrepareUserControl __ctrl)
        {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderTree));
        }
        /// <summary>
        /// Base initialization runs first, then the string resource pointer is set, then the
        /// delegate is installed, so rendering always goes through __RenderTree.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(__stringResource, 0);
            __BuildControlTree(this);
        }
    }
}
#pragma warning restore 1591
