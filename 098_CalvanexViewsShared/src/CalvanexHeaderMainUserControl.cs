/*
 * Renders the main site header by writing fixed HTML pieces and a few computed values, in order,
 * to one HtmlTextWriter. The output is an inline jQuery script that opens and closes the collapsed
 * menu, then the navbar: a logo, an optional node dropdown, two locale switches and an optional
 * settings link, followed by a style block. FrameworkInitialize registers __RenderTree as the
 * render delegate, so the page calls it when the control renders its children. The logo depends on
 * IntegrationContext.IntegrationState and ProductInfo.IsEnterprise(), and the two optional parts
 * depend on flags of the HeaderMainViewModel in Model. The script, the toggler divs and the media
 * queries all rely on the same ids and classes, and the 991/992 px split decides whether the
 * toggler or the full menu shows.
 */
#pragma warning disable 1591

namespace Calvanex.Views.Shared
{
    using Calvanex.Models;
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
    /// The header view control, typed to HeaderMainViewModel. Model supplies the two Hide flags
    /// read during rendering, and IntegrationContext comes from the base class.
    /// </summary>
    public class CalvanexHeaderMainUserControl : IntegratableUserControl<HeaderMainViewModel>
    {
        
        static bool __initialized = false;

	/// <summary>
	/// Backed by the static __autoHandlers, so a value set through any instance is seen by every
	/// instance of this class.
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
        /// Handed to SetStringResourcePointer in FrameworkInitialize with offset 0.
        /// </summary>
        static System.Object __stringResource;
        static int __autoHandlers;



        /// <summary>
        /// Sets AppRelativeVirtualPath to the .ascx view this class renders, so virtual-path
        /// lookups made by the base control resolve relative to Views/Shared.
        /// </summary>
        public CalvanexHeaderMainUserControl()
        {
            this.AppRelativeVirtualPath = "~/Views/Shared/CalvanexHeaderMain.ascx";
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
        /// Casts Context.Profile to DefaultProfile, so the getter throws InvalidCastException when
        /// the configured profile is of another type.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        /// <summary>
        /// Writes the whole header in document order. Conditionals decide which pieces are written,
        /// and because nothing is buffered, the order of the Write calls is the order of the HTML.
        /// parameterContainer is not read here.
        /// </summary>
        private void __RenderTree(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer)
        {
            
            // Each click on the open icon appends one overlay to .wrapper, while the close icon
            // removes every .calvanex-overlay. The open icon is hidden as soon as it is clicked,
            // which keeps it to one overlay per open. Script and styles both depend on the id
            // headerNavbar and on the toggler class names.
            __output.Write("<script>\n    $(function () {\n        var navbarToggleOpen = $('.toggler-open-icon');\n        var navbarToggleClose = $('.toggler-close-icon');\n        var headerNavbar = $('#headerNavbar');\n\n        navbarToggleOpen.on('click', function () {\n            navbarToggleOpen.hide();\n            navbarToggleClose.show();\n            headerNavbar.removeClass(\"user-container-hide\");\n            headerNavbar.addClass(\"user-container-show\");\n            $('.wrapper').append(\"<div class='calvanex-overlay' ></div>\");\n        });\n\n        navbarToggleClose.on('click', function () {\n            navbarToggleOpen.show();\n            navbarToggleClose.hide();\n            headerNavbar.removeClass(\"user-container-show\");\n            headerNavbar.addClass(\"user-container-hide\");    \n            $('.calvanex-overlay').remove();\n        });\n    })\n</script>\n\n<div class=\"calvanex-header\">\n    <nav class=\"navbar navbar-expand-lg navbar-light bg-light mb-auto px-0\">\n      <div class=\"container-fluid header-main-container px-8\">\n        ");
            
            #line 157 "..\..\Views\Shared\CalvanexHeaderMain.ascx"
      // Logged-in users get a logo with no href, so it is not a link. Every other integration
      // state gets a logo linked to the splash page, built in the else branch below.
      if(this.IntegrationContext.IntegrationState == Calvanex.Domain.Exam.NHibernate.Auth.IntegrationAuthorizationContextState.LoggedIn)
		{
			// Enterprise builds swap the logo-calvanex class for logo-enterprise. That is the only
			// difference between the two branches.
			if(ProductInfo.IsEnterprise()) {
			
            
            #line default
            #line hidden
            __output.Write("<a class=\"navbar-brand logo-enterprise me-5\"></a>\n            ");
            
            #line 159 "..\..\Views\Shared\CalvanexHeaderMain.ascx"
}
else
{
			
            
            #line default
            #line hidden
            __output.Write("<a class=\"navbar-brand logo-calvanex me-5\"></a>\n            ");
            
            #line 162 "..\..\Views\Shared\CalvanexHeaderMain.ascx"
}
		}
		else
		{
			// Not logged in: this branch and its else write the same link and differ only in the
			// logo class.
			if(ProductInfo.IsEnterprise())
			{
			
            
            #line default
            #line hidden
            __output.Write("<a href=\"");
            
            #line 168 "..\..\Views\Shared\CalvanexHeaderMain.ascx"
// Builds the href from the route named Default with the Splash controller and Index action. The
// URL therefore follows the route table and is not a fixed path.
__output.Write(Url.RouteUrl("Default", new { Controller = "Splash", Action = "Index", Id = string.Empty }));

            
            #line default
            #line hidden
            // tabindex -1 keeps the logo link out of keyboard tab order while it stays clickable.
            __output.Write("\" class=\"navbar-brand logo-enterprise me-5\" tabindex=\"-1\"></a>\n            ");
            
            #line 169 "..\..\Views\Shared\CalvanexHeaderMain.ascx"
}
			else
			{
			
            
            #line default
            #line hidden
            __output.Write("<a href=\"");
            
            #line 172 "..\..\Views\Shared\CalvanexHeaderMain.ascx"
__output.Write(Url.RouteUrl("Default", new { Controller = "Splash", Action = "Index", Id = string.Empty }));

            
            #line default
            #line hidden
            __output.Write("\" class=\"navbar-brand logo-calvanex me-5\" tabindex=\"-1\"></a>\n            ");
            
            #line 173 "..\..\Views\Shared\CalvanexHeaderMain.ascx"
}
		}
		
            
            #line default
            #line hidden
            // Opens the container that the script shows and hides by id. Everything up to the
            // closing div written at the end goes inside it, and the narrow-screen column-reverse
            // rule flips its children vertically.
            __output.Write("<div class=\"user-container navbar-collapse ms-1 justify-content-between\" id=\"headerNavbar\">\n                        ");
            
            #line 175 "..\..\Views\Shared\CalvanexHeaderMain.ascx"
// When HideChangeNodeButton is false, the dropdown wrapper is always written. The partial inside
// it is written only for enterprise builds, so non-enterprise builds get an empty wrapper div.
if (!this.Model.HideChangeNodeButton) {
            
            #line default
            #line hidden
            __output.Write("<div class=\"calvanex-dropdown w-inherit calvanex-dropdown-select-node\">\n                            ");
            
            #line 177 "..\..\Views\Shared\CalvanexHeaderMain.ascx"
                           // RenderPartial writes straight to the response output during this
                           // render, between the wrapper's opening tag and the closing div written
                           // after it.
                           if(ProductInfo.IsEnterprise()) {
                                this.Html.RenderPartial("CalvanexDropdownMenu");
				}
				
            
            #line default
            #line hidden
            // Closes the dropdown wrapper. It sits inside the if, so open and close tags are
            // written together or not at all.
            __output.Write("</div>\n                        ");
            
            #line 180 "..\..\Views\Shared\CalvanexHeaderMain.ascx"
}
            
            #line default
            #line hidden
            // Each locale span calls changeLocale with a culture name. Ru-RU here and en-US below
            // are the only two cultures this header offers.
            __output.Write("<div class=\"ui-locale\">\n                            <span id=\"ru-locale\" onclick=\"changeLocale('");
            
            #line 181 "..\..\Views\Shared\CalvanexHeaderMain.ascx"
__output.Write("ru-RU");

            
            #line default
            #line hidden
            __output.Write("')\">\n                                <span class=\"locale-text\">");
            
            #line 182 "..\..\Views\Shared\CalvanexHeaderMain.ascx"
// Each culture gets a short and a long label. The styles show the short one above 991 px and the
// long one at 991 px or less, where .locale-text is hidden and .locale-text-long is shown.
__output.Write(Calvanex.I18N.Calvanex.Splash.Rus);

            
            #line default
            #line hidden
            __output.Write("</span>\n                                <span class=\"locale-text-long\">");
            
            #line 183 "..\..\Views\Shared\CalvanexHeaderMain.ascx"
__output.Write(Calvanex.I18N.Calvanex.Splash.RusLong);

            
            #line default
            #line hidden
            __output.Write("</span>\n                            </span>\n                            <span id=\"en-locale\" onclick=\"changeLocale('");
            
            #line 185 "..\..\Views\Shared\CalvanexHeaderMain.ascx"
__output.Write("en-US");

            
            #line default
            #line hidden
            __output.Write("')\">\n                                <span class=\"locale-text\">");
            
            #line 186 "..\..\Views\Shared\CalvanexHeaderMain.ascx"
__output.Write(Calvanex.I18N.Calvanex.Splash.Eng);

            
            #line default
            #line hidden
            __output.Write("</span>\n                                <span class=\"locale-text-long\">");
            
            #line 187 "..\..\Views\Shared\CalvanexHeaderMain.ascx"
__output.Write(Calvanex.I18N.Calvanex.Splash.EngLong);

            
            #line default
            #line hidden
            __output.Write("</span>\n                            </span>\n                        </div>\n                ");
            
            #line 189 "..\..\Views\Shared\CalvanexHeaderMain.ascx"
// The settings link is written only when HideSystemManagementButton is false. In that case no
// ul.nav is inside headerNavbar, and the narrow-screen padding rule for it has nothing to match.
if (!this.Model.HideSystemManagementButton) {
            
            #line default
            #line hidden
            __output.Write("<ul class=\"nav mb-auto\">\n                    <li class=\"nav-item nav-item-custom\" id=\"admin-link\">\n                        <a id=\"admin-link-btn\" href=\"");
            
            #line 191 "..\..\Views\Shared\CalvanexHeaderMain.ascx"
// Url.Action builds the link to the Index action of the Settings controller in the Admin area from
// the current routes.
__output.Write(Url.Action("Index", new { Area = "Admin", Controller = "Settings" }));

            
            #line default
            #line hidden
            // The anchor has both a real href and a Knockout-style click binding, so the
            // linkRedirect handler runs only where a binding context exposes it. The
            // refresh-language span carries only a key in its value attribute and no text of its
            // own.
            __output.Write("\" class=\"nav-link nav-link-custom\" aria-current=\"page\" data-bind=\"click: linkRedirect\">\n                            <svg xmlns=\"http://www.w3.org/2000/svg\" width=\"32\" height=\"32\" viewBox=\"0 0 32 32\">\n                                <defs>\n                                    <style>\n                                        .cls-1,\n                                        .cls-2 {\n                                            fill: #fff\n                                        }\n\n                                        .cls-1 {\n                                            opacity: 0\n                                        }\n                                    </style>\n                                </defs>\n                                <g id=\"admin_btn_icon_hover\" transform=\"translate(16 16)\">\n                                    <g id=\"admin_btn_icon_hover-2\" data-name=\"admin_btn_icon_hover\" transform=\"translate(-16 -16)\">\n                                        <path id=\"Rectangle_4992\" d=\"M0 0h32v32H0z\" class=\"cls-1\" data-name=\"Rectangle 4992\" />\n                                        <path id=\"Path_16370\"\r\n                                            d=\"M16.5 24h-1a.9.9 0 0 1-.8-.4l-.8-1.3-.8-.3-1.5.4a.9.9 0 0 1-.9-.3l-.7-.7a.9.9 0 0 1-.3-.9l.4-1.5-.3-.8-1.3-.8a.9.9 0 0 1-.4-.8v-1a.9.9 0 0 1 .4-.8l1.3-.8.3-.8-.4-1.5a.9.9 0 0 1 .3-.9l.7-.7a.9.9 0 0 1 .9-.3l1.5.4.8-.3.8-1.3a.9.9 0 0 1 .8-.4h1a.9.9 0 0 1 .8.4l.8 1.3.8.3 1.5-.4a.9.9 0 0 1 .9.3l.7.7a.9.9 0 0 1 .3.9l-.4 1.5.3.8 1.3.8a.9.9 0 0 1 .4.8v1a.9.9 0 0 1-.4.8l-1.3.8-.3.8.4 1.5a.9.9 0 0 1-.3.9l-.7.7a.9.9 0 0 1-.9.3l-1.5-.4-.8.3-.8 1.3a.9.9 0 0 1-.8.4zm-3.4-3.1l1.5.6v.2l.8 1.4h1.1l.8-1.4v-.2l1.5-.6h.2l1.6.4h.1l.7-.7c0-.2-.3-1.2-.4-1.6v-.2l.6-1.5h.2l1.4-.8v-1l-1.4-.8h-.2l-.6-1.5V13a9.363 9.363 0 0 0 .4-1.6l-.7-.7h-.1l-1.6.4h-.2l-1.5-.6v-.2l-.8-1.4h-1.1l-.8 1.4v.2l-1.5.6h-.2l-1.6-.4h-.1l-.7.7c0 .2.3 1.2.4 1.6v.2l-.6 1.5h-.2l-1.4.8v1l1.4.8h.2l.6 1.5v.2a9.363 9.363 0 0 0-.4 1.6l.7.7h.1l1.6-.4zm2.9-1.2a3.7 3.7 0 1 1 3.7-3.7 3.7 3.7 0 0 1-3.7 3.7zm0-6.6a2.9 2.9 0 1 0 2.9 2.9 2.9 2.9 0 0 0-2.9-2.9z\"\r\n                                            class=\"cls-2\" data-name=\"Path 16370\" />\n                                    </g>\n                                </g>\n                            </svg>\n                            <span class=\"refresh-language\" value=\"SystemManagement\"></span>\n                        </a>\n                    </li>\n                </ul>\n                ");
            
            #line 248 "..\..\Views\Shared\CalvanexHeaderMain.ascx"
}
            
            #line default
            #line hidden
            // Closes headerNavbar and writes the two toggler divs after it, then the styles. At
            // 992 px and wider, headerNavbar is forced visible and the togglers and any overlay
            // are hidden. At 991 px and narrower, the nav is fixed to the top and headerNavbar
            // hangs below it at top 100%. Its column-reverse order puts the settings list first,
            // then the locales, then the dropdown. Below 322 px, the enterprise logo gets a
            // minimum width of 125 px.
            __output.Write("</div>\n          <div class=\"toggler-open-icon\"></div>\n          <div class=\"toggler-close-icon\"></div>\n        </div>\n    </nav>\n</div>\n\n<style>\n    .user-container-hide, .locale-text-long {\n        display: none;\n    }\n\n    .user-container-show {\n        display: block;\n    }\n\n    .toggler-open-icon {\n        background-image: url(/Content/Images/toggler-open-icon.svg);\n        width: 21px;\n        height: 13px;\n    }\n\n    .toggler-close-icon {\n        background-image: url(/Content/Images/toggler-close-icon.svg);\n        width: 20.235px;\n        height: 22.235px;\n    }\n\n    .calvanex-dropdown-select-node {\n        outline: none;\n    }\n\n    .calvanex-dropdown-select-node:focus,\n    .calvanex-dropdown-select-node:focus-visible {\n        border: solid 1px #339beb;\n    }\n\n    .calvanex-header .nav-item-custom:hover {\n        background-color: #339beb;\n    }\n\n    #admin-link-btn {\n        outline: none;\n    }\n\n    #admin-link:focus-within,\n    #admin-link:focus-visible {\n        border-radius: 18px;\n        background-color: #339beb;\n        outline: none;\n    }\n\n    #footer-id > a:focus,\n    #footer-id > a:focus-visible {\n        color: var(--color-text-primary--focus);\n        outline: none;\n    }\n\n    #dropdownMenuButton1:focus,\n    #dropdownMenuButton1:focus-visible {\n        border: solid 1px #339beb;\n    }\n\n    @media screen {\n        .wrapper {\n            min-width: inherit;\n        }\n    }\n\n    @media screen and (min-width: 992px){\n        #headerNavbar {\n            display: block;\n        }\n\n        .toggler-open-icon, .toggler-close-icon {\n            display: none !important; \n        }\n\n        .calvanex-overlay {\n            display: none;\n        }\n    }\n\n    @media screen and (max-width: 991px) {        \n        .toggler-open-icon {\n            display: block;\n        }\n\n        .toggler-close-icon {\n            display: none;\n        }\n        \n        #ru-locale, #en-locale {\n            color: #555454;\n            margin-left: 0px;\n            font-family: 'Roboto';\n            display: flex;\n            text-align: left;\n        }\n\n        .ui-locale {\n            padding-top: 20px;\n            margin-right: 0px !important;\n        }\n\n        #en-locale {\n            padding-top: 20px;\n            padding-bottom: 20px;\n            border-bottom: 1px solid #eceff1;\n        }\n\n        .locale-text {\n            display: none;\n        }\n\n        .locale-text-long {\n            display: block;\n            font-size: 13px;\n        }\n\n        .active-locale .locale-text-long {\n            font-size: 15px;\n        }\n\n        nav {\n            position: fixed !important;\n            top: 0;\n            right: 0;\n            left: 0;\n        }\n\n        .dropdown, .dropdown-menu {\n            width: 100% !important;\n        }\n\n        #headerNavbar .dropdown {\n            height: auto;\n            top: 0;\n        }\n\n        #headerNavbar .dropdown-menu {\n            position: static;\n            padding: 0;\n            background-color: #fff;\n            box-shadow: none;\n            border: none;\n            max-height: 180px;\n        }\n\n        .calvanex-dropdown button[aria-expanded=\"true\"]:after {\n            display: none;\n        }\n\n        #headerNavbar a.dropdown-item {\n            font-size: 13px;\n            padding: 20px 0 0 0;\n            background-color: #fff;\n            border: none;\n        }\n\n        #dropdownMenuButton1 {\n            border: none;\n            padding: 0;\n            background-position: right -0.25rem center;\n            margin-bottom: 0;\n        }\n\n        #dropdownMenuButton1 > span {\n            font-weight: bold;\n            color: #212529;\n            font-size: 17px;\n        }\n\n        #dropdownMenuButton1:focus,\n        #dropdownMenuButton1:focus-visible {\n            border: none;\n        }\n\n        #admin-link {\n            width: 100%;\n            border: none;\n            height: auto;\n            background-color: #fff !important;\n        }\n\n        #admin-link-btn {\n            color: #555454;\n            text-align: left;\n            padding: 0;\n        }\n\n        #Path_16370 {\n            fill: #2D89DC;\n        }\n\n        span.refresh-language {\n            vertical-align: middle;\n            font-size: 13px;\n        }\n\n        .user-container.user-container-show {\n            display: block;\n        }\n\n        #headerNavbar > .calvanex-dropdown {\n            padding: 20px 0 20px 0;\n            border-bottom: 1px solid #eceff1;\n        }\n\n        #headerNavbar > ul.nav {\n            padding-top: 20px;\n            padding-bottom: 20px;\n        }\n\n        .user-container {\n            width: 100%;\n            padding-left: 20px;\n            padding-right: 20px;\n            align-items: flex-start;\n            position: absolute;\n            flex-direction: column-reverse !important;\n            background-color: #fff;\n            left: 0;\n            margin: 0 !important;\n            display: none;\n            top: 100%;\n        }\n\n        .navbar-brand.logo-enterprise {\n            margin: 0px !important;\n        }\n    }\n\n    @media screen and (max-width: 321px) {\n        .navbar-brand.logo-enterprise {\n            background-position: left 0 center !important;\n        }\n\n        .navbar-brand.logo-enterprise{\n            background-size: contain;\n            background-position: left 0px center;\n            min-width: 125px;\n        }\n    }\n</style>\n");
        }
        /// <summary>
        /// Registers __RenderTree as this control's render delegate. From then on, child rendering
        /// goes through that method.
        /// </summary>
        private void __BuildControlTree(CalvanexHeaderMainUserControl __ctrl)
        {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderTree));
        }
        /// <summary>
        /// Runs base initialization first, then sets the string resource pointer, and only then
        /// installs the render delegate, so the delegate is in place before any rendering can
        /// happen.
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
