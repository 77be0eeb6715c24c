namespace Calvanex.Splash.Views.Splash {
    using System;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Mvc;
    using System.Web.Security;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Profile;
    using System.Web.Routing;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.MobileControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using Calvanex.Splash.Models;
    using Calvanex.Splash;
    using Calvanex.UI;
    using Calvanex.Splash.ViewModels;
    
    public class SectionsListUserControl : System.Web.Mvc.ViewUserControl<Calvanex.Splash.ViewModels.SectionsListViewModel> {
        
        private static bool @__initialized;
        
        private static object @__stringResource;

        private static int __autoHandlers;

        public SectionsListUserControl() {
            this.AppRelativeVirtualPath = "~/Views/Splash/SectionsList.ascx";
            if ((SectionsListUserControl.@__initialized == false)) {
                SectionsListUserControl.@__initialized = true;
            }
        }

        [System.Obsolete()]
        protected override int AutoHandlers {
            get {
                return __autoHandlers;
            }
            set {
                __autoHandlers = value;
            }
        }
        
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return ((System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }
        
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        private void @__RenderTree(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
            @__output.Write(InputExtensions.HiddenFor<Calvanex.Splash.ViewModels.SectionsListViewModel, string>(this.Html, ((System.Linq.Expressions.Expression<System.Func<Calvanex.Splash.ViewModels.SectionsListViewModel, string>>)(m => m.UILocale)), new { id = "node-ui-locale" }));
            @__output.Write("\n\n<div class=\"calvanex-sections\">\n    <div class=\"container pb-70\">\n        <div" +
                    " class=\"row nowrap container-sections\">\n            <div class=\"sections-r" +
                    "ow nowrap changeable-container\">\n            ");
 foreach(var section in Model.Sections) { 
 if(section.Disabled){ 
                    @__output.Write("<div class=\"one-section text-center main-page-border\">\n             " +
                            "           <div class=\"sub-container disabled\">\n                        " +
                            "    <div class=\"main-page-title-menu text-center disabled refresh-language" +
                            "\" value=\"");
                    @__output.Write(section.Text);
                    @__output.Write("\"></div>\n                            <div class=\"main-page-img ");
                    @__output.Write(String.IsNullOrWhiteSpace(section.IconClass) ? "section-icon-none":section.IconClass);
                    @__output.Write("\"></div>\n                            <p><a class=\"btn calvanex-btn disabled refres" +
                            "h-language\" value=\"");
                    @__output.Write(section.TextBtn);
                    @__output.Write("\"><i class=\"icon-lock-button\"></i></a></p>\n                        </div>" +
                            "\n                    </div>\n                ");
 } else{ 
                    @__output.Write("<div class=\"one-section text-center main-page-border\" onclick=\"window.locatio" +
                            "n=\'");
                    @__output.Write(section.Url);
                    @__output.Write("\';\">\n                        <div class=\"sub-container\">\n               " +
                            "             <div class=\"main-page-title-div\">\n                        " +
                            "        <div class=\"main-page-title-menu text-center refresh-language\" val" +
                            "ue=\"");
                    @__output.Write(section.Text);
                    @__output.Write("\"></div>\n                            </div>\n                         " +
                            "   <div class=\"main-page-img ");
                    @__output.Write(String.IsNullOrWhiteSpace(section.IconClass) ? "section-icon-none":section.IconClass);
                    @__output.Write("\"></div>\n                            <p><a class=\"btn calvanex-btn refresh-lang" +
                            "uage\" tabindex=\"0\" value=\"");
                    @__output.Write(section.TextBtn);
                    @__output.Write("\"></a></p>\n                        </div>\n                   " +
                            " </div>\n                ");
 } 
            } 
            @__output.Write("</div>\n        </div>\n    </div>\n    <div style=\"clear:both;\"></div>\n</d" +
                    "iv>\n\n");
 if (Model.IsAnotherNode) {
                Calvanex.Helpers.LmsCssHelper.RenderLmsStyles(this.Html);
            } 
            @__output.Write("<style>\n" +
                    "    .calvanex-sections .sub-container:not(.disabled) > p > .calvanex-btn:focus,\n" +
                    "    .calvanex-sections .sub-container:not(.disabled) > p > .calvanex-btn:focus-visible {\n" +
                    "        background-color: var(--color-bg-primary);\n" +
                    "        color: var(--color-text-white);\n" +
                    "    }\n" +
                    "\n" +
                    "    .calvanex-sections .sub-container:not(.disabled) > p > .calvanex-btn:hover {\n" +
                    "        background-color: #339beb !important;\n" +
                    "        color: var(--color-text-white);\n" +
                    "    }\n" +
                    "\n" +
                    "    .calvanex-sections .sub-container:not(.disabled):hover > p > .calvanex-btn {\n" +
                    "        background-color: #339beb !important;\n" +
                    "    }\n" +
                    "\n" +
                    "    @media screen {\n" +
                    "        \n" +
                    "        .wrapper {\n" +
                    "            min-height: 100%;\n" +
                    "        }\n" +
                    "    }\n" +
                    "\n" +
                    "    @media (min-width: 1400px) {\n" +
                    "        .container {\n" +
                    "            max-width: 1140px;\n" +
                    "        }\n" +
                    "    }\n" +
                    "\n" +
                    "    @media screen and (max-width: 961px) {\n" +
                    "        body {\n" +
                    "            min-width:auto;\n" +
                    "        }\n" +
                    "\n" +
                    "        #foot {\n" +
                    "            display:none;\n" +
                    "        }\n" +
                    "\n" +
                    "        .wrapper {\n" +
                    "            background-image: url(./Content/Images/mobile_auth_background.png);\n" +
                    "            min-width: fit-content;\n" +
                    "        }\n" +
                    "\n" +
                    "        .calvanex-dropdown .cp-dropdown__select-option:hover {\n" +
                    "            color: #000;\n" +
                    "        }\n" +
                    "\n" +
                    "        .container-sections {\n" +
                    "            margin-top: 100px;\n" +
                    "        }\n" +
                    "\n" +
                    "        .calvanex-sections .sub-container:not(.disabled) > p > .calvanex-btn:focus,\n" +
                    "        .calvanex-sections .sub-container:not(.disabled) > p > .calvanex-btn:focus-visible\n" +
                    "        {\n" +
                    "            background-color: var(--color-bg-primary) !important;\n" +
                    "        }\n" +
                    "\n" +
                    "        .calvanex-sections .sub-container:not(.disabled) > p > .calvanex-btn:hover {\n" +
                    "            background-color: var(--color-bg-primary) !important;\n" +
                    "        }\n" +
                    "\n" +
                    "        .calvanex-sections .sub-container:not(.disabled):hover > p > .calvanex-btn {\n" +
                    "            background-color: var(--color-bg-primary) !important;\n" +
                    "        }\n" +
                    "    }\n" +
                    "\n" +
                    "    @media screen and (max-width: 640px) and (max-height: 640px) {\n" +
                    "        a.btn.refresh-language {\n" +
                    "            width: 170px;   \n" +
                    "            height: 38px;\n" +
                    "            line-height: 2;\n" +
                    "        }\n" +
                    "\n" +
                    "        .calvanex-sections .main-page-img {\n" +
                    "            background-size: 125px 125px;\n" +
                    "            width: 125px;\n" +
                    "            height: 125px;\n" +
                    "        }\n" +
                    "\n" +
                    "        .container-sections {\n" +
                    "            margin-top: 80px;\n" +
                    "        }\n" +
                    "    }\n" +
                    "\n" +
                    "    @media screen and (min-width: 428px) and (max-width: 961px) and (min-height: 428px) and (max-height: 926px) {\n" +
                    "        a.btn.refresh-language {\n" +
                    "            width: 220px;   \n" +
                    "            height: 50px;\n" +
                    "            line-height: 2.25;\n" +
                    "            font-size:16px;\n" +
                    "        }\n" +
                    "        \n" +
                    "        div.refresh-language {\n" +
                    "            font-size: 24px;\n" +
                    "        }\n" +
                    "    }\n" +
                    "\n" +
                    "    @media screen and (min-width: 640px) and (max-width: 1200px) {\n" +
                    "        .sections-row {\n" +
                    "            display: flex;\n" +
                    "            flex-direction: row;\n" +
                    "            flex-wrap:wrap;\n" +
                    "            width: 100%;\n" +
                    "        }\n" +
                    "\n" +
                    "        .sections-row > .one-section{\n" +
                    "            flex: 50%;\n" +
                    "        }\n" +
                    "\n" +
                    "        .calvanex-sections .nowrap {\n" +
                    "            white-space: initial;\n" +
                    "        }\n" +
                    "    }\n" +
                    "\n" +
                    "    @media screen and (min-width: 640px) and (max-width: 961px) and (min-height: 800px) {\n" +
                    "        .wrapper {\n" +
                    "            height: 100%;\n" +
                    "        }\n" +
                    "    }\n" +
                    "\n" +
                    "    @media screen and (max-width: 412px) and (max-height: 777px), \n" +
                    "        screen and (max-width: 777px) and (max-height: 412px) {\n" +
                    "        .main-page-title-div {\n" +
                    "            margin:auto;\n" +
                    "        }\n" +
                    "\n" +
                    "        .main-page-title-menu {\n" +
                    "            white-space:break-spaces;\n" +
                    "            display:table-caption;\n" +
                    "        }\n" +
                    "    }\n" +
                    "</style>\n");
        }
        
        private void @__BuildControlTree(SectionsListUserControl @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderTree));
        }
        
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            SetStringResourcePointer(@__stringResource, 0);
            this.@__BuildControlTree(this);
        }
        static SectionsListUserControl() {
        }
    }
}
